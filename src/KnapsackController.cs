/*
 * Keeps the player's houses and cars in dictionaries keyed by catalog ID, where each list holds
 * every copy bought. Purchases enter through the Add methods, which may write a one-off purchase
 * record for the player. KnapsackShow draws rows from these dictionaries, and a row's button calls
 * SetShowSaleMsg, which stores the chosen group and opens the sale panel. SaleSure or SaleCancel
 * then use and clear that stored selection, so the panel must be opened before either runs.
 * SetPlayer must run before any purchase or sale, because the player and its record list are only
 * set there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KnapsackController : MonoBehaviour
{

    //只在Loading之后才更改m_Player关联
    Player m_Player;

    /// <summary>
    /// The key is the catalog ID and the list holds one entry per copy owned, so the list's count
    /// is the quantity a row shows.
    /// </summary>
    public Dictionary<int, List<IKnapsack_Payment>> dic_DwellingHouse = new Dictionary<int, List<IKnapsack_Payment>>();//暂时放置内容在排行榜存取坏境不支持存 
    public Dictionary<int, List<IKnapsack_Payment>> dic_Car = new Dictionary<int, List<IKnapsack_Payment>>();
    public Dictionary<string, List<IKnapsack_Payment>> dic_Recreation = new Dictionary<string, List<IKnapsack_Payment>>();

    /// <summary>
    /// Tab whose red point HideCurTabRedPoint hides; SetCurTab sets it, and
    /// KnapsackItemOnlyLeaveFirst resets it to theFirstBtn.
    /// </summary>
    KnapsackItemBtn curBtn;
    public KnapsackItemBtn theFirstBtn;

    public ButtonListSetUIController btnUIController;

    //房产
    public GameObject objBtnFereName;
    public GameObject objFereWords;
    public GameObject objFereProperty;

    public GameObject objKnapsackSale;

    public Text txItenName;
    public Text txItemCost;

    //当前小游戏额外具备的属性
    //必须是住房和汽车需要显示的背包
    [Header("卖出车房时名声折旧系数")]
    public float itemReputationCoefficient = 0.5f;//名声设计以半数折旧
    public List<KnapsackShow> listKs;

    /// <summary>
    /// Selection stored by SetShowSaleMsg and cleared by SaleSure or SaleCancel: the dictionary,
    /// its copy list and the show that drew the row.
    /// </summary>
    public Dictionary<int, List<IKnapsack_Payment>> dic_cur;
    public List<IKnapsack_Payment> curKnapsackItem;
    [HideInInspector]
    public KnapsackShow curKnapsackShow;

    /// <summary>
    /// Fetched once in SetPlayer and checked so the same purchase text is not recorded twice.
    /// </summary>
    List<string> listRecordTemp;

    public List<KnapsackShow> listKnapsackShow;

    //当前设定所有背包对象的激活状态
    //改法针对现有版本6个背包按钮
    [Header("请根据实际的背包按钮排序来对集合添加要隐藏的具体背包对象")]
    public List<GameObject> listObj = new List<GameObject>();

    //AddKnapsackMsg
    public void AddKnapsack_Payment_DwellingHouseMsg(Payment_DwellingHouse_Data house, long cost, bool tag_canRecord = true)
    {
        // The paid price goes into cost, which the value sums use, and the catalog money into
        // defaultCost, which the sale price uses, with a fixed 0.5 depreciation.
        IKnapsack_Payment temp = new IKnapsack_Payment(house.ID, house.iconName, house.name, cost, house.reputarion, house.health, house.money, 0.5f, house.childRollProperty, house.dateSucceeRate);
        // A repeat purchase of the same ID only adds a copy to the list and writes no record.
        if (dic_DwellingHouse.ContainsKey(house.ID))
        {
            dic_DwellingHouse[house.ID].Add(temp);
        }
        else
        {
            List<IKnapsack_Payment> list = new List<IKnapsack_Payment>();
            list.Add(temp);
            dic_DwellingHouse.Add(house.ID, list);

            // A record is written only for the first copy of a house whose list price is at least
            // 3,000,000, and only when the caller allows it.
            if (temp.defaultCost >= 3000000 && tag_canRecord)
            {
                //购买房产
                string tempMsg = string.Format(LanguageController.GetText("tx_code_BuyHouseRecord"), GameDataController.year, temp.name);
                // The text embeds the year and name. If the last copy is sold (which removes the
                // key) and the same house is bought again that year, the text already exists and
                // nothing is recorded.
                if (listRecordTemp.Contains(tempMsg))
                {
                    //相同房源计一次
                    return;
                }
                m_Player.addPlayerRecord(tempMsg);
            }
        }
    }

    /// <summary>
    /// Same flow as the house method, except that a car is recorded when its list price is at least
    /// 490,000.
    /// </summary>
    public void AddKnapsack_Payment_CarMsg(Payment_Car_Data car, long cost, bool tag_canRecord = true)
    {
        IKnapsack_Payment temp = new IKnapsack_Payment(car.ID, car.iconName, car.name, cost, car.reputarion, car.health, car.money, 0.5f, car.childRollProperty, car.dateSucceeRate);
        if (dic_Car.ContainsKey(car.ID))
        {
            dic_Car[car.ID].Add(temp);
        }
        else
        {
            List<IKnapsack_Payment> list = new List<IKnapsack_Payment>();
            list.Add(temp);
            dic_Car.Add(car.ID, list);

            if (temp.defaultCost >= 490000 && tag_canRecord)
            {
                //购买汽车
                string tempMsg = string.Format(LanguageController.GetText("tx_code_BuyCarRecord"), GameDataController.year, temp.name);
                if (listRecordTemp.Contains(tempMsg))
                {
                    //相同车型计一次
                    return;
                }
                m_Player.addPlayerRecord(tempMsg);
            }
        }
    }

    public void AddKnapsack_Payment_RecreationMsg(Payment_Recreation_Data recreation)
    {

    }

    /// <summary>
    /// Expects a non-empty list, because both the first and the last copy are read; the last copy
    /// is the one offered. For example, a list price of 3,000,000 × 0.5 is shown as 1,500,000.
    /// </summary>
    public void SetShowSaleMsg(Dictionary<int, List<IKnapsack_Payment>> dic_cur, List<IKnapsack_Payment> curKnapsackItem)
    {
        this.dic_cur = dic_cur;
        this.curKnapsackItem = curKnapsackItem;
        // The show is taken from the first copy because only that copy carries the row links.
        curKnapsackShow = curKnapsackItem[0].ks;

        //显示Sell售卖消息ui
        int count = curKnapsackItem.Count;
        txItenName.text = string.Format(LanguageController.GetText("tx_code_saleItemTip_Kna"), curKnapsackItem[count - 1].name);
        txItemCost.text = string.Format(LanguageController.GetText("tx_code_saleItem_Kna"), System.Convert.ToInt64(curKnapsackItem[count - 1].defaultCost * curKnapsackItem[count - 1].depreciation));
        // The reputation line is added only if the halved value is still above zero; reputation 1
        // gives Convert.ToInt32(0.5) = 0 and adds nothing.
        if (curKnapsackItem[count - 1].reputation > 0)
        {
            int temp_r = System.Convert.ToInt32(curKnapsackItem[count - 1].reputation * itemReputationCoefficient);//名声折旧系数设为固定，半数折旧
            if (temp_r > 0)
            {
                txItemCost.text += string.Format(LanguageController.GetText("tx_code_saleItemRep_Kna"), temp_r);
            }
        }
        if (curKnapsackItem[count - 1].childRollProperty > 0)
        {
            txItemCost.text += string.Format(LanguageController.GetText("tx_code_saleItemRep_ChildProperty"), curKnapsackItem[count - 1].childRollProperty);
        }

        if (curKnapsackItem[count - 1].dateSucceeRate > 0)
        {
            //处理约会成功的平级惩罚增加，一旦出售 = -
            txItemCost.text += string.Format(LanguageController.GetText("tx_code_saleItemRep_RollFereRate"), curKnapsackItem[count - 1].dateSucceeRate);
        }
        objKnapsackSale.SetActive(true);
    }

    /// <summary>
    /// Sells the last copy in the stored list: adds money, removes the halved reputation, takes
    /// back the date-rate bonus as a negative weight, drops the copy, redraws the row and clears
    /// the selection.
    /// </summary>
    public void SaleSure()
    {
        GameSoundController._instance.PlayAddMoneySound();

        int count = curKnapsackItem.Count;
        // Uses the same formula as the sale text, so the player gets exactly the amount that was
        // shown.
        m_Player.money += System.Convert.ToInt64(curKnapsackItem[count - 1].defaultCost * curKnapsackItem[count - 1].depreciation);
        if (curKnapsackItem[count - 1].reputation > 0)
        {
            int temp = System.Convert.ToInt32(curKnapsackItem[count - 1].reputation * itemReputationCoefficient);//名声折旧系数设为固定，半数折旧
            m_Player.ChangeReputation(-temp);
        }

        if (curKnapsackItem[count - 1].dateSucceeRate > 0)
        {
            //奖励，会约率
            m_Player.m_Payment_Recreation_RollFere.ReaddNullFereWeight(System.Convert.ToSingle(-curKnapsackItem[count - 1].dateSucceeRate));
        }


        // The ID is read before removal because the list may be empty afterwards.
        int ID = curKnapsackItem[0].ID;
        //消除
        if (curKnapsackItem.Count == 1)
        {
            //使该物品块消失 - 注意物品块的索引对象与iKnapsack_Payment的对象引用是不相同的。传递对象时传物品块的引用调用
            Destroy(curKnapsackItem[0].objBtn.transform.parent.gameObject);
            // Removing the key means the next purchase of this ID counts as a first copy again and
            // can write a new purchase record.
            curKnapsackItem.RemoveAt(count - 1);//ks的curKsItem
            dic_cur.Remove(ID);
        }
        else
        {
            // Other copies remain, so the row stays and only its count drops.
            curKnapsackItem.RemoveAt(count - 1);//ks的curKsItem
        }
        // Redraws the rows while curKnapsackShow is still set; it is cleared just after.
        curKnapsackShow.SetMsg();


        curKnapsackShow = null;
        dic_cur = null;
        curKnapsackItem = null;

        //大收支
        m_Player.SetYearCount();
        objKnapsackSale.SetActive(false);
    }

    /// <summary>
    /// Closes the panel and drops the selection without changing money, reputation or items.
    /// </summary>
    public void SaleCancel()
    {
        dic_cur = null;
        curKnapsackItem = null;
        curKnapsackShow = null;
        objKnapsackSale.SetActive(false);
    }

    //变更按钮来源必须调用该方法
    public void KnapsackItemHide()
    {
        // Hides every page so that the caller can show only its own afterwards.
        for (int i = 0; i < listObj.Count; i++)
        {
            if (listObj[i] != null)
            {
                listObj[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Maps a Knapsack_Payment name to its dictionary; any other name returns null.
    /// </summary>
    public Dictionary<int, List<IKnapsack_Payment>> GetKnapsackDictionary(string type)
    {
        switch (type)
        {
            case "DwellingHouse":
                return dic_DwellingHouse;
            case "Car":
                return dic_Car;
            default:
                return null;
        }
    }

    //结束游戏初始化数据状态
    public void ResetData()
    {
        // Clears all ownership and soft-resets each show, so the next time a show is enabled it
        // rebuilds from scratch.
        dic_DwellingHouse.Clear();
        dic_Car.Clear();
        dic_Recreation.Clear();
        for (int i = 0; i < listKnapsackShow.Count; i++)
        {
            listKnapsackShow[i].ResetData();
        }

        //***特有、隐藏房侣专栏
        objBtnFereName.SetActive(false);
        objFereWords.gameObject.SetActive(false);
        objFereProperty.gameObject.SetActive(false);
    }

    public void KnapsackItemOnlyLeaveFirst()
    {
        // tag stays true until the first non-null entry is shown. For example, [null, A, B] shows
        // A and hides B.
        bool tag = true;
        for (int i = 0; i < listObj.Count; i++)
        {
            if (listObj[i] != null && tag)
            {
                tag = false;
                listObj[i].SetActive(true);
                curBtn = theFirstBtn;
            }
            else if (listObj[i] != null)
            {
                listObj[i].SetActive(false);
            }
        }

        btnUIController.LeaveTheFirst();
    }

    ///链接Player，管理
    public void SetPlayer(Player p)
    {
        // Must run before the Add methods or a sale, because both use m_Player and listRecordTemp.
        m_Player = p;
        listRecordTemp = m_Player.GetPlayerRecord();
    }

    /// <summary>
    /// Sums the price paid (cost, not defaultCost) over every copy of every car and house.
    /// </summary>
    public long GetKnapsackValues()
    {
        long _value = 0;
        foreach (var item in dic_Car)
        {
            foreach (var item2 in item.Value)
            {
                _value += item2.cost;
            }
        }
        foreach (var item in dic_DwellingHouse)
        {
            foreach (var item2 in item.Value)
            {
                _value += item2.cost;
            }
        }
        return _value;
    }

    /// <summary>
    /// Counts every copy, so two copies of the same car add their bonus twice.
    /// </summary>
    public int GetKnapsackChildRollProperty()
    {
        int _value = 0;
        foreach (var item in dic_Car)
        {
            foreach (var item2 in item.Value)
            {
                _value += item2.childRollProperty;
            }
        }
        foreach (var item in dic_DwellingHouse)
        {
            foreach (var item2 in item.Value)
            {
                _value += item2.childRollProperty;
            }
        }
        return _value;
    }

    /// <summary>
    /// Houses only; sums the price paid for every copy.
    /// </summary>
    public long GetHouseValue()
    {
        long _value = 0;
        foreach (var item in dic_DwellingHouse)
        {
            foreach (var item2 in item.Value)
            {
                _value += item2.cost;
            }
        }
        return _value;
    }

    public void SetCurTab(KnapsackItemBtn btn)
    {
        curBtn = btn;
    }

    /// <summary>
    /// curBtn must first be set by SetCurTab or KnapsackItemOnlyLeaveFirst.
    /// </summary>
    public void HideCurTabRedPoint()
    {
        curBtn.HideRedPoint();
    }

    /// <summary>
    /// Counts copies, not distinct house IDs.
    /// </summary>
    public int GetHouseCount()
    {
        int count = 0;
        foreach (var item in dic_DwellingHouse)
        {
            count += item.Value.Count;
        }
        return count;
    }
}
