/*
 * Turns science-tree node levels into player effects. GetSpecialEvent subscribes one handler to a
 * node's delSpecialEvent according to its markID. When that delegate fires, the handler reads the
 * node's value for its current level and passes it to a setter. The setters write into fields on
 * Player, into the shop, or into the roll-fere weights shared with Payment_Recreation_RollFere and
 * GameDataController. Some setters add to a Player field, so repeated firings stack, while others
 * overwrite it, so only the last value counts.
 */
using UnityEngine;

/// <summary>
/// 天赋的特殊效果
/// </summary>
public class ScienceTreeSpecialEvent : MonoBehaviour
{
    /// <summary>
    /// 玩家
    /// </summary>
    public Player m_Player;
    /// <summary>
    /// 界面控制器
    /// </summary>
    public UIController m_UIController;
    public IndustryController m_IndustryController;
    public BuyController m_BuyController;
    public ShopController m_shop;
    public Payment_Recreation_RollFere m_Payment_Recreation_RollFere;
    //小车红点
    public GameObject objPayment_Car_RedPoint;
    //小房子
    public GameObject objPayment_DwellingHouse_RedPoint;
    //背包红点
    public GameObject objKnapsackRedPoint;
    /// <summary>
    /// Each call adds one more handler to the node's delegate, so registering the same node twice
    /// makes its effect run twice per firing.
    /// </summary>
    public void GetSpecialEvent(ScienceTreeSonData target)
    {
        switch (target.markID)
        {
            case 1001://小屋
                target.delSpecialEvent += AddRoom1001;
                break;
            case 1002://提高掷骰子出现空格子的概率
                target.delSpecialEvent += IncreseRollFereRate1002;
                break;
            case 1003://出售物品的价格
                target.delSpecialEvent += UpSealItemPriceRate1003;
                break;
            case 1004://初始资金
                target.delSpecialEvent += AddInitMoney1004;
                break;
            case 1005://增加事业的收益
                target.delSpecialEvent += UpIndustryRateOfReturn1005;
                break;
            case 1006://提高事业的价格
                target.delSpecialEvent += UpSeafIndustryPrice1006;
                break;
            case 1007://打折（商城里朋友帮忙消费）
                target.delSpecialEvent += DiscountForAssociate1007;
                break;
            case 1008://提高赌博获胜率
                target.delSpecialEvent += UpGamblingRate1008;
                break;
            case 1009://延长退休年纪
                target.delSpecialEvent += DelayRetireYear1009;
                break;
            case 1010://起始声望分数
                target.delSpecialEvent += AddInitReputation1010;
                break;
            case 1011://打折（商城里购买小汽车）
                target.delSpecialEvent += DiscountForCar1011;
                break;
            case 1012://提高声望等级带来的日常事件触发倍率
                target.delSpecialEvent += UpReputationEventTriggerRate1012;
                break;
            case 1013://打折（商城里购买小房子）
                target.delSpecialEvent += DiscountForHouse1013;
                break;
            case 1014://增加科技点的获得倍率
                target.delSpecialEvent += IncreseGetSciencePointRate1014;
                break;
            default:
                // The lambda ignores its argument and only reports the markID captured from target
                // when GetSpecialEvent ran.
                target.delSpecialEvent += (ScienceTreeSonData stSon) =>
                {
                    GetSpecialEventFail(target.markID);
                };
                break;
        }
    }
    /// <summary>
    /// Level N reads listLevelProperty[N - 1], so curLevel 3 uses index 2; level 0 has no entry and
    /// passes 0. Every numbered handler below follows this rule and differs only in the numeric
    /// type the stored value is converted to.
    /// </summary>
    private void AddRoom1001(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            m_Player.BuyPackRoom(0, 0);
        }
        else
        {
            m_Player.BuyPackRoom(System.Convert.ToInt32(stSon.listLevelProperty[stSon.curLevel - 1]), 0);
        }
        // Runs after either branch, so the pack count is refreshed even when 0 rooms are requested
        // at level 0.
        m_Player.m_Pack.UpdatePackCount();
    }
    private void IncreseRollFereRate1002(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            IncreseRollFereRate(0);
        }
        else
        {
            // Kept as float because IncreseRollFereRate divides it by 100, so a stored 20 becomes
            // 0.2.
            float num = System.Convert.ToSingle(stSon.listLevelProperty[stSon.curLevel - 1]);
            IncreseRollFereRate(num);
        }
    }
    private void UpSealItemPriceRate1003(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            UpSealItemPriceRate(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            UpSealItemPriceRate(num);
        }
    }
    private void AddInitMoney1004(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            AddInitMoney(0);
        }
        else
        {
            // Converted to long to match Player.money, and the amount is added, so firing at level
            // 1 and then at level 2 adds both levels' amounts.
            long num = System.Convert.ToInt64(stSon.listLevelProperty[stSon.curLevel - 1]);
            AddInitMoney(num);
        }
    }
    private void UpIndustryRateOfReturn1005(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            UpIndustryRateOfReturn(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            UpIndustryRateOfReturn(num);
        }
    }
    private void UpSeafIndustryPrice1006(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            UpSeafIndustryPrice(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            UpSeafIndustryPrice(num);
        }
    }
    private void DiscountForAssociate1007(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            DiscountForAssociate(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            DiscountForAssociate(num);
        }
    }
    private void UpGamblingRate1008(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            UpGamblingRate(0);
        }
        else
        {
            float num = System.Convert.ToSingle(stSon.listLevelProperty[stSon.curLevel - 1]);
            UpGamblingRate(num);
        }
    }
    private void DelayRetireYear1009(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            DelayRetireYear(0);
        }
        else
        {
            // Added to year_Max, so like money it accumulates across firings instead of replacing
            // the earlier value.
            int num = System.Convert.ToInt32(stSon.listLevelProperty[stSon.curLevel - 1]);
            DelayRetireYear(num);
        }
    }
    private void AddInitReputation1010(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            AddInitReputation(0);
        }
        else
        {
            int num = System.Convert.ToInt32(stSon.listLevelProperty[stSon.curLevel - 1]);
            AddInitReputation(num);
        }
    }
    private void DiscountForCar1011(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            DiscountForCar(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            DiscountForCar(num);
        }
    }
    private void UpReputationEventTriggerRate1012(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            UpReputationEventTriggerRate(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            UpReputationEventTriggerRate(num);
        }
    }
    private void DiscountForHouse1013(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            // DiscountForHouset assigns discountForHouse, so only the value from the most recent
            // firing remains.
            DiscountForHouset(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            DiscountForHouset(num);
        }
    }
    private void IncreseGetSciencePointRate1014(ScienceTreeSonData stSon)
    {
        if (stSon.curLevel == 0)//特殊情况：正好处于对象的初始的等级0
        {
            IncreseGetSciencePointRate(0);
        }
        else
        {
            double num = System.Convert.ToDouble(stSon.listLevelProperty[stSon.curLevel - 1]);
            IncreseGetSciencePointRate(num);
        }
    }














    /// <summary>
    /// Target of the fallback handler; it only writes the unmatched markID to the Unity log.
    /// </summary>
    private void GetSpecialEventFail(int specialEventID)
    {
        Debug.Log("不含有代号为 " + specialEventID + " 的天赋方法");
    }
    /// <summary>
    /// Recalculates every IndustryData whose name matches, then updates the industry UI text once,
    /// after the loop, with the same increase.
    /// </summary>
    private void IncreaseIndustryPriceDefualt(IndustryName industryName, float incresePrice)
    {
        foreach (IndustryData item in GameDataController.IndustryDatas)
        {
            if (item.m_IndustryName == industryName)
            {
                item.RecalculatePriceData(industryName, incresePrice);
            }
        }
        m_IndustryController.UpdateIndustryUIOnlyText(industryName, incresePrice);
    }
    /// <summary>
    /// Looks the item up by name in the car or house list; with several matches the last one wins.
    /// If nothing matches, the data stays null, the member access throws, and the catch only logs
    /// the name. Any other type string does nothing.
    /// </summary>
    private void AddKnapsackItem(string type, string itemName)
    {
        try
        {
            switch (type)
            {
                case "Car":
                    Payment_Car_Data car_data = null;
                    foreach (Payment_Car_Data item in GameDataController.Payment_Car_Datas)
                    {
                        if (item.name == itemName)
                        {
                            car_data = item;
                        }
                    }
                    // Adds the car at its listed money and raises reputation by its reputarion
                    // value, then lights the car and backpack red points.
                    m_Player.knapsackController.AddKnapsack_Payment_CarMsg(car_data, car_data.money, false);
                    m_Player.ChangeReputation(car_data.reputarion);
                    m_Player.SetYearCount();
                    this.objPayment_Car_RedPoint.SetActive(true);
                    objKnapsackRedPoint.SetActive(true);
                    break;
                case "DwellingHouse":
                    Payment_DwellingHouse_Data DwellingHouse_Data = null;
                    foreach (Payment_DwellingHouse_Data item in GameDataController.Payment_DwellingHouse_Datas)
                    {
                        if (item.name == itemName)
                        {
                            DwellingHouse_Data = item;
                        }
                    }
                    m_Player.knapsackController.AddKnapsack_Payment_DwellingHouseMsg(DwellingHouse_Data, DwellingHouse_Data.money, false);
                    m_Player.ChangeReputation(DwellingHouse_Data.reputarion);
                    m_Player.SetYearCount();
                    objPayment_DwellingHouse_RedPoint.SetActive(true);
                    objKnapsackRedPoint.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        catch
        {
            Debug.Log("日常事件添加背包物品 " + itemName + " 失败，请检查输入的名字是否有误");
        }
    }
    private void AddShopItem(ItemName ShopItemName, int Num)
    {
        // A fresh Item_Shop is filled by SetData from the name before BuyController buys Num of
        // it.
        Item_Shop item_Shop = new Item_Shop();
        item_Shop.SetData(ShopItemName);
        m_BuyController.BuyItemForAppointment(item_Shop, Num, true);
    }
    private void ResetAllShopItemPrice(double multiple)
    {
        m_shop.ChangeAllShopItemPrice(multiple);
    }
    private void BuyShopItemDiscount(double discount)
    {
        m_Player.buyItemDiscount = discount;
    }
    private void UpSealItemPriceRate(double rate)
    {
        m_Player.sealItemUpRate = rate;
    }
    private void AddInitMoney(long money)
    {
        m_Player.money += money;
    }
    private void UpIndustryRateOfReturn(double rate)
    {
        m_Player.industryRateOfReturn += rate;
    }
    private void UpGamblingRate(float rate)
    {
        m_Player.gamblingRate += rate;
    }
    private void AddInitReputation(int reputation)
    {
        m_Player.ChangeReputation(reputation);
    }
    private void UpReputationEventTriggerRate(double rate)
    {
        m_Player.reputationTriggerRate = rate;
    }
    private void DiscountForCar(double rate)
    {
        m_Player.discountForCar = rate;
    }
    private void DiscountForHouset(double rate)
    {
        m_Player.discountForHouse = rate;
    }
    private void DiscountForAssociate(double rate)
    {
        m_Player.discountForAssociate = rate;
    }
    private void DelayRetireYear(int year)
    {
        m_Player.year_Max += year;
    }
    private void UpSeafIndustryPrice(double rate)
    {
        m_Player.sealIndustryUpRate = rate;
    }
    /// <summary>
    /// Removes the current empty-slot weight from allWeight and lowers increseRollFereRate by
    /// rate/100, clamped at 0. It then rescales nullFereWeight from its original weight by that
    /// factor and adds it back. Example: factor 1.0, previous weight 50 (original 50), rate 20
    /// gives factor 0.8 and nullFereWeight 40, so allWeight ends 10 lower.
    /// </summary>
    private void IncreseRollFereRate(float rate)
    {
        // Must happen before nullFereWeight is recomputed; otherwise the new weight, not the old
        // one, would be subtracted.
        m_Payment_Recreation_RollFere.allWeight -= GameDataController._instance.nullFereWeight;
        float tempRate = m_Player.increseRollFereRate;
        float increRate = rate / 100f;//需要叠加的本次需要叠加的概率
        m_Player.increseRollFereRate = tempRate - increRate;

        // Keeps the factor from going negative once the total reductions pass 100.
        if (m_Player.increseRollFereRate < 0f)
        {
            m_Player.increseRollFereRate = 0f;
        }

        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * m_Player.increseRollFereRate;
        m_Payment_Recreation_RollFere.allWeight += GameDataController._instance.nullFereWeight;
    }
    private void IncreseGetSciencePointRate(double rate)
    {
        // A stored 25 gives a multiplier of 1.25 and level 0 gives 1.0; the value is assigned, not
        // added.
        m_Player.rateForSciencePoint = (100f + rate) / 100f;
    }
}
