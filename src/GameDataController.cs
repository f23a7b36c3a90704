using UnityEngine;
using System.Collections.Generic;
using System;
using Umeng;
using UnityEngine.UI;

[Serializable]
public class GameDataController : MonoBehaviour 
{
    #region 参数
    public bool tag_TestIOS;
    [Header("各个系统的控制器或公用脚本")]
    public Player m_Player;
    public ScienceTreeController m_ScienceTreeController;
    public HeirloomCtrl m_HeirloomCtrl;
    public UIController m_UIController;
    public AppointmentController m_AppointmentController;
    public GameStrartController m_GameStrartController;
    public StoreCtrl m_StoreCtrl;
    public Pay m_Pay;
    public IconGatherController m_IconGatherController;
    public MainHintController m_MainHintController;
    public QualifyingController m_QualifyingController;
    public GameOverUIController m_GameOverUIController;
    public BBC_FTradeController m_BBC_FTradeController;
    public PaymentController m_PaymentController;
    public OnHookController m_OnHookController;
    [HideInInspector]
    public bool tag_delayRetired;
    public OnHookHint m_OnHookHint;
    public AchievementShow m_AchievementShow;

    public IndustryController m_IndustryController;
    public ADManager m_ADManager;
    [HideInInspector]
    public bool tag_movieAD = false;
    [HideInInspector]
    public bool tag_getPackRoomAD = false;
    [HideInInspector]
    public bool tag_ScienceTreeAD = false;
    [HideInInspector]
    public bool tag_DoubelSciencePointAD = false;
    [HideInInspector]
    public bool tag_DoubelSciencePointAD_Qualifying = false;
    [HideInInspector]
    public bool tag_DoubleOfflineIncome = false;
    [HideInInspector]
    public bool tag_OnHookMulTime = false;
    [HideInInspector]
    public bool tag_OnHookKeepLv = false;
    [HideInInspector]
    public bool tag_OnHookTargetTimeIncome = false;
    [HideInInspector]
    public bool tag_OnHookTargetTimeIncomeSpeedUp = false;

    public BBC_FilmingController m_BBC_FilmingController;
    public BBC_CoalMineController m_BBC_CoalMineController;

    public Payment_Recreation_Gambling m_Payment_Recreation_Gambling;

    public BuyController m_BuyController;

    public BBC_BallTeamController m_BBC_BallTeamController;
    public ChallengeController m_ChallengeController;
	public static GameDataController _instance;

    [HideInInspector]
    public float nullFereOriginalWeight;
    [HideInInspector]
    public float nullFereWeight;

    public static List<ItemData> itemDatas = new List<ItemData>();

    public static Dictionary<int, ItemData> itemMidDatas = new Dictionary<int, ItemData>();
    public static Dictionary<int, ItemData> itemSelectDatas = new Dictionary<int, ItemData>();

    public List<ItemData> currentItems = new List<ItemData>();

    public static List<IndustryData> IndustryDatas = new List<IndustryData>();

    [HideInInspector]
    public int goodsCount;

    [Header("对手增加额外莽撞值的临界值")]
    public long AddExRushValueStandard = 100000000;

    [Header("卖出当局未选择商品时的商品单价")]
    public long notChooseGoodPrice = 2300;
    [HideInInspector]
    public long gamblingN = 0;
    [HideInInspector]
    public float gamblingP = 0;
    [HideInInspector]
    public float gamblingRate = 0;
    [HideInInspector]
    public double gamblingWinP = 0;
    [HideInInspector]
    public long appointN = 0;
    [HideInInspector]
    public float appointP = 0;

