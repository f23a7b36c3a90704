/*
 * Gives out the rewards for rewarded video ads and forwards each ad request to LeDouManager. A
 * request method here calls its LeDouManager counterpart, which sets a flag on GameDataController
 * and plays the video. When the SDK reports a finished view, LeDouManager calls every reward
 * method below, and each one pays only if its own flag is set, then clears it. Rewards change
 * money, maximum age, bag room or science points, save the PlayerPrfsTools data where it changed,
 * and refresh the related UI. Init runs half a second after Awake and links LeDouManager back to
 * this instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// Ad placement kinds; Init passes InitAD to PerLoadAD, whose body is empty here.
/// </summary>
public enum ADType
{
    InitAD,
    GameAD,
    HookAD,
    GameOverAD,
    HookTimeIncomeAD,
}

public class ADManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first ADManager to wake; a later instance leaves it pointing at the first one.
    /// </summary>
    public static ADManager _instance;
    /// <summary>
    /// Button for the free-money video; WatchMovicADReward hides it once
    /// GameDataController.movieTime reaches 0.
    /// </summary>
    public GameObject objWatchADAddMoney;
    public Text txMovieTime;
    /// <summary>
    /// LeDouManager writes its science-tree cap and no-ad messages into txOutsideHit and activates
    /// objOutsideHit to show them.
    /// </summary>
    public GameObject objOutsideHit;
    public Text txOutsideHit;
    public GameObject objScienceHit;
    public Text txScienceHit;


    public Text txWatchMovie;//"观看视频免费获取积分 (10/10)"
    /// <summary>
    /// These three labels show the points the next science-tree video will grant, filled in by
    /// SciencePointADReward.
    /// </summary>
    public Text txWatchADGetSciencePoint;
    public Text txWatchADGetSciencePoint1;
    public Text txWatchADGetSciencePoint2;



    /// <summary>
    /// 看广告翻倍，提示
    /// </summary>
    public HintForScienceTreePoint m_HintForScienceTreePoint;
    /// <summary>
    /// Its ShowSciencePoint is called after a science-tree reward to redraw the point total.
    /// </summary>
    public ScienceTreeController m_ScienceTreeController;

    [HideInInspector]
    public GameObject objCache = null;

    /// <summary>
    /// Owns the ad SDK; Init hands it this instance so its reward callback can reach the reward
    /// methods below.
    /// </summary>
    public LeDouManager m_LeDouManager;

    #region 加载
    bool initLoad_InitAD = false;
    bool initLoad_GameAD = false;
    bool initLoad_HookAD = false;
    bool initLoad_GameOverAD = false;

    bool initLoad_HookTimeIncomeAD = false;
    bool initLoad_HookEntrustKeepLvAD = false;
    #endregion
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        // Init runs 0.5 s later, so during that first half second LeDouManager has no
        // back-reference and no ad callback is registered.
        Invoke("Init", 0.5f);
    }

    private void Init()
    {
        // Must happen before any request: LeDouManager stores this reference here and initialises
        // the SDK only on its first Init.
        m_LeDouManager.Init(this);

        PerLoadAD(ADType.InitAD);
    }
    public void PerLoadAD(ADType m_Adtype)
    {


    }
    #region 
    /// <summary>
    /// 看视频免费免费获取金钱
    /// </summary>
    public void ShowAdOnPaymentCinema()
    {
        // Every request in this region only forwards; LeDouManager checks that a video is ready,
        // sets the matching GameDataController tag and plays it.
        m_LeDouManager.ShowAdOnPaymentCinema();
    }

    /// <summary>
    /// 看视频延退出礼单（一次）
    /// </summary>
    public void ShowRetireADAtOnce()
    {
        m_LeDouManager.ShowRetireADAtOnce();
    }

    /// <summary>
    ///看视频 科技树加分 
    /// </summary>
    public void ShowAdOnScienceTree()
    {
        m_LeDouManager.ShowAdOnScienceTree();
    }
    /// <summary>
    /// 看视频 加倍科技点
    /// </summary>
    public void ShowAdOnDoubleScienceTree()
    {
        m_LeDouManager.ShowAdOnDoubleScienceTree();
    }

    public void ShowAdOnDoubleScienceTree_Qualifying()
    {
        m_LeDouManager.ShowAdOnDoubleScienceTree_Qualifying();
    }


    /// <summary>
    /// 看视频,加倍离线收入
    /// </summary>
    public void GetDoubleOfflineIncome()
    {
        m_LeDouManager.GetDoubleOfflineIncome();
    }

    /// <summary>
    /// 倍时-时间沙漏-额外获得1小时还原时间x10
    /// </summary>
    public void GetOnHookMulTime()
    {
        m_LeDouManager.GetOnHookMulTime();
    }
    /// <summary>
    /// 外包自动偷菜
    /// </summary>
    public void GetOnHookEntrustKeepLv()
    {
        m_LeDouManager.GetOnHookEntrustKeepLv();
    }

    /// <summary>
    /// 挂机-获取目标时间收入-领取
    /// </summary>
    public void GetOnHookTargetTimeIncome()
    {
        m_LeDouManager.GetOnHookTargetTimeIncome();
    }
    public void GetOnHookTargetTimeIncomeSpeedUp()
    {
        m_LeDouManager.GetOnHookTargetTimeIncomeSpeedUp();
    }

    /// <summary>
    /// 看视频加背包
    /// </summary>
    public void ShowADOnGetPackRoom()
    {
        m_LeDouManager.ShowAdOnGetPackRoom();
    }
    #endregion


    #region 广告返回的
    /// <summary>
    /// 延时退休
    /// </summary>
    public void DelayRetiredByAd()
    {
        // The tag is set only by ShowRetireADAtOnce, so this pays once per requested video: +5 to
        // the player's maximum age, then HasAD updates the retire screen.
        if (GameDataController._instance.tag_delayRetired)
        {
            GameDataController._instance.tag_delayRetired = false;
            GameDataController._instance.m_Player.AddMaxYear(5);
            GameDataController._instance.m_UIController.HasAD();
        }
    }
    /// <summary>
    /// 离线/目标时间加倍科技点
    /// </summary>
    public void SciencePointADReward()
    {
        // Points depend on how many science-tree videos were already watched: 0→300, 1→350, then
        // +25 per step up to 550 at 9; any higher count also gives 550.
        if (GameDataController._instance.tag_ScienceTreeAD)
        {
            LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
            int num = 0;
            switch (m_Data.scienceTreeAdTime)
            {
                case 0:
                    num = 300;
                    break;
                case 1:
                    num = 350;
                    break;
                case 2:
                    num = 375;
                    break;
                case 3:
                    num = 400;
                    break;
                case 4:
                    num = 425;
                    break;
                case 5:
                    num = 450;
                    break;
                case 6:
                    num = 475;
                    break;
                case 7:
                    num = 500;
                    break;
                case 8:
                    num = 525;
                    break;
                case 9:
                    num = 550;
                    break;
                default:
                    num = 550;
                    break;
            }
            // The count is raised after the grant is chosen, and the second switch looks up the
            // next video's value for the labels. Example: at count 2 the player gets 375, the
            // count becomes 3 and the labels read +400.
            m_Data.scienceTreeAdTime++;
            txScienceHit.text = string.Empty + num;
            m_Data.sciencePoint += num;

            // txOutsideHit, where LeDouManager writes its cap and no-ad texts, is hidden before
            // objOutsideHit is shown for this reward.
            txOutsideHit.gameObject.SetActive(false);
            objScienceHit.SetActive(true);
            switch (m_Data.scienceTreeAdTime)
            {
                case 0:
                    num = 300;
                    break;
                case 1:
                    num = 350;
                    break;
                case 2:
                    num = 375;
                    break;
                case 3:
                    num = 400;
                    break;
                case 4:
                    num = 425;
                    break;
                case 5:
                    num = 450;
                    break;
                case 6:
                    num = 475;
                    break;
                case 7:
                    num = 500;
                    break;
                case 8:
                    num = 525;
                    break;
                case 9:
                    num = 550;
                    break;
                default:
                    num = 550;
                    break;
            }

            txWatchADGetSciencePoint.text = "+" + num;
            txWatchADGetSciencePoint1.text = "+" + num;
            txWatchADGetSciencePoint2.text = "+" + num;

            objOutsideHit.SetActive(true);
            
            // Clearing the tag makes later reward callbacks skip this method until a new
            // science-tree video is requested.
            GameDataController._instance.tag_ScienceTreeAD = false;

            GameSoundController._instance.PlayAchievemtnShowSound();
            // Saved before the two refresh calls below.
            PlayerPrfsTools.Instance.SaveUserData(m_Data);

            GameDataController._instance.m_GameStrartController.RefreshScienceButton();
            m_ScienceTreeController.ShowSciencePoint();

        }
    }

    /// <summary>
    /// 离线科技点加倍
    /// </summary>
    public void DoubleSciencePointADReward()
    {
        if (GameDataController._instance.tag_DoubelSciencePointAD)
        {
            LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
            // Adds the hint's curPoint once more, converted to int, and counts the doubling in
            // doublePointTimes_AD before saving.
            m_Data.sciencePoint += System.Convert.ToInt32(m_HintForScienceTreePoint.curPoint);

            m_Data.doublePointTimes_AD++;

            GameSoundController._instance.PlayAchievemtnShowSound();
            GameDataController._instance.tag_DoubelSciencePointAD = false;
            PlayerPrfsTools.Instance.SaveUserData(m_Data);

            GameDataController._instance.m_GameStrartController.RefreshScienceButton();
            m_HintForScienceTreePoint.SetMsgAfterShare();
        }
    }
    public void DoubleSciencePointADReward_Qualifying()
    {
        if (GameDataController._instance.tag_DoubelSciencePointAD_Qualifying)
        {
            // The tag is cleared before ShareOrAdReward runs; the settlement controller gives the
            // reward, and this method only counts it in doublePointTimes_AD.
            GameDataController._instance.tag_DoubelSciencePointAD_Qualifying = false;
            GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.ShareOrAdReward();

            LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
            m_Data.doublePointTimes_AD++;
            PlayerPrfsTools.Instance.SaveUserData(m_Data);
        }
    }

    /// <summary>
    /// 看视频获取免费金钱
    /// </summary>
    public void WatchMovicADReward()
    {
        if (GameDataController._instance.tag_movieAD)
        {
            // Base amount and share of total money depend on the remaining count movieTime,
            // matched through ToString: 5→10000 and 1%, rising to 1→30000 and 3%. Any other value
            // keeps 0 and 1%.
            long baseAmount = 0;
            float multiper = 0.01f;
            switch (GameDataController.movieTime.ToString())
            {
                case "1":
                    baseAmount = 30000;
                    multiper = 0.03f;
                    break;
                case "2":
                    baseAmount = 25000;
                    multiper = 0.025f;
                    break;
                case "3":
                    baseAmount = 20000;
                    multiper = 0.02f;
                    break;

                case "4":
                    baseAmount = 15000;
                    multiper = 0.015f;
                    break;
                case "5":
                    baseAmount = 10000;
                    multiper = 0.01f;
                    break;
                default:
                    break;
            }
            Player m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            long i_totalMoney = m_Player.GetTotalMoney();
            // A negative total counts as 0, so the grant never falls below baseAmount.
            if (i_totalMoney < 0)
                i_totalMoney = 0;

            // Example: movieTime 5 and a total of 2,000,000 give 10000 + 20000 = 30000. The
            // product is a float, so very large totals lose precision before Convert.ToInt64
            // rounds it.
            long i_addMoney = baseAmount + Convert.ToInt64(i_totalMoney * multiper);
            m_Player.money += i_addMoney;
            m_Player.RecordByTotalMoney();

            //转化为万元
            string i_showMsg = string.Format(LanguageController.GetText("tx_code_addMoneyResult")
                              , ((i_addMoney / 1000) * 1.0f / 10.0f).ToString("f1"), baseAmount, multiper * 100);
            // The message shows the amount in units of 10,000 with one decimal, truncated: 34567 /
            // 1000 = 34 by integer division, then 3.4; the base amount and multiper × 100 as a
            // percentage follow.
            GameHintController._instance.ShowOtherInformEventHint(i_showMsg, true, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();

            GameDataController._instance.tag_movieAD = false;
            // movieTime counts down, so the first of the five videos pays the smallest base and
            // the last the largest; the label shows what is left out of 5.
            GameDataController.movieTime--;
            txMovieTime.text = string.Format("({0}/5)", GameDataController.movieTime);
            if (GameDataController.movieTime == 0)
            {
                objWatchADAddMoney.SetActive(false);
            }

        }
    }

    /// <summary>
    /// 领取双倍离线收益
    /// </summary>
    public void GetDoubleOfflineIncome_Reward()
    {
        if (GameDataController._instance.tag_DoubleOfflineIncome)
        {
            // Each on-hook reward below clears its tag first and then hands the payout to the
            // matching on-hook controller method.
            GameDataController._instance.tag_DoubleOfflineIncome = false;
            GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.OK_GetMulOfflineIncome_AD();
        }
    }

    public void GetOnHookMulTime_Reward()
    {
        if (GameDataController._instance.tag_OnHookMulTime)
        {
            GameDataController._instance.tag_OnHookMulTime = false;
            GameDataController._instance.m_OnHookController.m_OnHookMulTime.AddMulTime_AD();
        }
    }

    public void GetOnHookEntrustKeepLv_Reward()
    {
        if (GameDataController._instance.tag_OnHookKeepLv)
        {
            GameDataController._instance.tag_OnHookKeepLv = false;
            GameDataController._instance.m_OnHookController.m_OnHookEntrustIn.EntrustInReward_AD();
        }
    }

    public void GetOnHookTargetTimeIncome_Reward()
    {
        if (GameDataController._instance.tag_OnHookTargetTimeIncome)
        {
            GameDataController._instance.tag_OnHookTargetTimeIncome = false;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.GetDefaultMinutesIncome();
        }
    }

    public void GetOnHookTargetTimeIncomeSpeedUp_Reward()
    {
        if (GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp)
        {
            LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
            // The speed-up count is raised and saved before SpeedUp runs.
            m_Data.OnHookSpeedUpTime++;
            PlayerPrfsTools.Instance.SaveUserData(m_Data);

            GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp = false;
            GameDataController._instance.m_OnHookController.m_OnHookTargetTimeIncome.SpeedUp();
        }
    }




    public void GetPackRoomADReward()
    {
        if (GameDataController._instance.tag_getPackRoomAD)
        {
            Player m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            // Adds 20 bag slots through BuyPackRoom with 0 as its second argument, then refreshes
            // the bag count; the hint text is filled with the same 20.
            m_Player.BuyPackRoom(20, 0);
            m_Player.m_Pack.UpdatePackCount();

            string i_showMsg = string.Format(LanguageController.GetText("tx_code_addPackRoom"), 20);
            GameHintController._instance.ShowOtherInformEventHint(i_showMsg, true, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();


            GameDataController._instance.tag_getPackRoomAD = false;
            // Uses up one of the remaining bag-room videos counted in
            // GameDataController.getPackRoomTime.
            GameDataController.getPackRoomTime--;
        }
    }



    #endregion











}
