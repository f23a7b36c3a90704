/*
 * Tracks one run of the player: cash, a pack of traded goods, industry holdings, health,
 * reputation and a life record. StartInit must run first to find the pack and industry panel by
 * tag, then Init resets the run and rolls the starting identity. Buying and selling methods change
 * money together with the pack count or the industry records, and GetTotalMoney adds cash to the
 * industry, pack, knapsack and BBC_Controller values. That total feeds the life-record milestones,
 * the wealth-swing health checks and CheckCheat. PlayerPrfsTools is a singleton that stores
 * LocalSelfJsonData as JSON in PlayerPrefs and keeps the shared copy in its static PlayData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Public fields are tunables and flags that other controllers read or set. Init resets part of the
/// private run state at the start of each run.
/// </summary>
public class Player : MonoBehaviour {
    public Image imgCheat;
    /// <summary>
    /// difficult_P and simple_P are percent thresholds for the identity roll. With 5 and 10, rolls
    /// 0..4 give difficult, 91..99 give simple and 5..90 give normal.
    /// </summary>
    public int difficult_P = 5;
    public int simple_P = 10;
    public long unlockRollIdentityMoney = 10000000;
    /// <summary>
    /// Starting cash for each identity, copied into money by CalculateIndentity.
    /// </summary>
    public int difficult_Money = 5000;
    public int normal_Money = 10000;
    public int simple_Money = 100000;

    /// <summary>
    /// Holds a total-money figure minus 123, set by CalculateIndentity and SetYearCount. CheckCheat
    /// adds the 123 back before comparing it with GetTotalMoney.
    /// </summary>
    private long yearCount = 0;

    private Identity m_Identity = Identity.Normal;

    public bool blShow = true;
    private long tempMoney = 100000;                  //当前资产

    /// <summary>
    /// Cash on hand. BuyPackRoom, BuyItemToPack and BuyIndustry subtract from it without checking
    /// the balance, so callers must check that the player can afford the purchase.
    /// </summary>
    public long money = 5000;
                             //任职期限

    public int year_Max = 70;
    /// <summary>
    /// Kept within -9999..9999 by ChangeReputation.
    /// </summary>
    private int reputation = 0;                       //名声值
                                                      //股份本金
    private long shareMoney = 20000;

    public List<string> listItemName = new List<string>();
    //健康值
    private int health = 100;
    /// <summary>
    /// totalIndustryMoney is recomputed on every GetTotalIndustryMoney call. totalPackMoney changes
    /// only in UpdatePackTotalMoney, so it holds the pack value from the last time that method ran.
    /// </summary>
    private long totalIndustryMoney = 0;
    private long totalPackMoney = 0;
    //住院冷却时间
    private int illFreezeTime = 2;
    //当前疾病冷却时间
    private int currentillTime = -1;

    /// <summary>
    /// ill_P is a percent chance, and ill_decHealth is the health lost when a wealth swing triggers
    /// it. ill_Height and ill_low are the year-over-year total-money ratios that count as a swing.
    /// ill_Money is overwritten in CalculateIndentity.
    /// </summary>
    public int ill_P = 25;
    public int ill_Money = 500000;
    public int ill_decHealth = 10;
    public float ill_Height = 1.5f;
    public float ill_low = 0.5f;

    //统计总资产
    private long lastTotalMoney = 0;
    /// <summary>
    /// lastTotalMoney and currentTotalMoney hold the totals compared in UpdateCurrentTotalMoney.
    /// </summary>
    private long currentTotalMoney = 0;
    [HideInInspector]
    public long gameOverMoney = 0;

    //   UI
    //玩家健康值图标显示类
    public Image imgHealthIcon;
    public Sprite sprHealth_High;
    public Sprite sprHealth_Middle;
    public Sprite sprHealth_Low;
    public Sprite sprHealth_IdleAbout;
    public GameObject objHealthState;
    public GameObject objIllState;
    /// <summary>
    /// The partner whose ID 2006 is checked in UpdateCurrentTotalMoney.
    /// </summary>
    public Appointment_Person fere = null;
    public bool tag_actArtisticYoungPeopleSkill = false;
    public int marriredTime = 0;
    //仓库
    public PackControl m_Pack;
    /// <summary>
    /// Holds one entry per item name, with at most packItemType_Conut distinct entries.
    /// item_CurrentCount is the sum of their counts and is checked against item_MaxCount.
    /// </summary>
    private List<Item_Pack> m_Items = new List<Item_Pack>();
    //物品类型上限
    public int packItemType_Conut = 5;
    //仓库最大容量
    public long item_MaxCount = 100;
    //仓库当前容量
    private long item_CurrentCount = 0;
    //再遇上次获取次数
    public int reunionGetFirstCount = 0;

    public long gamblingMoney = 0;
    public KnapsackShowFere m_KnapsackShowFere;
    //子女
    public ChildController m_ChildController;
    public int chileExtraProperty = 0;
    public bool tag_mustpregnant = false;
    public bool tag_resurgence = false;
    //子女最高上限
    public int childrenHighestLimit = 6;
    public bool tag_upChildrenCount = false;
    //石油化收益提高比倍率
    public double upPetroleumIncomeRate = 1.15;
    public bool tag_turnCoalToPetroleum = false;
    //毫不显眼的海豹（隐藏印章）
    public bool tag_allowSealNotShow = false;
    public double SealNotShowMul = 3;
    //发展经营理论
    public bool tag_upBallTeamIncomeRate = false;
    public bool tag_reduceXianPianChangFreezeTime = false;
    //球收益倍增比例
    public double upBallTeamIncomeRate = 2;
    //鲜片厂名冷却时间
    public int xinPianChangFreezeTime = 1;

    /// <summary>
    /// m_IndustryBuyData has one entry per GameDataController.IndustryDatas item in the same order,
    /// so typeNo in the industry methods is an index into both.
    /// </summary>
    private IndustryController m_IndustryController;

    private List<IndustryBuyData> m_IndustryBuyData = new List<IndustryBuyData>();



    public Payment_Recreation_RollFere m_Payment_Recreation_RollFere;
    public float increseRollFereRate = 1;

    //生成人生记录
    List<string> m_RecordList = new List<string>();
    /// <summary>
    /// Milestone and company flags make sure each record is added at most once per run. Init clears
    /// them.
    /// </summary>
    bool isMillionaire = false;
    bool isMultimillionaire = false;
    bool isBillionaire = false;
    bool isTop_1 = false;
    bool isTop_2 = false;
    bool isTop_3 = false;
    private bool isCreateCompany = false;
    private bool isCloseCompany = false;
    /// <summary>
    /// Highest total money seen this run. Init starts it at the starting cash and
    /// RecordByTotalMoney raises it.
    /// </summary>
    private long totalMoneyMax = 0;
    //tips
    public bool tag_ShowGoodsMsgYear = true;


    //支出方式（点卡或日元）
    public PaymentController paymentController;
    //背包
    public KnapsackController knapsackController;
    public BBCController BBC_Controller;
    private Appointment_Ps_NurseSister ap_NurseSister;
    private Appointment_Ps_BunnyGirl ap_BunnyGirl;
    private Appointment_Ps_SouthAfrican ap_SouthAfrican;

    public GameObject buy_UI;
    private BuyController item_BuyController;

    //道具购买折扣 
    public double buyItemDiscount = 0;

    public double sealItemUpRate = 0;
    //产业理论回报率
    public double industryRateOfReturn = 0;
    public double sealIndustryUpRate = 0;
    //赌博设置
    public float gamblingRate = 0;
    //增发声望概率
    public double reputationTriggerRate = 0;

    //人脉折扣
    public double discountForAssociate = 0;
    public double discountForCar = 0;
    public double discountForHouse = 0;
    //闲置状态
    [HideInInspector]
    public bool tag_idleAbout = false;
    public long eachIncomeMoney = 0;
    //日本第一
    public double rateForSciencePoint = 1;
    public double filmIncomeUpRate = 1;
    public bool tag_starWithNothing = false;
    public bool tag_GetChildWhenOld = false;
    public bool tag_childOwnHundredMillion = false;
    //超常发挥
    public bool tag_aheadRich = false;
    //龙生龙 凤生凤
    public bool tag_SonAndDaughter = false;
    public bool tag_PoorFamilyBestChild = false;
    //风水 
    public bool tag_GodFavoredOne = false;
    public bool tag_TimesFigures = false;



    /// <summary>
    /// Must run before Init, which uses m_Pack. It needs objects tagged "pack" and "IndustryPanel"
    /// in the scene.
    /// </summary>
    public void StartInit() {
        m_Pack = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();
        m_IndustryController = GameObject.FindGameObjectWithTag("IndustryPanel").GetComponent<IndustryController>();

    }
    /// <summary>
    /// On the first ever run the start is simple and ill_Money is 1,000,000. Later runs set
    /// ill_Money to 200,000 and roll an identity. Qualifying mode may then replace the tier, and
    /// the tier sets the starting money and the start record.
    /// </summary>
    void CalculateIndentity() {
        LocalSelfJsonData t_data = PlayerPrfsTools.PlayData;

        int identityIndex = 2;
        m_Identity = Identity.simple;

        // The first-run flag is saved at once, so the next run takes the rolling branch.
        if (t_data.tag_FirstTimeIn) {
            t_data.tag_FirstTimeIn = false;
            PlayerPrfsTools.Instance.SaveUserData(t_data);
            ill_Money = 1000000;
        }
        else {
            ill_Money = 200000;
            // The integer Random.Range excludes its maximum, so the roll is 0..99.
            int rate = UnityEngine.Random.Range(0, 100);

            if (rate < difficult_P) {
                identityIndex = 0;
                m_Identity = Identity.Difficult;
                tag_starWithNothing = true;
            }
            else if (rate > (100 - simple_P)) {
                identityIndex = 2;
                m_Identity = Identity.simple;
            }
            else {
                identityIndex = 1;
                m_Identity = Identity.Normal;
            }
            // Without the unlock the roll is discarded and the start is simple, so it is no
            // difficult start either.
            if (!t_data.tag_unlockRollIdentity && !t_data.tag_FirstTimeIn) {
                identityIndex = 2; m_Identity = Identity.simple;
                tag_starWithNothing = false;
            }

        }


        //生成人生记录
        string record = string.Format(LanguageController.GetText("tx_code_PlayerNameRecord"), t_data.name);
        addPlayerRecord(record);

        string showStr = string.Empty;
        // In mode 1 the ranked tier overrides identityIndex only. Money and the identity hint follow the
        // tier, while GetIdentity still returns the rolled value. Tiers not listed keep the rolled
        // identityIndex.
        if (GameDataController._instance.m_UIController.mode == UIController.Mode.Qualifying) {
            if (t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Qingtong ||t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Baiyin ) {
                identityIndex = 2; 
            }
            else if (t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Huangjin || t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Bojin) {
                identityIndex = 1;
            }
            else if (t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Zuanshi || t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Zongshi || t_data.m_CurQualifyingMsg.bigLv == Qualifying_BigLevel.Wangzhe) {
                identityIndex = 0;
            }
        }

        // identityIndex is always 0, 1 or 2 at this point, so the default branch leaves money
        // unchanged only in theory.
        switch (identityIndex) {
            case 0:
                money = difficult_Money;
                showStr = string.Format(LanguageController.GetText("tx_code_PlayerStartRecord_01"), GameDataController.year, difficult_Money.ToString("N0"));
                break;
            case 1:
                money = normal_Money;
                showStr = string.Format(LanguageController.GetText("tx_code_PlayerStartRecord_02"), GameDataController.year, normal_Money.ToString("N0"));
                break;
            case 2:
                money = simple_Money;
                showStr = string.Format(LanguageController.GetText("tx_code_PlayerStartRecord_03"), GameDataController.year, simple_Money.ToString("N0"));
                break;
            default:
                break;
        }
        addPlayerRecord(showStr);

        // Stores the starting money as the baseline for CheckCheat. A simple start of 100000
        // stores 99877.
        yearCount = money-123;
        GameHintController._instance.ShowIdentity(identityIndex);

    }

    /// <summary>
    /// The record list is cleared before CalculateIndentity writes the name and start records.
    /// totalMoneyMax is set only after money has been chosen.
    /// </summary>
    public void Init() {
        gameOverMoney = 0;
        imgHealthIcon.sprite = sprHealth_High;

        m_RecordList.Clear();
        CalculateIndentity();

        totalMoneyMax = money;

        isMillionaire = false;
        isMultimillionaire = false;
        isBillionaire = false;
        isTop_1 = false;
        isTop_2 = false;
        isTop_3 = false;
        isCreateCompany = false;
        isCloseCompany = false;
        // Undoes any AddMaxYear from the previous run.
        year_Max = 70;

        item_MaxCount = 100;
        item_CurrentCount = 0;

        health = 100;
        totalIndustryMoney = 0;
        totalPackMoney = 0;

        reunionGetFirstCount = 0;
        gamblingMoney = 0;

        // Looks up three appointment persons by fixed IDs with an "as" cast. ap_NurseSister is
        // used later whenever the player enters hospital.
        ap_NurseSister =GameDataController.Appointment_Persons_Datas[2004] as Appointment_Ps_NurseSister;
        ap_BunnyGirl = GameDataController.Appointment_Persons_Datas[2005] as Appointment_Ps_BunnyGirl;
        ap_SouthAfrican = GameDataController.Appointment_Persons_Datas[4007] as Appointment_Ps_SouthAfrican;
        ap_BunnyGirl.BunnyGirlBTC_Item.SetData(ItemName.BTC);
        ap_SouthAfrican.gold.SetData(ItemName.Goal);

        item_BuyController = buy_UI.GetComponent<BuyController>();
        ap_BunnyGirl.SeTBuyController(item_BuyController);

        // Empties the pack and refreshes its UI so no goods carry over between runs.
        m_Items.Clear();
        m_Pack.UpdatePack(m_Items);

        // Rebuilds the holdings list from scratch, one fresh record per industry.
        m_IndustryBuyData.Clear();
        for (int i = 0; i < GameDataController.IndustryDatas.Count; i++) {
            IndustryBuyData t_Data = new IndustryBuyData();
            t_Data.m_Data = GameDataController.IndustryDatas[i];
            m_IndustryBuyData.Add(t_Data);
        }

        knapsackController.SetPlayer(this);
        objIllState.SetActive(false);
        objHealthState.SetActive(true);
    }

    /// <summary>
    /// Raises capacity and charges count times perRoomPrice. For example, 10 rooms at 500 add 10
    /// slots and cost 5000.
    /// </summary>
    public void BuyPackRoom(long count, long perRoomPrice) {
        item_MaxCount += count;
        money -= perRoomPrice * count;
    }

    /// <summary>
    /// Returns 1 on success, -1 when a new item name would exceed packItemType_Conut distinct
    /// items, and -2 when the count would exceed capacity. After the search loop, i is the matching
    /// index or m_Items.Count when there is no match.
    /// </summary>
    public int BuyItemToPack(Item_Pack t_Item) {
        int i = 0;

        if (item_MaxCount >= (item_CurrentCount + t_Item.count)) {
            for (i = 0; i < m_Items.Count; i++) {
                if (t_Item.GetData().name == m_Items[i].GetData().name) {
                    break;
                }
            }

            // With 5 stacks held and a new name, i is 5 and the buy is refused. An existing name
            // below index 5 still merges.
            if (i >= packItemType_Conut) {
                return -1;
            }
            if (m_Items.Count == 0 || i >= m_Items.Count) {
                m_Items.Add(t_Item);
            }
            else {
                // Merges into the existing stack by adding count and cost, then lets the stack
                // recompute its per-unit price.
                m_Items[i].count += t_Item.count;
                m_Items[i].totalMoney += t_Item.totalMoney;
                m_Items[i].UpdatePerPrice();
            }

            item_CurrentCount += t_Item.count;
            money -= Convert.ToInt64(t_Item.totalMoney);
            m_Pack.UpdatePack(m_Items);
            // Any purchase clears tag_canMul on every stack. UpdatePackTotalMoney sets it again,
            // and SealItem pays its bonus only while it is set.
            foreach (Item_Pack tItemPack in m_Items) {
                tItemPack.tag_canMul = false;
            }
            return 1;
        }
        else {
            return -2;
        }
    }

    /// <summary>
    /// Same capacity and type rules as BuyItemToPack, but it charges no money and leaves tag_canMul
    /// unchanged.
    /// </summary>
    public int BuyItemToPackForAppointment(Item_Pack t_Item) {
        int i = 0;
        if (item_MaxCount >= (item_CurrentCount + t_Item.count)) {
            for (i = 0; i < m_Items.Count; i++) {
                if (t_Item.GetData().name == m_Items[i].GetData().name) {
                    break;
                }
            }


            if (i >= packItemType_Conut) {
                return -1;
            }
            if (m_Items.Count == 0 || i >= m_Items.Count) {
                m_Items.Add(t_Item);
            }
            else {
                m_Items[i].count += t_Item.count;
                m_Items[i].totalMoney += t_Item.totalMoney;
                m_Items[i].UpdatePerPrice();
            }

            item_CurrentCount += t_Item.count;
            m_Pack.UpdatePack(m_Items);
            return 1;
        }
        else {
            return -2;
        }
    }

    /// <summary>
    /// Expects the item to be in the pack, because the index is used without a range check.
    /// </summary>
    public bool GetSealItemTagMul(String itemName) {

        int index = GetIndexByName(itemName);
        return m_Items[index].tag_canMul;
    }

    /// <summary>
    /// Names not found in the pack are ignored.
    /// </summary>
    public void ShowPackRedPoint(String itemName) {
        int index = GetIndexByName(itemName);
        if (index >= 0 && index < m_Items.Count) {
            m_Items[index].ShowRedPoint(true);
        }

    }

    public void ClosePackRedPoint() {
        for (int i = 0; i < m_Items.Count; i++) {
            m_Items[i].ShowRedPoint(false);
        }
    }

    /// <summary>
    /// Sells every stack at four times its per-unit price. For example, 3 units at 200 bring 2400.
    /// It then empties the pack, sets the count to zero and shows the total earned.
    /// </summary>
    public void SealAllItemForRagingStorm() {
        long t_count = 0;
        long t_money = 0;
        long t_totalMoney = 0;
        //出售倍率
        long rate = 4;
        foreach (Item_Pack t_item in m_Items) {
            t_count = t_item.count;
            long t_price = t_item.GetPerPrice();
            t_money = Convert.ToInt64(t_count * t_price * rate);
            money += t_money;
            t_totalMoney += t_money;
        }
        m_Items.Clear();
        m_Pack.UpdatePack(m_Items);
        item_CurrentCount = 0;
        m_Pack.UpdatePackCount();

        string allIncome = String.Format(LanguageController.GetText("tx_code_heirloomRagingStormIncome"), t_totalMoney.ToString("N0"));
        GameHintController._instance.ShowOtherInformEventHint(allIncome, true, true, false, HintType_Other.Common);
        GameHintController._instance.ShowHintText();
    }

    /// <summary>
    /// Returns false when the item is not in the pack. A positive balance means the sale price is
    /// above the stack's per-unit price, and with tag_canMul set the proceeds are scaled by (100 +
    /// sealItemUpRate) / 100. For example, 5 units at 300 with a rate of 20 give 1500 × 1.2 = 1800.
    /// </summary>
    public bool SealItem(string itemName, long count, double sealPrice) {
        //出售物品功能，count为出售数量
        int index = GetIndexByName(itemName);
        if (index == -1) {
            return false;
        }
        double balance = sealPrice - m_Items[index].GetPerPrice();
        bool balanceBool = m_Items[index].tag_canMul;

        if (index != -1) {
            // t_count is what remains after the sale. A positive remainder shrinks the stack, and
            // a remainder of zero or less removes the whole entry.
            long t_count = m_Items[index].count - count;
            if ((t_count > 0) && (t_count <= m_Items[index].count)) {
                m_Items[index].count = t_count;
                // Removes the sold units' cost at the current per-unit price, so the remaining
                // stack keeps the same per-unit price.
                m_Items[index].totalMoney -= (count * m_Items[index].GetPerPrice());
                long t_sealMoney = Convert.ToInt64(count * sealPrice);
                if ((balance > 0) && balanceBool) {
                    money += Convert.ToInt64(t_sealMoney * ((100 + sealItemUpRate) / 100));
                }
                else {
                    money += t_sealMoney;
                }
                item_CurrentCount -= count;
                m_Pack.UpdatePack(m_Items);
                return true;
            }
            else if (t_count <= 0) {
                m_Items.RemoveAt(index);
                long t_sealMoney = Convert.ToInt64(count * sealPrice);
                if ((balance > 0) && balanceBool) {
                    money += Convert.ToInt64(t_sealMoney * ((100 + sealItemUpRate) / 100));

                }
                else {
                    money += t_sealMoney;
                }
                item_CurrentCount -= count;
                m_Pack.UpdatePack(m_Items);
                return true;
            }
            else if (t_count > m_Items[index].count) {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first stack with that name, or -1 when none matches.
    /// </summary>
    private int GetIndexByName(string itemName) {
        int index = -1;
        for (int i = 0; i < m_Items.Count; i++) {
            if (m_Items[i].GetData().name == itemName) {
                index = i;
                break;
            }
        }
        return index;
    }

    //更新仓库总价值
    public void UpdatePackTotalMoney() {
        //使用当前物品销售价格进行计算
        totalPackMoney = 0;
        for (int i = 0; i < m_Items.Count; i++) {
            totalPackMoney += (m_Items[i].count * m_Items[i].GetData().GetCurrentPrice());
            foreach (Item_Pack tItemPack in m_Items) {
                m_Items[i].tag_canMul = true;
            }
        }
    }

    //获取仓库总价值
    public long GetPackTotalMoney() {
        return totalPackMoney;
    }

    #region Industry



    /// <summary>
    /// With tag_ignorePay the holding is recorded without charging money. The cost is truncated by
    /// the long cast, so 3 × 10.5 charges 31. A purchase in the Start state also resets that
    /// industry's freeze time.
    /// </summary>
    public void BuyIndustry(int typeNo, long count, double price, IndustryState t_State, bool tag_ignorePay = false) {
        if (!tag_ignorePay) {
            long t_totalMoney = (long)(count * price);
            money -= t_totalMoney;
        }
        m_IndustryBuyData[typeNo].RecoedBuyData(count, price);

        if (t_State == IndustryState.Start) {
            m_IndustryBuyData[typeNo].ResetFreezeTime();
        }

    }

    public void UpdateAllIndustryBuyData() {
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            m_IndustryBuyData[i].UpdateIndustryData();
        }
    }

    //更新所有公司回报
    public void UpdateAllIndustryIncom() {

        long t_income = 0;
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            string t_showMsg = string.Empty;

            t_income = m_IndustryBuyData[i].CalculateIncome();
            money += t_income;

            if (t_income > 0) {
                eachIncomeMoney = t_income;
                string t_msg = m_IndustryBuyData[i].m_Data.name + LanguageController.GetText("tx_code_IndusGetIncome_Tip") + t_income.ToString("N0");
                t_showMsg += t_msg;

                GameHintController._instance.ShowIndustryIncome(t_showMsg, true);
            }
        }


    }

    /// <summary>
    /// Returns false when typeNo is beyond the list. The sealIndustryUpRate bonus applies only when
    /// both extraIncom and tag_canMul are true.
    /// </summary>
    public bool SaleIndustry(int typeNo, long count, double salePrice, bool extraIncom, bool tag_canMul) {
        if (typeNo < m_IndustryBuyData.Count) {
            if (extraIncom && tag_canMul) {
                long t_totalIncome = Convert.ToInt64(count * salePrice * ((100 + sealIndustryUpRate) / 100));
                money += t_totalIncome;
            }
            else {
                long t_totalIncome = Convert.ToInt64(count * salePrice);
                money += t_totalIncome;
            }
            m_IndustryBuyData[typeNo].SaleIndustry(count);
            return true;

        }
        else {
            return false;
        }
    }

    public long GetItemCurrentCount() {
        return item_CurrentCount;
    }

    public long GetIndustryTotalCountByNo(int t_No) {
        return m_IndustryBuyData[t_No].total_Count;
    }
    //公司资产
    public long GetIndustryTotalMoney(int t_No) {
        return m_IndustryBuyData[t_No].total_Money;
    }
    //单价
    public float GetIndustryPerPrice(int t_No) {
        return m_IndustryBuyData[t_No].perPrice;
    }

    public int GetIndustryCurrentFreezeTime(int t_No) {
        return m_IndustryBuyData[t_No].currentFreezeTime;
    }

    public IndustryBuyData GetIndustryBuyData(int t_No) {
        return m_IndustryBuyData[t_No];
    }
    /// <summary>
    /// Credits whatever CloseIndustry returns and passes it back. An out-of-range typeNo returns 0
    /// and changes nothing.
    /// </summary>
    public long IndustryClose(int typeNo) {
        long residual = 0;
        if (typeNo < m_IndustryBuyData.Count) {
            residual = m_IndustryBuyData[typeNo].CloseIndustry();
            money += residual;
            return residual;
        }
        else {
            return 0;
        }
    }
    //更新公司总资产
    public long GetTotalIndustryMoney() {
        UpdateTotalIndustryMoney();

        return totalIndustryMoney;
    }

    public void UpdateTotalIndustryMoney() {
        totalIndustryMoney = 0;
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            totalIndustryMoney += m_IndustryBuyData[i].GetTotalIndustryMoney();
        }
    }

    #endregion

    //判断是否有产业，用于制约声望产生经济收益
    public bool ifHasIndustry(int t_No) {
        int heldCount = 0;
        bool ifCreat = false;
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            if (m_IndustryBuyData[i].total_Count > 0 && t_No != i) {
                heldCount++;
            }
        }
        if (heldCount == GameDataController._instance.allowCreateCompanyCount) {
            ifCreat = true;
        }
        return ifCreat;
    }
    /// <summary>
    /// True as soon as any industry has a positive holding.
    /// </summary>
    public bool ifHasIndustryForAppointment() {
        bool ifHasIndustry = false;
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            if (m_IndustryBuyData[i].total_Count > 0) {
                ifHasIndustry = true;
                break;
            }
        }
        return ifHasIndustry;
    }

    /// <summary>
    /// Applies the price change only to industries the player currently holds.
    /// </summary>
    public void RefreshIndustryVix(float priceVix) {
        for (int i = 0; i < m_IndustryBuyData.Count; i++) {
            if (m_IndustryBuyData[i].total_Count > 0) {
                m_IndustryBuyData[i].m_Data.Refresh_Fvalue(priceVix);
            }
        }
    }

    #region Health
    public int GetHealth() {
        return health;
    }

    /// <summary>
    /// Adds the change, then clamps health to 0..100.
    /// </summary>
    public void ChangeHealth(int t_health) {
        health += t_health;
        if (health > 100) {
            health = 100;
        }
        if (health < 0) {
            health = 0;
        }
    }
    #endregion

    #region Reputation

    public int GetReputation() {
        return reputation;
    }

    /// <summary>
    /// Adds the change, then clamps reputation to -9999..9999.
    /// </summary>
    public void ChangeReputation(int t_reputation) {
        reputation += t_reputation;
        if (reputation > 9999) {
            reputation = 9999;
        }
        else if (reputation < -9999) {
            reputation = -9999;
        }

    }

    public void ResetReputation() {
        reputation = 0;
    }

    //更新玩家生病冷却时间
    public void UpdateillTime() {

        if (GameDataController.isill) {
            --currentillTime;
            if (currentillTime <= 0) {
                GameDataController.isill = false;
                currentillTime = -1;
                imgHealthIcon.sprite = sprHealth_High;
                health = 100;
                objIllState.SetActive(false);
                objHealthState.SetActive(true);
            }

            // The hint receives the remaining time after the decrement, so it gets 0 on the
            // recovery step.
            GameHintController._instance.ShowIllTimeEvent(currentillTime);

        }
        else {
            // Icon thresholds: 80 and above is high, 40 to 79 is middle and 1 to 39 is low.
            if (health >= 80) {
                imgHealthIcon.sprite = sprHealth_High;
            }
            else if (health >= 40) {
                imgHealthIcon.sprite = sprHealth_Middle;
            }
            else if (health >= 1) {
                imgHealthIcon.sprite = sprHealth_Low;
            }
            else if (health <= 0) {
                //检测回魂丹
                if (tag_resurgence) {
                    if (CheckResurgence()) {
                        //回魂丹
                        string showStr = string.Format(LanguageController.GetText("tx_code_isIllTip"), illFreezeTime);
                        GameHintController._instance.ShowOtherInformEventHint(showStr, false, true, false, HintType_Other.Common);
                        GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
                        ChangeHealth(100);
                        UpdateHealthIcon();
                    }
                    else {
                        currentillTime = illFreezeTime;
                        if (!GameDataController.isill) {
                            objIllState.SetActive(true);
                            objHealthState.SetActive(false);
                            GameHintController._instance.ShowIsill(currentillTime);
                            GameProcessData.Instance.goToHospitalTimes += 1;
                            ap_NurseSister.CheckAppearCondition();
                            AchievementController.Instance.GotoHospital();
                        }

                        GameDataController.isill = true;
                    }
                }
                else {
                    currentillTime = illFreezeTime;

                    if (!GameDataController.isill) {
                        objIllState.SetActive(true);
                        objHealthState.SetActive(false);
                        GameHintController._instance.ShowIsill(currentillTime);
                        GameProcessData.Instance.goToHospitalTimes += 1;
                        ap_NurseSister.CheckAppearCondition();
                        AchievementController.Instance.GotoHospital();
                    }

                    GameDataController.isill = true;
                }

            }

            // A player who just fell ill at zero health skips the random hospital roll.
            if (GameDataController.isill) {
                return;
            }

            JudgeInHospitalByRate();
        }
    }

    /// <summary>
    /// Does nothing while ill. At zero health it switches to the ill panel but does not set isill
    /// itself.
    /// </summary>
    public void UpdateHealthIcon() {
        //检查是否住院                
        if (GameDataController.isill) {
            return;
        }
        if (health >= 80) {
            imgHealthIcon.sprite = sprHealth_High;
        }
        else if (health >= 40) {
            imgHealthIcon.sprite = sprHealth_Middle;
        }
        else if (health >= 1) {
            imgHealthIcon.sprite = sprHealth_Low;
        }
        else if (health <= 0) {
            objIllState.SetActive(true);
            objHealthState.SetActive(false);
        }
    }

    /// <summary>
    /// Scans the table from its last entry and uses the first entry whose hp is at or below health.
    /// With thresholds 0, 40 and 80 and health 55, the entry for 40 is used. It rolls once against
    /// that entry's rate and then stops, whether or not illness occurs. If health is below every
    /// threshold, no roll happens.
    /// </summary>
    private void JudgeInHospitalByRate() {
        //检查是否住院                

        //step 1.  读取概率表
        for (int i = GameDataController.InHospitalRate_Datas.Count - 1; i >= 0; i--) {
            //step 2.  检查是否有等于或小于当前和
            if (GetHealth() >= GameDataController.InHospitalRate_Datas[i].hp) {
                //step 3.  比较对应的概率出现的概率
                int t_Rate = UnityEngine.Random.Range(0, 100);
                if (t_Rate < GameDataController.InHospitalRate_Datas[i].rate) {
                    if (tag_resurgence) {
                        if (CheckResurgence()) {
                            //回魂丹
                            string showStr = string.Format(LanguageController.GetText("tx_code_isIllTip"), illFreezeTime);
                            GameHintController._instance.ShowOtherInformEventHint(showStr, false, true, false, HintType_Other.Common);
                            GameHintController._instance.ShowOtherInformEventHint(string.Empty, true, true, false, HintType_Other.TreasureSkill);
                            ChangeHealth(100);
                            UpdateHealthIcon();
                        }
                        else {
                            GetIll();
                        }
                    }
                    else {
                        GetIll();
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Returns true with a chance in percent equal to heirloom_goodLuckResurgence.
    /// </summary>
    private bool CheckResurgence() {
        bool blResurgence = false;
        float t_rate = UnityEngine.Random.Range(0, 100f);
        if (t_rate < GameDataController._instance.heirloom_goodLuckResurgence) {
            return true;
        }
        return blResurgence;
    }

    /// <summary>
    /// Resets the counter each time, but the panel swap, hint, hospital count, nurse check and
    /// achievement run only when the player was not already ill.
    /// </summary>
    private void GetIll() {
        currentillTime = illFreezeTime;

        if (!GameDataController.isill) {
            objIllState.SetActive(true);
            objHealthState.SetActive(false);
            GameHintController._instance.ShowIsill(currentillTime);
            GameProcessData.Instance.goToHospitalTimes += 1;
            ap_NurseSister.CheckAppearCondition();
            AchievementController.Instance.GotoHospital();
        }

        GameDataController.isill = true;
    }

    //显示闲置图标
    public void ShowIdleAboutIcon() {
        //检查是否住院                
        if (GameDataController.isill) {
            return;
        }
        UpdateHealthIcon();
        if (tag_idleAbout) {
            imgHealthIcon.sprite = sprHealth_IdleAbout;
        }
    }
    //更新上年总资产
    public void UpdateLastTotalMoney() {
        lastTotalMoney = GetTotalMoney();
    }
    //更新本年总资产
    public void UpdateCurrentTotalMoney() {
        currentTotalMoney = GetTotalMoney();

        if (GameDataController.isill) {
            return;
        }

        if (currentTotalMoney < ill_Money) {
            return;
        }

        float t_rate = (float)currentTotalMoney / (float)lastTotalMoney;

        if (t_rate > ill_Height) {
            int t_P = UnityEngine.Random.Range(0, 100);
            if (t_P < ill_P) {
                // Health is lowered directly here rather than through ChangeHealth.
                health -= ill_decHealth;
                GameHintController._instance.ShowHealthEvent(1, health);
                // Losing health while partnered with ID 2006 sets the skill flag.
                if (GameDataController._instance.m_Player.fere != null && GameDataController._instance.m_Player.fere.ID == 2006) {
                    tag_actArtisticYoungPeopleSkill = true;
                }
            }
        }
        if (t_rate < ill_low) {
            int t_P = UnityEngine.Random.Range(0, 100);
            if (t_P < ill_P) {
                health -= ill_decHealth;
                GameHintController._instance.ShowHealthEvent(2, health);
                if (GameDataController._instance.m_Player.fere != null && GameDataController._instance.m_Player.fere.ID == 2006) {
                    tag_actArtisticYoungPeopleSkill = true;
                }
            }
        }
    }

    public Identity GetIdentity() {
        return m_Identity;
    }

    #endregion

    #region Year
    public void AddMaxYear(int year_count) {
        year_Max += year_count;

    }
    #endregion

    #region Time
    /// <summary>
    /// Pays the cost and restores full health and the high icon. It does not touch the illness
    /// counter or GameDataController.isill.
    /// </summary>
    public void Hospital(long costMoney) {
        imgHealthIcon.sprite = sprHealth_High;
        money -= costMoney;
        health = 100;
    }
    #endregion

    //生成人生记录

    public void addPlayerRecord(string t_Record) {
        m_RecordList.Add(t_Record);
    }

    /// <summary>
    /// Returns the live list, so callers see later additions.
    /// </summary>
    public List<string> GetPlayerRecord() {
        return m_RecordList;
    }

    /// <summary>
    /// Each threshold adds its record once per run, and one call can add several. A jump to
    /// 1,500,000,000 adds the top-3 record, then the 1,000,000, 10,000,000 and 100,000,000 records
    /// in that order. A test such as result / 1000000 &gt; 0 means result is at least 1,000,000.
    /// </summary>
    public void RecordByTotalMoney() {
        long result = GetTotalMoney();
        //刷新历史最高记录值
        if (result > totalMoneyMax) {
            totalMoneyMax = result;
        }

        string record = string.Empty;
        if (result >= 10000000000 && !isTop_1) {
            record = GameDataController.year + LanguageController.GetText("tx_code_arriveTop1Record");
            addPlayerRecord(record);
            isTop_1 = true;
        }
        if (result >= 5000000000 && !isTop_2) {
            record = GameDataController.year + LanguageController.GetText("tx_code_arriveTop2Record");
            addPlayerRecord(record);
            isTop_2 = true;
        }
        if (result >= 1000000000 && !isTop_3) {
            record = GameDataController.year + LanguageController.GetText("tx_code_arriveTop3Record");
            addPlayerRecord(record);
            isTop_3 = true;
        }

        if (result / 1000000 > 0 && !isMillionaire) {

            record = GameDataController.year + LanguageController.GetText("tx_code_arriveBRecord");
            addPlayerRecord(record);

            isMillionaire = true;
        }

        if (result / 10000000 > 0 && !isMultimillionaire) {

            record = GameDataController.year + LanguageController.GetText("tx_code_arriveTRecord");
            addPlayerRecord(record);

            isMultimillionaire = true;
        }

        if (result / 100000000 > 0 && !isBillionaire) {
            record = GameDataController.year + LanguageController.GetText("tx_code_arriveERecord");
            addPlayerRecord(record);

            isBillionaire = true;
        }
    }

    /// <summary>
    /// Only the first company opened in a run is recorded.
    /// </summary>
    public void RecordOpenCompany(string companyName) {
        if (!isCreateCompany) {
            string record = string.Format(LanguageController.GetText("tx_code_createIndustryRecord"), GameDataController.year, companyName);
            isCreateCompany = true;
            addPlayerRecord(record);
        }

    }

    /// <summary>
    /// Only the first company closed in a run is recorded.
    /// </summary>
    public void RecordCloseCompany(string companyName) {
        if (!isCloseCompany) {
            string record = string.Format(LanguageController.GetText("tx_code_closeIndustryRecord"), GameDataController.year, companyName);
            isCloseCompany = true;
            addPlayerRecord(record);
        }

    }

    public long GetTotalMoneyMax() {
        return totalMoneyMax;
    }

    public int GetCurrentillTime() {
        return currentillTime;
    }

    /// <summary>
    /// The pack part comes from the cached totalPackMoney, so it is only as current as the last
    /// UpdatePackTotalMoney call.
    /// </summary>
    public long GetTotalMoney() {
        return money + GetTotalIndustryMoney() + GetPackTotalMoney() + knapsackController.GetKnapsackValues() + BBC_Controller.GetTotalMoney();
    }

    /// <summary>
    /// initMoney recovers the baseline stored by CalculateIndentity or SetYearCount. In year 20 a
    /// baseline above 200000 clears blShow. Otherwise a gap of 10 or more between the baseline and
    /// the current total clears blShow and turns imgCheat red. The check passes only if
    /// SetYearCount runs after every change to total money, and since blShow stays false it fires
    /// at most once per session.
    /// </summary>
    public void CheckCheat() {
        long jisuanMoney = yearCount + 123 - GetTotalMoney();
        long initMoney = yearCount + 123;
        if (GameDataController.year == 20 && initMoney > 200000) {
            blShow = false;
            Debug.Log("作弊");
        }
        if (Mathf.Abs(jisuanMoney) >= 10 && blShow) {
            blShow = false;
            Debug.Log("作弊");
            imgCheat.color = Color.red;
        }


    }

    /// <summary>
    /// Scans the table from its last entry for the first tier whose reputation is at or below the
    /// player's. It rolls once against that tier's rate plus reputationTriggerRate, which
    /// Convert.ToInt32 rounds to the nearest integer, and returns after that first matching tier.
    /// </summary>
    public void TriggerReputationEvent() {
        for (int i = GameDataController.ReputationEvent_TriggerRate_Datas.Count - 1; i >= 0; i--) {
            if (GetReputation() >= GameDataController.ReputationEvent_TriggerRate_Datas[i].reputation) {
                int t_rate = UnityEngine.Random.Range(0, 100);
                int triggerRate = GameDataController.ReputationEvent_TriggerRate_Datas[i].rate + Convert.ToInt32(reputationTriggerRate);
                if (t_rate < triggerRate) {
                    ExecuteReputationEvent();
                }

                return;
            }
        }
    }

    /// <summary>
    /// Pays out only for positive reputation, using the last entry whose threshold is at or below
    /// it. The loop stops before index 0, so the first entry is never used. An entry with money 0
    /// ends the call without a hint.
    /// </summary>
    private void ExecuteReputationEvent() {
        if (GetReputation() > 0) {
            for (int i = GameDataController.ReputationEvent_Datas.Count - 1; i > 0; i--) {
                if (GetReputation() >= GameDataController.ReputationEvent_Datas[i].reputation) {
                    if (GameDataController.ReputationEvent_Datas[i].money == 0) {
                        return;
                    }
                    money += GameDataController.ReputationEvent_Datas[i].money;
                    // Turns literal backslash-n sequences into line breaks and full-width commas
                    // into ASCII commas before showing the words.
                    GameHintController._instance.ShowReputarionEventHint(GameDataController.ReputationEvent_Datas[i].words.Replace("\\n", "\n").Replace('，', ','), true);
                    return;
                }
            }
        }
        else if (GetReputation() == 0) {
            return;
        }
        else {
            return;
        }

    }

    public void ClearListItemName() {
        listItemName.Clear();
    }

    /// <summary>
    /// Holding any industry adds the configured reputation. It also costs 1 health unless the
    /// player is ill.
    /// </summary>
    public void IncreseReputationForHavingIndustry() {
        if (ifHasIndustryForAppointment()) {
            ChangeReputation(GameDataController._instance.hasIndustryAddReputation);
            if (!GameDataController.isill) {
                ChangeHealth(-1);
            }
        }
    }

    public void TestSetReputation() {
        reputation = 150;
    }

    /// <summary>
    /// Resets the CheckCheat baseline to the current total money.
    /// </summary>
    public void SetYearCount(){
        yearCount = GetTotalMoney()-123;
    }

}


/// <summary>
/// Lazy singleton with a private constructor. All saves go through SaveUserData under the key
/// "LocalSelfData".
/// </summary>
public class PlayerPrfsTools {
    private PlayerPrfsTools() { }

    private static PlayerPrfsTools instance;

    public static PlayerPrfsTools Instance {
        get {
            if (instance == null) {
                instance = new PlayerPrfsTools();
            }
            return instance;
        }
    }
    /// <summary>
    /// Shared copy of the save data, read by Player and replaced by GetUserData and SaveUserData.
    /// </summary>
    public static LocalSelfJsonData PlayData = new LocalSelfJsonData();


    //使用泛型对string类型数据存储数据结构
    public T PlayerPrfsStringToObject<T>(string str) {
        string t_Value = PlayerPrefs.GetString(str);
        return JsonUtility.FromJson<T>(t_Value);
    }
    //使用泛型对数据结构存储转为string类型
    public void ObjectToPlayerPrfsString<T>(string strTarget, T content) {

        string t_Value = JsonUtility.ToJson(content);
        PlayerPrefs.SetString(strTarget, t_Value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// With no argument it writes into PlayData. It wraps the current heirloom state in a
    /// TreasureList and saves the whole record.
    /// </summary>
    public void WriteHeirloomTreasureData(LocalSelfJsonData ls = null) {
        if (ls == null) {
            ls = PlayData;
        }

        TreasureList treasureList = new TreasureList();
        treasureList.listTreasureState = GameDataController.m_curHeirloomTreasureData;
        ls.heirloomState = treasureList;
        SaveUserData(ls);
    }

    /// <summary>
    /// Same pattern as WriteHeirloomTreasureData for the on-hook checkpoint list.
    /// </summary>
    public void WriteOnHookCheckPointData(LocalSelfJsonData ls = null) {

        if (ls == null) {
            ls = PlayData;
        }

        OnHookState onHookState = new OnHookState();
        onHookState.listCheckPoints = GameDataController.listOnHookCheckPointSaveData;
        ls.m_OnHookState = onHookState;
        SaveUserData(ls);
    }

    //此方法用于读取存档最高记录数据
    public void GetUserData() {
        string t_Value = PlayerPrefs.GetString("LocalSelfData");
        try {
            PlayData = JsonUtility.FromJson<LocalSelfJsonData>(t_Value);
        }
        catch (Exception e) {
            Debug.Log(e);
        }
    }
    //此方法用于存储存档记录数据
    public void SaveUserData(LocalSelfJsonData t_PlayData) {

        PlayData = t_PlayData;

        string t_Value = JsonUtility.ToJson(PlayData);
        PlayerPrefs.SetString("LocalSelfData", t_Value);
        PlayerPrefs.Save();
    }
}