    [HideInInspector]
    public long rewardForWatchMovie;
    [HideInInspector]
    public int sealShopItemAddReputation;
    [HideInInspector]
    public int hasIndustryAddReputation;
    [HideInInspector]
    public long scienceTreeReputation;
    [HideInInspector]
    public int classmatesReunionReward;
    [HideInInspector]
    public float classmatesParamForTotalMoney_A;
    [HideInInspector]
    public float classmatesParamForTotalMoney_B;
    [HideInInspector]
    public float classmatesParamForTotalMoney_C;
    [HideInInspector]
    public float classmatesParamForTotalMoney_D;
    [HideInInspector]
    public float classmatesParamForTotalMoney_E;
    [HideInInspector]
    public float classmatesParamForReputation_A;
    [HideInInspector]
    public float classmatesParamForReputation_B;
    [HideInInspector]
    public float classmatesParamForReputation_C;
    [HideInInspector]
    public float classmatesParamForReputation_D;
    [HideInInspector]
    public float classmatesParamForReputation_E;
    [HideInInspector]
    public float classmatesParamForHealth_A;
    [HideInInspector]
    public float classmatesParamForHealth_B;
    [HideInInspector]
    public float classmatesParamForHealth_C;
    [HideInInspector]
    public float classmatesParamForHealth_D;
    [HideInInspector]
    public float classmatesParamForHealth_E;

    [HideInInspector]
    public int heirloom_rollCopper;
    [HideInInspector]
    public int heirloom_rollSilver;
    [HideInInspector]
    public int heirloom_rollGold;
    [HideInInspector]
    public float heirloom_treasureTimeRate;
    [HideInInspector]
    public float heirloom_goodLuckResurgence;
    [HideInInspector]
    public long FTradeCompetitionCoefficient;
    [HideInInspector]
    public float heirloom_treasureIdleAboutRate;
    [HideInInspector]
    public float heirloom_treasureRagingStormRate;
    [HideInInspector]
    public int allowCreateCompanyCount = 1;
    [HideInInspector]
    public int allowCreateBallTeamCount = 1;
    public static Dictionary<int, object> Base_Datas = new Dictionary<int, object>();

    #region Appointment
    public static List<Appointment_Person> Appointment_RollPersons_Datas = new List<Appointment_Person>();
    public static List<Appointment_Person> Appointment_FactRollPersons_Datas = new List<Appointment_Person>();
    public static List<Appointment_Person> Appointment_FamilyInfluencePersons_Datas = new List<Appointment_Person>();
    public static List<Appointment_Person> Appointment_OnHookPersons_Datas = new List<Appointment_Person>();
    #endregion

    #region Payment_Recreation
    /// <summary>
    /// 玩乐性支出
    /// </summary>
    public static List<Payment_Recreation_Data> Payment_Recreation_Datas = new List<Payment_Recreation_Data>();
    #endregion
    #region Payment_Car
    /// <summary>
    /// 买座驾性支出
    /// </summary>
    public static List<Payment_Car_Data> Payment_Car_Datas = new List<Payment_Car_Data>();
    #endregion
    #region Payment_DwellingHouse
    /// <summary>
    /// 买房性支出
    /// </summary>
    public static List<Payment_DwellingHouse_Data> Payment_DwellingHouse_Datas = new List<Payment_DwellingHouse_Data>();
    #endregion
    #region Payment_Donation
    /// <summary>
    /// 捐赠性支出
    /// </summary>
    public static List<Payment_Donation_Data> Payment_Donation_Datas = new List<Payment_Donation_Data>();
    #endregion

    #region ScienceTree

