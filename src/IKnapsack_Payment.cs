/*
 * Holds one owned copy of an item: its catalog values (icon, name, list price, depreciation, paid
 * price, reputation, health and two bonus rates) plus links to its UI row, button and the show
 * that drew it. In the shown code only the first copy of a group gets these UI links, and
 * KnapsackShow is what fills them in.
 */
using UnityEngine;
using UnityEngine.UI;

public class IKnapsack_Payment
{ //背包基类
    public Knapsack_PaymentItem_Pre m_Knapsack_PaymentItem_Pre;

    //String/iconName/name/cost/reputation/health/defaultCost/depreciation/childRollProperty/dateSucceeRate/
    public int ID;
    public string iconName;
    public string name;
    public long defaultCost;//原价
    public double depreciation;//折旧
    public long cost;//最终价格
    public int reputation;
    public int health;
    public Button objBtn;


    public KnapsackShow ks;

    public int childRollProperty;//孩子爆出特质概率提升10%
    public int dateSucceeRate;//约会成功率减少百分比

    /// <summary>
    /// Argument order differs from field order: cost comes fourth and defaultCost seventh. Swapping
    /// them at a call site changes the sale price (defaultCost × depreciation) rather than the
    /// stored paid price.
    /// </summary>
    public IKnapsack_Payment(int ID, string iconName, string name, long cost, int reputation, int health, long defaultCost, double depreciation, int childRollProperty, int dateSucceeRate)
    {
        this.ID = ID;
        this.iconName = iconName;
        this.name = name;
        this.cost = cost;
        this.reputation = reputation;
        this.health = health;
        this.defaultCost = defaultCost;
        this.depreciation = depreciation;
        this.childRollProperty = childRollProperty;
        this.dateSucceeRate = dateSucceeRate;
    }
}
