/*
 * Holds every value kept between sessions as one serializable object: profile and settings, flags
 * for unlocked features and finished guides, lifetime records, counters, achievement counts, and
 * nested state for heirlooms, idle checkpoints and bloodline. Code fetches it through
 * PlayerPrfsTools.PlayData, changes fields in place and saves the whole object back, as the idle
 * entrust and guide code do. The family data fields hold JSON strings nested inside this JSON.
 */
using System;

/// <summary>
/// 本地存档（PlayerPrefs "LocalSelfData"，JsonUtility读写）
/// </summary>
[Serializable]
public class LocalSelfJsonData
{
    public string name = string.Empty;//玩家姓名
    public string language = "ch_sp";//语言 ch_sp/ch_td
    public string scienceTreeVersion = string.Empty;//天赋树版本
    /// <summary>
    /// Initializers run when an instance is built, so a new record takes the current date here and
    /// the current time below; ToShortDateString follows the current culture's format.
    /// </summary>
    public string shareFormerTime = DateTime.Now.ToShortDateString();//上次每日次数清零的日期
    public string gameVersion = string.Empty;//已看过公告的版本
    public string onHookFormerTime = DateTime.Now.ToString();//上次离开挂机的时间

    public bool tag_FirstTimeIn;//首次开局
    public bool tag_unlockRollIdentity;//解锁随机身份
    public bool tag_Sound = true;//音效
    public bool tag_deleteAD;//去广告
    public bool tag_hasGuidIndustry;//产业引导已完成
    public bool tag_scienceTreeGuid;//天赋树引导已完成
    public bool tag_onHookGuid;//挂机引导已完成
    public bool tag_firstInChild = true;//首次有子女
    public bool tag_unlockQualifying;//解锁血脉
    public bool tag_unlockFamilyInfluence;//解锁家族势力
    public bool tag_unlockHeirloom;//解锁传家宝
    public bool tag_FirstTimeInOnHook;//已进入过挂机
    public bool tag_onHookFirstInGlobal;//已进入过挂机地图
    public bool tag_FirstTimeInQuailifying;//已进入过血脉

    //历史记录
    public long historicHighMoney;//最高资产
    public int allRound;//总局数
    /// <summary>
    /// -1 marks no record yet, keeping it distinct from a real average of 0.
    /// </summary>
    public long retireMoneyAvg = -1;//平均退休资产（-1为未记录）
    public int sciencePoint;//天赋点
    public int diamond;//钻石
    public int createIndustryTimes;//创立公司次数

    //家族数据（json字符串）
    public string familyInfItemCurLevel = string.Empty;
    public string goodsState = string.Empty;
    public string scienceTreeCurLevel = string.Empty;

    //次数
    public int millionaireTime;//百万富翁次数
    public int multimillionaireTime;//千万富翁次数
    public int oneHundredMillion;//亿万富翁次数
    /// <summary>
    /// Raised by the idle entrust by the number of millionaire, multimillionaire and billionaire
    /// managers it uses.
    /// </summary>
    public int costMillionaire;
    public int costMultiMillionaire;
    public int costBillionaire;
    public int unknownTime;
    public int littleFameTime;
    public int wellKnownTime;
    public int LegendsTime;
    public int shareTime;//今日分享次数
    public int doublePointTimes;
    public int doublePointTimes_AD;
    public int scienceTreeAdTime;
    public int OnHookSpeedUpTime;

    //成就
    public int entrepreneur;
    public int heartBoom;
    public int dontFearFailure;
    public int renowned;
    public int infamy;
    public int redWhirlwind;
    public int youngAndPromising;
    public int matureSlowly;
    public int obsessedGambling;
    public int playboy;
    public long famousFamily;
    public int coalBoss;
    public int dieAlone;
    public int singleNoble;
    public int disloyal;
    public int starWithNothing;
    public int riskDanger;
    public int goodManage;
    public int ChinaChampion;
    public int PremierChampion;
    public int SerieAChampion;
    public int BundesligaChampion;
    public int FrenchChampion;
    public int LaLigaChampion;
    public int GetChildWhenOld;
    public int GoodStudentParents;
    public int SonAndDaughter;
    public int PoorFamilyBestChild;
    public int GodFavoredOne;
    public int TimesFigures;
    public int BoxofficeChampion;
    public int Artist;
    public int Kingofrottentablets;
    public int Huangjin;
    public int Bojin;
    public int Zuanshi;
    public int Xingyao;
    public int Wangzhe;
    public int OnHookBeatSaudi;
    public int OnHookBeatFrance;
    public int OnHookBeatAmerica;

    //传家宝
    public TreasureList heirloomState = new TreasureList();

    //挂机
    public OnHookState m_OnHookState = new OnHookState();
    public OnHookManagerState m_OnHookManagerState = new OnHookManagerState();
    public OnHookSoloItemDataState m_OnHookSoloItemDataState = new OnHookSoloItemDataState();
    /// <summary>
    /// Defaults to None, which OnHookGuid treats like Step1 when the guide starts.
    /// </summary>
    public OnHookGuidStep m_OnHookGuidStep;
    public float onHookMulTimeSurplus;//挂机倍数剩余时间
    public float onHookADIncomeTimeSurplus;//挂机广告收益剩余时间

    //血脉
    public CurQualifyingMsg m_CurQualifyingMsg = new CurQualifyingMsg();
    public int curSeason;//当前赛季
    public int wangzheMedalTime;//王者勋章次数
}