    public static List<Research_Data> ResearchData_List = new List<Research_Data>();
    #endregion
    public static Dictionary<int, Appointment_Person> Appointment_Persons_Datas = new Dictionary<int, Appointment_Person>();
    #region Achievement
    public static Dictionary<int, Achievement_Item> Achievement_Item_Datas = new Dictionary<int, Achievement_Item>();
    public static Dictionary<int, Achievement_Item> Achievement_Item_Td_Datas = new Dictionary<int, Achievement_Item>();
    #endregion
    #region InHospital
    public static List<InHospitalRate> InHospitalRate_Datas = new List<InHospitalRate>();
    #endregion
    #region ReputationEvent
    public static List<TriggerReputationEventRate> ReputationEvent_TriggerRate_Datas = new List<TriggerReputationEventRate>();
    public static List<ReputationEvent> ReputationEvent_Datas = new List<ReputationEvent>();
    #endregion
    #region Challenge
    public static List<ChallengeItem> Challenge_Item_Datas = new List<ChallengeItem>();
    #endregion
    #region Remark
    public static List<long> Remark_TotalMoney_Datas = new List<long>();
    public static List<int> Remark_Health_Datas = new List<int>();
    public static List<int> Remark_Reputation_Datas = new List<int>();
    public static Dictionary<string,string> Remark_Content_Datas = new Dictionary<string, string>();
    #endregion
    #region DailyEvent
    public static List<DailyEvent_TriggerRate> DailyEvent_Reputation_TriggerRate_Datas = new List<DailyEvent_TriggerRate>();
    public static List<DailyEvent_Item> DailyEvent_Reputation_Content_Datas = new List<DailyEvent_Item>();
    #endregion
    #region ScienceTree
    public static List<ScienceTreeSonData> ScienceTree_Datas = new List<ScienceTreeSonData>();
    #endregion
    #region HeirloomTreasure
    public static Dictionary<int, HeirloomTreasureData> m_HeirloomTreasureData = new Dictionary<int, HeirloomTreasureData>();
    public static List<HeirloomTreasureData> m_curHeirloomTreasureData = new List<HeirloomTreasureData>();
    public static List<HeirloomStrengthenCostData> m_HeirloomStrengthenCostData = new List<HeirloomStrengthenCostData>();
    public static List<HeirloomPropertyData> m_HeirloomPropertyData = new List<HeirloomPropertyData>();
    public static Dictionary<HeirloomPropertyType, string> dicHeirloomPropertyPrefixAndsuffix = new Dictionary<HeirloomPropertyType, string>();
    public static List<HeirloomIdleAboutItemWeightData> listHeirloomIdleAboutData_car = new List<HeirloomIdleAboutItemWeightData>();
    public static List<HeirloomIdleAboutItemWeightData> listHeirloomIdleAboutData_house = new List<HeirloomIdleAboutItemWeightData>();
    public static Dictionary<int, HeirloomIdleAboutItemWeightData> dicHeirloomIdleAboutData_company = new Dictionary<int, HeirloomIdleAboutItemWeightData>();
    #endregion
    public static List<ScienceTreeSonData> ScienceTree_DeleteLeaves_Datas = new List<ScienceTreeSonData>();
    public static List<FamilyInfluenceItem> FamilyInfluence_DeleteLeaves_Datas = new List<FamilyInfluenceItem>();
    public static List<ScienceTreePoint> ScienceTree_Point_Datas = new List<ScienceTreePoint>();

    #region ClassmatesReunion
    public static List<ClassmatesReunionTypeData> ClassmatesReunion_TypeRate_Data = new List<ClassmatesReunionTypeData>();
    public static Dictionary<int, string> ClassmatesReunion_Car_Datas = new Dictionary<int, string>();
    public static Dictionary<int, List<int>> ClassmatesReunion_CarRanking_Datas = new Dictionary<int, List<int>>();
    public static Dictionary<int, string> ClassmatesReunion_DwellingHouse_Datas = new Dictionary<int, string>();
    public static Dictionary<int, List<int>> ClassmatesReunion_HouseRanking_Datas = new Dictionary<int, List<int>>();
    #endregion

    #region 方便测试用
    public static List<string> SensitiveWords_Data = new List<string>();
    public static int year = 20;
    public static List<FamilyInfluenceItem> FamilyInfluenceItem_Data = new List<FamilyInfluenceItem>();
    public static Dictionary<int, CharacterData> Character_Datas = new Dictionary<int, CharacterData>();
    #region 随机名字
    public static List<string> SchoolPlaceName_Data = new List<string>();
    public static List<string> KindergartenName_Data = new List<string>();
    public static List<string> PrimarySchoolName_Data = new List<string>();
    public static List<string> JuniorSchoolName_Data = new List<string>();
    public static List<string> HighSchoolName_Data = new List<string>();
    public static List<string> CompanyPlaceName_Data = new List<string>();
    public static List<string> CompanyMidName_Data = new List<string>();
    public static List<CompanyNameData> CompanyIndustryName_Data = new List<CompanyNameData>();
    public static List<string> CompanySortName_Data = new List<string>();
    public static List<SchoolData> DomesticUniversity_Data = new List<SchoolData>();
    public static List<SchoolData> ForeignUniversity_Data = new List<SchoolData>();
    #endregion

    #region GrowUp
    public static List<GrowUpData> GrowUp_Data = new List<GrowUpData>();
    #endregion

