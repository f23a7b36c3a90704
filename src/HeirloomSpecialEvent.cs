/*
 * Applies the chosen heirloom's effects to the player. Init finds the entry flagged tag_chose and
 * makes it curTreasure. It then sums that entry's properties by type into the fields below and
 * subscribes one yearly handler per nonzero amount. FixedEvent adds the rate bonuses and
 * ActEveryYearEvent runs the yearly handlers; both return at once until Init has found a chosen
 * entry. The remaining public methods are skills that act only while curTreasure has a matching ID
 * from 1001 to 1005, and the IdleAbout rewards use the weighted pick in IdleAbout_GetTatgetID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class HeirloomSpecialEvent : MonoBehaviour
{
    public Player m_Player;
    public Payment_Recreation_RollFere m_Payment_Recreation_RollFere;

    #region SaveData

    #region EveryYearEvent
    /// <summary>
    /// Totals of the chosen heirloom's properties, reset and refilled on each Init. totalMoney is a
    /// yearly percent of the player's total money, and the three rates are applied by FixedEvent
    /// rather than yearly.
    /// </summary>
    private double totalMoney = 0;
    private long cash = 0;
    private int health = 0;
    private int reputation = 0;
    private int room = 0;
    private float gambleRate = 0;
    private double companyEarningRate = 0;
    private float rollFereRate = 0;

    #endregion

    #endregion

    private HeirloomTreasureData data;

    #region IdleAbout
    /// <summary>
    /// Becomes true once a car, house or company has been granted. Until then IdleAbout shows the
    /// choice hints instead of rolling; Init resets it.
    /// </summary>
    public bool tag_IdleAboutInit = false;
    public GameObject objIdleAboutTab;
    #endregion

    #region RagingStorm
    public GameObject objRagingStormTab;
    #endregion

    #region SealAllItem
    public GameObject objPayment_Car_RedPoint;
    public GameObject objPayment_DwellingHouse_RedPoint;
    public GameObject objKnapsackRedPoint;
    #endregion

    /// <summary>
    /// The event holds the yearly handlers, and SetEveryYearEvent rebuilds it on every Init.
    /// </summary>
    public delegate void delSpecial();
    public event delSpecial delSpecialEvent;
    /// <summary>
    /// Must run before FixedEvent and ActEveryYearEvent, which do nothing while data is null.
    /// </summary>
    public void Init()
    {
        tag_IdleAboutInit = false;
        this.data = null;
        // Scans backwards, so when several entries are flagged the one latest in the list wins.
        for (int i = GameDataController.m_curHeirloomTreasureData.Count - 1; i >= 0; i--)
        {
            if (GameDataController.m_curHeirloomTreasureData[i].tag_chose)
            {
                this.data = GameDataController.m_curHeirloomTreasureData[i];
                break;
            }
        }
        // curTreasure is overwritten even with null when nothing is chosen, which makes every
        // skill method below return at once.
        GameDataController._instance.m_HeirloomCtrl.curTreasure = this.data;

        if (data == null)
        {
            return;
        }
        GetPropertyValue();
        SetEveryYearEvent();
    }

    private void GetPropertyValue()
    {
        totalMoney = 0;
        cash = 0;
        health = 0;
        reputation = 0;
        room = 0;
        gambleRate = 0;
        companyEarningRate = 0;
        rollFereRate = 0;
        foreach (HeirloomCurProperty item in data.listProperty)
        {
            // A failed conversion is logged and only that property is skipped; the others still
            // add up.
            try
            {
                switch (item.type)
                {
                    case HeirloomPropertyType.None:
                        break;
                    case HeirloomPropertyType.TotalMoney:
                        // TotalMoney and CompanyEarningRate add the raw double. The other types go
                        // through GetValue, whose integer conversions round: a Health value of 2.5
                        // adds 2.
                        totalMoney += item.value;
                        break;
                    case HeirloomPropertyType.Cash:
                        cash += GameDataController._instance.m_HeirloomCtrl.GetValue<long>(item, StructType.Long);
                        break;
                    case HeirloomPropertyType.Health:
                        health += GameDataController._instance.m_HeirloomCtrl.GetValue<int>(item, StructType.Int);
                        break;
                    case HeirloomPropertyType.Reputation:
                        reputation += GameDataController._instance.m_HeirloomCtrl.GetValue<int>(item, StructType.Int);
                        break;
                    case HeirloomPropertyType.Room:
                        room += GameDataController._instance.m_HeirloomCtrl.GetValue<int>(item, StructType.Int);
                        break;
                    case HeirloomPropertyType.GambleRate:
                        gambleRate += GameDataController._instance.m_HeirloomCtrl.GetValue<float>(item, StructType.Float);
                        break;
                    case HeirloomPropertyType.CompanyEarningRate:
                        companyEarningRate += item.value;
                        break;
                    case HeirloomPropertyType.RollFereRate:
                        rollFereRate += GameDataController._instance.m_HeirloomCtrl.GetValue<float>(item, StructType.Float);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
    private void SetEveryYearEvent()
    {
        // Removes every subscribed handler, including those added by earlier Init calls, so the
        // yearly effects never stack. Removing inside the loop works because GetInvocationList
        // returns a separate array.
        if (delSpecialEvent != null)
        {
            foreach (delSpecial item in delSpecialEvent.GetInvocationList())
            {
                delSpecialEvent -= item;
            }
        }
        // Only the five per-year amounts get handlers, and a total of exactly 0 gets none.
        if (totalMoney != 0)
        {
            delSpecialEvent += IncreaseTotalMoneyEveryYear;
        }
        if (cash != 0)
        {
            delSpecialEvent += IncreaseCashEveryYear;
        }
        if (health != 0)
        {
            delSpecialEvent += IncreaseHealthEveryYear;
        }
        if (reputation != 0)
        {
            delSpecialEvent += IncreaseReputationEveryYear;
        }
        if (room != 0)
        {
            delSpecialEvent += IncreaseRoomEveryYear;
        }
    }
    /// <summary>
    /// Each call adds the rates onto the player's current values, and nothing here undoes an
    /// earlier call.
    /// </summary>
    public void FixedEvent()
    {
        if (this.data == null)
        {
            return;
        }

        IncreseGamblingRate(this.gambleRate);
        IncreseIndustryRateOfReturn(this.companyEarningRate);
        IncreseRollFereRate(this.rollFereRate);
    }
    public void ActEveryYearEvent()
    {
        if (this.data == null)
        {
            return;
        }

        if (delSpecialEvent != null)
        {
            delSpecialEvent();
        }
    }
    #region Call method
    private void IncreaseTotalMoneyEveryYear()
    {
        // Grants totalMoney percent of the current total: 2 percent of 50000 adds 1000.
        // Convert.ToInt64 rounds the fraction to the nearest whole number.
        m_Player.money += System.Convert.ToInt64(m_Player.GetTotalMoney() * totalMoney / 100);
    }
    private void IncreaseCashEveryYear()
    {
        m_Player.money += cash;
    }
    private void IncreaseHealthEveryYear()
    {
        m_Player.ChangeHealth(health);
    }
    private void IncreaseReputationEveryYear()
    {
        m_Player.ChangeReputation(reputation);
    }
    private void IncreaseRoomEveryYear()
    {
        // Adds the rooms through BuyPackRoom with 0 as the second argument, then refreshes the
        // pack count display.
        this.m_Player.BuyPackRoom(room, 0);
        m_Player.m_Pack.UpdatePackCount();
    }
    private void IncreseGamblingRate(float rate)
    {
        this.m_Player.gamblingRate += rate;
    }
    private void IncreseIndustryRateOfReturn(double rate)
    {
        this.m_Player.industryRateOfReturn += rate;
    }
    private void IncreseRollFereRate(float rate)
    {
        // The old nullFereWeight is taken out of allWeight before it changes and the new one is
        // added back after, so allWeight stays the sum.
        m_Payment_Recreation_RollFere.allWeight -= GameDataController._instance.nullFereWeight;
        float old = m_Player.increseRollFereRate;
        // rate is a percent lowering the player's multiplier: a multiplier of 1 and a rate of 20
        // give 0.8, so nullFereWeight becomes 0.8 times its original. The clamp keeps the
        // multiplier, and so the weight, from going below 0.
        float _new = rate / 100f;
        m_Player.increseRollFereRate = old - _new;
        if (m_Player.increseRollFereRate < 0)
        {
            m_Player.increseRollFereRate = 0;
        }
        GameDataController._instance.nullFereWeight = GameDataController._instance.nullFereOriginalWeight * m_Player.increseRollFereRate;
        m_Payment_Recreation_RollFere.allWeight += GameDataController._instance.nullFereWeight;
    }

    public void TreasureTime()
    {
        // Acts only for the heirloom with ID 1001.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null || GameDataController._instance.m_HeirloomCtrl.curTreasure.ID != 1001)
        {
            return;
        } 
        // Random.Range with float bounds can return 100 itself, so heirloom_treasureTimeRate reads
        // as a percent. Because of the strict <, a rate of 0 never fires.
        float rand = UnityEngine.Random.Range(0, 100f);
        if (rand < GameDataController._instance.heirloom_treasureTimeRate)
        {
            // Sets the keep-age flag and shows its marker on the UI controller, then shows the
            // skill hint.
            GameDataController._instance.m_UIController.objKeepAgeNextyear.SetActive(true);
            GameDataController._instance.m_UIController.tag_keepAge = true;
            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
        }
    }

    public void GetOneMoreFere()
    {
        // Acts only for ID 1002.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null || GameDataController._instance.m_HeirloomCtrl.curTreasure.ID != 1002)
        {
            return;
        }
        // Candidates are heirloom-flagged persons still in the roll list. The chosen one moves to
        // listDefaultIsShow, so it cannot be drawn again. With no candidate left the skill gives
        // nobody.
        List<Appointment_Person> list = new List<Appointment_Person>();
        foreach (var item in GameDataController.Appointment_FactRollPersons_Datas)
        {
            if (item.tag_belongHeirloom)
            {
                list.Add(item);
            }
        }
        if (list.Count == 0)
        {
            return;
        }
        // Random.Range with int bounds excludes the maximum, so rand is always a valid index.
        int rand = UnityEngine.Random.Range(0, list.Count);
        list[rand].objBtn.SetActive(true);
        GameDataController.Appointment_FactRollPersons_Datas.Remove(list[rand]);
        GameDataController._instance.m_AppointmentController.listDefaultIsShow.Add(list[rand]);
        GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
    }

    public void Goodluck()
    {
        // Acts only for ID 1003. Both flags are set on each call, and nothing here clears them.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null || GameDataController._instance.m_HeirloomCtrl.curTreasure.ID != 1003)
        {
            return;
        }
        this.m_Player.tag_mustpregnant = true;
        this.m_Player.tag_resurgence = true;
    }
    #endregion

    #region IdleAbout

    public void IdleAbout()
    {
        // Acts only for ID 1004.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null || GameDataController._instance.m_HeirloomCtrl.curTreasure.ID != 1004)
        {
            return;
        }
        // Before any reward is granted, every call shows the skill hint and the idle-about choice
        // hint without rolling. Afterwards each call rolls heirloom_treasureIdleAboutRate percent
        // and sets tag_idleAbout on success.
        if (!tag_IdleAboutInit)
        {
            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill_IdleAbout);
        }
        else
        {
            float rand = UnityEngine.Random.Range(0, 100f);
            if (rand <= GameDataController._instance.heirloom_treasureIdleAboutRate)
            {
                m_Player.tag_idleAbout = true;
                GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
            }
        }
    }

    public void IdleAbout_GetCar()
    {
        List<HeirloomIdleAboutItemWeightData> list = new List<HeirloomIdleAboutItemWeightData>();
        foreach (HeirloomIdleAboutItemWeightData item in GameDataController.listHeirloomIdleAboutData_car)
        {
            // Zero-weight entries are left out so they cannot be picked.
            if (item.weight != 0)
            {
                list.Add(item);
            }
        }
        int ID = IdleAbout_GetTatgetID(list);
        string name = string.Empty;
        AddKnapsackItem("Car", ID, out name);

        // Runs even when no data matches the drawn ID: AddKnapsackItem then only logs, and the
        // hint shows an empty name. IdleAbout_GetCar and IdleAbout_GetHouse share this flow, and
        // only the data list and type string differ.
        tag_IdleAboutInit = true;
        objIdleAboutTab.SetActive(false);
        string str = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutGetCar"), name);
        GameHintController._instance.ShowOtherInformEventHint(str, true, true, false, HintType_Other.Common);
        GameHintController._instance.ShowHintText();
    }
    public void IdleAbout_GetHouse()
    {
        List<HeirloomIdleAboutItemWeightData> list = new List<HeirloomIdleAboutItemWeightData>();
        foreach (HeirloomIdleAboutItemWeightData item in GameDataController.listHeirloomIdleAboutData_house)
        {
            if (item.weight != 0)
            {
                list.Add(item);
            }
        }
        int ID = IdleAbout_GetTatgetID(list);
        string name = string.Empty;
        AddKnapsackItem("DwellingHouse", ID, out name);

        tag_IdleAboutInit = true;
        objIdleAboutTab.SetActive(false);
        string str = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutGetHouse"), name);
        GameHintController._instance.ShowOtherInformEventHint(str, true, true, false, HintType_Other.Common);
        GameHintController._instance.ShowHintText();
    }

    public void IdleAbout_GetCompany()
    {
        // Only shown industries the player does not hold yet (lock_t) are candidates: the reward
        // makes him a minor shareholder without founding them. Each one needs an entry in
        // dicHeirloomIdleAboutData_company, whose relationID must be the industry ID, because
        // dic[ID] looks it up. With no candidate nothing is given and the offer stays open.
        List<Industry_Type> allType = GameDataController._instance.m_IndustryController.GetIndustryTypesList();
        List<Industry_Type> listMinor = new List<Industry_Type>();
        Dictionary<int, Industry_Type> dic = new Dictionary<int, Industry_Type>();
        foreach (Industry_Type item in allType)
        {
            if (item.GetCurrentState() == IndustryState.lock_t && item.GetData().tag_show)
            {
                listMinor.Add(item);
                dic.Add(item.GetData().ID, item);
            }
        }
        if (listMinor.Count == 0)
        {
            return;
        }
        List<HeirloomIdleAboutItemWeightData> list = new List<HeirloomIdleAboutItemWeightData>();
        foreach (Industry_Type item in listMinor)
        {
            list.Add(GameDataController.dicHeirloomIdleAboutData_company[item.GetData().ID]);
        }
        // Every candidate's relationID is a key of dic, so this lookup finds the drawn industry.
        int ID = IdleAbout_GetTatgetID(list);
        Industry_Type industry_Type = dic[ID];
        int num = 100000;
        double price = System.Convert.ToDouble(industry_Type.GetPrice());
        // The state passed is the one read before the purchase.
        this.m_Player.BuyIndustry(industry_Type.GetIndustryNo(), num, price, industry_Type.GetCurrentState(), true);
        industry_Type.UpdateIndustryCountUI();
        tag_IdleAboutInit = true;
        objIdleAboutTab.SetActive(false);
        string str = string.Format(LanguageController.GetText("tx_code_heirloomIdleAboutGetCompany"), industry_Type.GetData().name);
        GameHintController._instance.ShowOtherInformEventHint(str, true, true, false, HintType_Other.Common);
        GameHintController._instance.ShowHintText();
    }
    /// <summary>
    /// Sorts the caller's list in place by ascending weight. Each rollRate is then set to the sum
    /// of the weights before it, forming back-to-back bands, and a float drawn from 0 to the total
    /// picks the band that contains it. For weights 1, 3 and 6, the rollRates are 0, 1 and 4 with a
    /// total of 10: a draw of 5 gives the third entry and 2 gives the second. An empty list returns
    /// 0.
    /// </summary>
    public int IdleAbout_GetTatgetID(List<HeirloomIdleAboutItemWeightData> listTemp)
    {
        int ID = 0;
        float rand;
        float all = 0;
        #region
        // 权重排序
        for (int i = 0; i < listTemp.Count - 1; i++)
        {
            for (int j = 0; j < listTemp.Count - 1 - i; j++)
            {
                if (listTemp[j].weight > listTemp[(j + 1)].weight)
                {
                    HeirloomIdleAboutItemWeightData temp = listTemp[j];
                    listTemp[j] = listTemp[(j + 1)];
                    listTemp[(j + 1)] = temp;
                }
            }
        }
        #endregion
        #region
        // 计算概率
        for (int i = 0; i < listTemp.Count; i++)
        {
            all += listTemp[i].weight;
            if (i == 0)
            {
                listTemp[i].rollRate = 0;
            }
            else
            {
                listTemp[i].rollRate = listTemp[i - 1].rollRate + listTemp[i - 1].weight;
            }
        }
        #endregion
        #region roll
        // The float range includes all itself, which falls in the top band. If every weight is 0,
        // every rollRate and the draw are 0, and the last entry is returned.
        rand = UnityEngine.Random.Range(0, all);
        for (int i = listTemp.Count - 1; i >= 0; i--)
        {
            if (rand >= listTemp[i].rollRate && i == listTemp.Count - 1)
            {
                ID = listTemp[i].relationID;
                break;
            }
            // The top band is tested alone above, so when i is the last index this condition stops
            // at its first clause and listTemp[i + 1] is never read.
            if (rand >= listTemp[i].rollRate && rand < listTemp[i + 1].rollRate)
            {
                ID = listTemp[i].relationID;
                break;
            }
        }
        #endregion

        return ID;
    }
    /// <summary>
    /// Finds the data with the given ID and adds it to the knapsack at its money value, then lights
    /// the red points. If several entries share the ID, the last one wins. An unknown ID leaves the
    /// data null, so reading money throws and the catch logs it with itemName still empty. An
    /// unknown type does nothing.
    /// </summary>
    private void AddKnapsackItem(string type, int ID, out string itemName)
    {
        itemName = string.Empty;
        try
        {
            switch (type)
            {
                case "Car":
                    {
                        Payment_Car_Data m_Payment_Car_Data = null;
                        foreach (Payment_Car_Data item in GameDataController.Payment_Car_Datas)
                        {
                            if (item.ID == ID)
                            {
                                m_Payment_Car_Data = item;
                                itemName = m_Payment_Car_Data.name;
                            }
                        }
                        //添加背包，显示红点
                        this.m_Player.knapsackController.AddKnapsack_Payment_CarMsg(m_Payment_Car_Data, m_Payment_Car_Data.money, false);
                        this.objPayment_Car_RedPoint.SetActive(true);
                        this.objKnapsackRedPoint.SetActive(true);
                        break;
                    }

                case "DwellingHouse":
                    {
                        Payment_DwellingHouse_Data m_Payment_DwellingHouse_Data = null;
                        foreach (Payment_DwellingHouse_Data item in GameDataController.Payment_DwellingHouse_Datas)
                        {
                            if (item.ID == ID)
                            {
                                m_Payment_DwellingHouse_Data = item;
                                itemName = m_Payment_DwellingHouse_Data.name;
                            }
                        }
                        //添加背包，显示红点
                        this.m_Player.knapsackController.AddKnapsack_Payment_DwellingHouseMsg(m_Payment_DwellingHouse_Data, m_Payment_DwellingHouse_Data.money, false);
                        this.objPayment_DwellingHouse_RedPoint.SetActive(true);
                        this.objKnapsackRedPoint.SetActive(true);
                        break;
                    }

                default:
                    break;
            }
        }
        catch
        {
            Debug.Log("游手好闲技能添加背包物品 " + ID + " 失败，请检查输入的ID是否有误");
        }
    }
    #endregion

    #region RagingStorm
    public void RagingStorm()
    {
        // Acts only for ID 1005.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure == null || GameDataController._instance.m_HeirloomCtrl.curTreasure.ID != 1005)
        {
            return;
        }
        // 概率触发
        float rand = UnityEngine.Random.Range(0, 100f);
        // Rolls heirloom_treasureRagingStormRate percent, and success shows only the hints; the
        // sealing itself happens in RagingStorm_SealAllGoods.
        if (rand <= GameDataController._instance.heirloom_treasureRagingStormRate)
        {
            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill_RagingStorm);
        }
    }
    public void RagingStorm_SealAllGoods()
    {
        // Does not check curTreasure, so it seals whenever it is called.
        this.m_Player.SealAllItemForRagingStorm();
        objRagingStormTab.SetActive(false);
    }


    #endregion
}