    #region Job
    public static List<JobData> Job_Data = new List<JobData>();
    public static JobChoose workAndCompanyChoose = new JobChoose();
    public static List<string> ChildName_Data = new List<string>();
    #endregion

    #region 公司状态
    public static Dictionary<CompanyState, CompanyStateData> CompanyState_Data = new Dictionary<CompanyState, CompanyStateData>();
    #endregion
    #endregion

    #region
    public static bool tag_MenuTopLoadFinished = false;
    public static bool tag_MenuFormerTopLoadFinished = false;
    public static bool tag_GameTopLoadFinished = false;
    #endregion

    public static bool tag_shared = false;
    public static bool isGameStart = false;
    public static bool tag_LocalSelfDataInit = false;
    public static bool tag_outside = false;
    public static float time_outside = 0f;
    public static float time_outsideLowest = 40f;
    public static bool tag_onMain = false;
    public static bool tag_enterGame = false;
    public static bool tag_hasAnounce = false;

    #region Store

    public static List<StoreGoodsDiamondData> StoreGoodsDiamond_Data = new List<StoreGoodsDiamondData>();
    public static List<StoreGoodsTalentData> StoreGoodsTalent_Data = new List<StoreGoodsTalentData>();

    #endregion

    #region 球队

    public static List<BallTeamData> Ball_Team_Data = new List<BallTeamData>();
    public static BallTeamConfigData m_BallTeamConfigData = new BallTeamConfigData();

    #endregion

    #region Coalmine

    public static List<CoalMineData> m_CoalMineData_list = new List<CoalMineData>();
    public static List<CoalMine_Event> m_CoalMine_Event_list = new List<CoalMine_Event>();
    public static CoalMineConfigData m_CoalMineConfigData = new CoalMineConfigData();

    #endregion

    #region filming
    public static Dictionary<int, ActorData> m_actorsData = new Dictionary<int, ActorData>();
    public static Dictionary<int, DirectorData> m_directorsData = new Dictionary<int, DirectorData>();
    public static FilmingConfigData m_filmingConfigData = new FilmingConfigData();

    public static Dictionary<FilmingType, List<string>> m_FilmTypeToName = new Dictionary<FilmingType, List<string>>();
    public static Dictionary<int, InvestData> m_InvestDataDic = new Dictionary<int, InvestData>();
    public static Dictionary<int, LuckNumData> m_LuckyNumDataDic = new Dictionary<int, LuckNumData>();
    public static Dictionary<float, float> m_FilmRatingDic = new Dictionary<float, float>();


    #endregion
    public static bool ifNeedShowAD = false;
    public static bool isill = false;
    #region 背景名
    public static List<string> QualifyingProvinceName_Data = new List<string>();
    public static List<string> QualifyingPersonFirstName_Data = new List<string>();
    public static List<string> QualifyingPersonLastName_Data = new List<string>();
    #endregion

    #region 天梯

    public static List<QualifyingSmallLevel> listSmallLevel = new List<QualifyingSmallLevel>();
    public static Dictionary<int, QualifyingSmallLevel> dicSmallLevel = new Dictionary<int, QualifyingSmallLevel>();
    public static Dictionary<Qualifying_BigLevel, QualifyingBigLevel> dicQualifyingBigLevel = new Dictionary<Qualifying_BigLevel, QualifyingBigLevel>();
    public static Dictionary<int, QualifyingRankingData> dicQualifyingRankingData = new Dictionary<int, QualifyingRankingData>();
    public static Dictionary<int, QualifyingRivalIncomeRate> dicQualifyingRivalIncomeRateData = new Dictionary<int, QualifyingRivalIncomeRate>();
    public static Dictionary<int, QualifyingRivalCharacter> dicRivalCharacter = new Dictionary<int, QualifyingRivalCharacter>();
    public static Dictionary<int, QualifyingRewardData> dicQualifyingRewardData = new Dictionary<int, QualifyingRewardData>();
    #endregion

    #region 商业帝国
    public static Dictionary<AreaType, BBC_FTradeAreaData> BBC_FTradeAreaData_data = new Dictionary<AreaType, BBC_FTradeAreaData>();
    public static List<BBC_FTradeAssetStreamData> BBC_FTradeAssetStreamData_data = new List<BBC_FTradeAssetStreamData>();
    public static List<BBC_FTradeMarketShareChangeRemark> BBC_FTradeRemarkData_data = new List<BBC_FTradeMarketShareChangeRemark>();
    #endregion

    #region 挂机

    public static Dictionary<int, OnHookItemOriData> dicOnHookItemData = new Dictionary<int, OnHookItemOriData>();
    public static List<OnHookItemLvData> listOnHookItemLvData = new List<OnHookItemLvData>();
    public static Dictionary<OnHookCheckPoint_Type, OnHookCheckPointOriData> dicOnHookCheckPointData = new Dictionary<OnHookCheckPoint_Type, OnHookCheckPointOriData>();
    public static Dictionary<OnHookCheckPoint_Type, OnHookCheckPoint> dicOnHookCheckPoints = new Dictionary<OnHookCheckPoint_Type, OnHookCheckPoint>();
    public static List<OnHookCheckPoint> listOnHookCheckPoints = new List<OnHookCheckPoint>();
    public static Dictionary<OnHookCheckPoint_Type, OnHookCheckPointSaveData> dicOnHookCheckPointSaveData = new Dictionary<OnHookCheckPoint_Type, OnHookCheckPointSaveData>();
    public static List<OnHookCheckPointSaveData> listOnHookCheckPointSaveData = new List<OnHookCheckPointSaveData>();
    public static Dictionary<int, OnHookItemSaveData> dicOnHookItemSaveData = new Dictionary<int, OnHookItemSaveData>();
    public static List<OnHookItemSaveData> listOnHookItemSaveData = new List<OnHookItemSaveData>();
    public static float onHookOfflineMaxHours = 24;
    public static float onHookMulTimeMaxHours = 8;
    public static Dictionary<int, OnHookMultiple> dicOnHookMultipleForQualifying = new Dictionary<int, OnHookMultiple>();
    public static List<OnHookMultiple> listOnHookMultipleForAchievement = new List<OnHookMultiple>();

    #endregion

    public static int movieTime = 5;
    public static int getPackRoomTime = 3;


    public static PlatForm platform = PlatForm.None;

    public static string scienceTreeVersion = "V2.3.0";
    public static bool allowGoodsSealByHalfPrice = true;
    public static int familyLevel = 0;
    #endregion

    void Awake()
    {
		_instance = this;
#if UNITY_ANDROID
        platform = PlatForm.Android;
#elif UNITY_IOS
        platform = PlatForm.iOS;
#elif UNITY_STANDALONE_WIN
        platform = PlatForm.D_Windows;
#endif
    }

    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "taptap");
        Umeng.Analytics.SetLogEnabled(Debug.isDebugBuild);

        Tracking.Instance.init("YOUR_TRACKING_APP_KEY", "taptap");
    }

    #region 后台
    void  OnApplicationPause(bool pauseStatus)
    {
    }

    [HideInInspector]
    public bool tag_sellNotChooseGoods = true;
    [HideInInspector]
    public int yearNum = 0;
    #endregion

    #region init code
    public void init()
    {
        year = 20;
        yearNum = 0;
        isGameStart = false;
        ifNeedShowAD = false;
        isill = false;
        for (int i = 0; i < IndustryDatas.Count; i++)
        {
            IndustryDatas[i].Init();
        }
    }
    #endregion

    #region 获取当前物品列表
    public void GetCurrentItems()
    {
        currentItems.Clear();
        int isFirstRecord = PlayerPrefs.GetInt("IsFirst_Record", 0);
        if (isFirstRecord == 0)
        {
            if (yearNum == 0)
            {
                currentItems.Add(itemMidDatas[1002]);
            }
            else
            {
                currentItems.Add(itemMidDatas[1002]);
                foreach (var data in itemMidDatas)
                {
                    if (data.Key != 1002 && data.Key != 1001)
                    {
                        currentItems.Add(data.Value);
                    }
                }

                while (currentItems.Count > 5)
                {
                    int index = UnityEngine.Random.Range(1, currentItems.Count);
                    if (currentItems[index].ID == 1005)
                    {
                        currentItems.RemoveAt(index + 1 < currentItems.Count ? index + 1 : index - 1);
                    }
                    else
                    {
                        currentItems.RemoveAt(index);
                    }
                }

            }
            yearNum++;
        }
        else
        {
            foreach (var data in itemMidDatas)
            {
                currentItems.Add(data.Value);
            }

            while (currentItems.Count > 5)
            {
                int index = UnityEngine.Random.Range(0, currentItems.Count);
                currentItems.RemoveAt(index);
            }
        }

    }
    #endregion

    #region 更新物品列表
    public void UpdateItemMidDatas()
    {
        itemMidDatas.Clear();
        foreach (var data in itemDatas)
        {
            if (data.tag_sell && data.tag_unlock)
            {
                itemMidDatas.Add(data.ID, data);
            }
        }
    }
    #endregion

    #region 游戏结束
    public void GameOver()
    {
        isGameStart = false;
    }
    #endregion

    #region basedata
    public void InitBaseData()
    {
        try
        {
            gamblingN = Convert.ToInt64(Base_Datas[1001]);
            gamblingP = Convert.ToSingle(Base_Datas[1002]);
            gamblingRate = Convert.ToSingle(Base_Datas[1003]);
            gamblingWinP = Convert.ToDouble(Base_Datas[1004]);
            appointN = Convert.ToInt64(Base_Datas[1005]);
            appointP = Convert.ToSingle(Base_Datas[1006]);
            rewardForWatchMovie = Convert.ToInt64(Base_Datas[1007]);
            sealShopItemAddReputation = Convert.ToInt32(Base_Datas[1008]);
            hasIndustryAddReputation = Convert.ToInt32(Base_Datas[1009]);
            scienceTreeReputation = Convert.ToInt64(Base_Datas[1010]);
            classmatesReunionReward = Convert.ToInt32(Base_Datas[1011]);
            classmatesParamForTotalMoney_A = Convert.ToSingle(Base_Datas[1012]);
            classmatesParamForTotalMoney_B = Convert.ToSingle(Base_Datas[1013]);
            classmatesParamForTotalMoney_C = Convert.ToSingle(Base_Datas[1014]);
            classmatesParamForTotalMoney_D = Convert.ToSingle(Base_Datas[1015]);
            classmatesParamForTotalMoney_E = Convert.ToSingle(Base_Datas[1016]);
            classmatesParamForReputation_A = Convert.ToSingle(Base_Datas[1017]);
            classmatesParamForReputation_B = Convert.ToSingle(Base_Datas[1018]);
            classmatesParamForReputation_C = Convert.ToSingle(Base_Datas[1019]);
            classmatesParamForReputation_D = Convert.ToSingle(Base_Datas[1020]);
            classmatesParamForReputation_E = Convert.ToSingle(Base_Datas[1021]);
            classmatesParamForHealth_A = Convert.ToSingle(Base_Datas[1022]);
            classmatesParamForHealth_B = Convert.ToSingle(Base_Datas[1023]);
            classmatesParamForHealth_C = Convert.ToSingle(Base_Datas[1024]);
            classmatesParamForHealth_D = Convert.ToSingle(Base_Datas[1025]);
            classmatesParamForHealth_E = Convert.ToSingle(Base_Datas[1026]);
            heirloom_rollCopper = Convert.ToInt32(Base_Datas[1027]);
            heirloom_rollSilver = Convert.ToInt32(Base_Datas[1028]);
            heirloom_rollGold = Convert.ToInt32(Base_Datas[1029]);
            heirloom_treasureTimeRate = Convert.ToSingle(Base_Datas[1030]);
            heirloom_goodLuckResurgence = Convert.ToSingle(Base_Datas[1031]);
            FTradeCompetitionCoefficient = Convert.ToInt64(Base_Datas[1032]);
            heirloom_treasureIdleAboutRate = Convert.ToSingle(Base_Datas[1033]);
            heirloom_treasureRagingStormRate = Convert.ToSingle(Base_Datas[1034]);
        }
        catch (Exception e)
        {
            Debug.Log("err:" + e);
        }
    }
    #endregion
    #region TestMethod
    public string GetGuestId()
    {
        if (PlayerPrefs.GetString("openid") == string.Empty)
        {
            PlayerPrefs.SetString("openid", Guid.NewGuid().ToString().Substring(0, 16));
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetString("openid");
    }
    #endregion
}
