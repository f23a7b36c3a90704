/*
 * Wraps the Android ad SDK behind ADManager's request and reward methods. ADManager calls Init,
 * which initialises the SDK once and registers VideoAdCallBack. Each request returns at once while
 * isClicked is set, checks that a video is cached for its scene ID, sets its GameDataController
 * tag and plays the video, or shows a hint when none is ready. On a reward message the callback
 * runs every ADManager reward method, and the tags decide which of them pay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeDouManager : MonoBehaviour
{
    /// <summary>
    /// Set by Init; the reward wrappers at the end call through it, so they need Init to have run.
    /// </summary>
    private ADManager m_ADManager;

    /// <summary>
    /// Request guard: set by the retire, free-money, bag-room and science requests and cleared by
    /// every SDK callback message. The on-hook requests check it but do not set it.
    /// </summary>
    private bool isClicked;
    private bool ifNeedPlayAd;

    /// <summary>
    /// Keeps the SDK from being initialised twice if Init is called again.
    /// </summary>
    private bool isInit = false;
    AndroidAdSdk androidAdSdk = new AndroidAdSdk();


    private string appid = "YOUR_DEFAULT_APP_ID";

    /// <summary>
    /// Scene IDs per placement; Awake assigns new values to all of them.
    /// </summary>
    private string sceneid = "YOUR_DEFAULT_RETIRE_SCENE_ID";
    private string sceneid_Cinema = "YOUR_DEFAULT_CINEMA_SCENE_ID";
    private string sceneid_ScienceTree = "YOUR_DEFAULT_SCIENCE_TREE_SCENE_ID";
    private string sceneid_DoublePoint = "YOUR_DEFAULT_DOUBLE_POINT_SCENE_ID";
    private string sceneid_DoubleOfflineIncome = "YOUR_DEFAULT_DOUBLE_OFFLINE_INCOME_SCENE_ID";
    private string sceneid_OnHookMulTime = "YOUR_DEFAULT_ON_HOOK_MUL_TIME_SCENE_ID";
    private string sceneid_OnHookEntrustKeepLv = "YOUR_DEFAULT_ON_HOOK_ENTRUST_KEEP_LV_SCENE_ID";
    private string sceneid_OnHookTargetTimeIncome = "YOUR_DEFAULT_ON_HOOK_TARGET_TIME_INCOME_SCENE_ID";
    /// <summary>
    /// Holds the same ID as sceneid_OnHookTargetTimeIncome, so both requests check and play the
    /// same scene.
    /// </summary>
    private string sceneid_OnHookTargetTimeIncomeSpeedUp = "YOUR_DEFAULT_ON_HOOK_TARGET_TIME_INCOME_SCENE_ID";
    private string sceneid_PackRoom = "YOUR_DEFAULT_PACK_ROOM_SCENE_ID";





    public void Log(string message)
    {
        Debug.Log("[LeDou-Unity]  " + message);
    }



    #region 初始化

    private void Awake()
    {
        appid = "YOUR_APP_ID";
        sceneid = "YOUR_RETIRE_SCENE_ID";
        sceneid_Cinema = "YOUR_CINEMA_SCENE_ID";
        sceneid_ScienceTree = "YOUR_SCIENCE_TREE_SCENE_ID";
        sceneid_DoublePoint = "YOUR_DOUBLE_POINT_SCENE_ID";
        sceneid_DoubleOfflineIncome = "YOUR_DOUBLE_OFFLINE_INCOME_SCENE_ID";
        sceneid_OnHookMulTime = "YOUR_ON_HOOK_MUL_TIME_SCENE_ID";
        sceneid_OnHookEntrustKeepLv = "YOUR_ON_HOOK_ENTRUST_KEEP_LV_SCENE_ID";
        sceneid_OnHookTargetTimeIncome = "YOUR_ON_HOOK_TARGET_TIME_INCOME_SCENE_ID";
        sceneid_OnHookTargetTimeIncomeSpeedUp = "YOUR_ON_HOOK_TARGET_TIME_INCOME_SCENE_ID";
        sceneid_PackRoom = "YOUR_PACK_ROOM_SCENE_ID";

    }

    #endregion

    public void PerLoadAD(ADType m_Adtype)
    {
    }
    /// <summary>
    /// m_ADManager is replaced on every call, but SDK setup and callback registration happen only
    /// on the first.
    /// </summary>
    public void Init(ADManager t_ADManager)
    {
        m_ADManager = t_ADManager;
        if(!isInit)
        {
            Log("CustomAdDemoScript Start");
            androidAdSdk.sdkInit(appid);
            // Registered after sdkInit; SDK results reach this class only through VideoAdCallBack.
            androidAdSdk.initVideoAd(VideoAdCallBack);

            isInit = true;
        }
    }
    #region 定点
    public void ShowRetireADAtOnce()
    {
        if (isClicked)
        {
            return;
        }
        // The retire tag is set before the video plays, so the reward callback knows which
        // placement to pay.
        if (isRewardReady(sceneid))
        {
            Tracking.Instance.setEvent("event_1");
            isClicked = true;
            ifNeedPlayAd = true;
            GameDataController._instance.tag_delayRetired = true;
            ShowRewardAd(sceneid);
        }
        else
        {

            Log("Scene " + sceneid + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            // When no video is ready, the object ADManager cached is re-activated along with the
            // hint.
            m_ADManager.objCache.SetActive(true);

        }
    }

    /// <summary>
    /// 看视频免费免费获取金钱
    /// </summary>
    public void ShowAdOnPaymentCinema()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_Cinema))
        {
            Tracking.Instance.setEvent("event_2");
            isClicked = true;
            GameDataController._instance.tag_movieAD = true;
            ShowRewardAd(sceneid_Cinema);
        }
        else
        {
            Log("Scene " + sceneid_Cinema + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
            if (m_ADManager.objCache != null)
            {
                m_ADManager.objCache.SetActive(true);
            }

        }
    }

    /// <summary>
    /// 看视频加背包格子
    /// </summary>
    public void ShowAdOnGetPackRoom()
    {
        if (isClicked)
        {
            return;
        }
        // A missing bag-room video only shows a hint; no cached object is re-shown.
        if (isRewardReady(sceneid_PackRoom))
        {
            Tracking.Instance.setEvent("event_11");
            isClicked = true;
            GameDataController._instance.tag_getPackRoomAD = true;
            ShowRewardAd(sceneid_PackRoom);
        }
        else
        {
            Log("Scene " + sceneid_PackRoom + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_hasntCinemaTip"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    ///看视频 科技树加分 第二天晚上12点刷新数据(Main中的Refresh)
    /// </summary>
    public void ShowAdOnScienceTree()
    {
        // Checked first is CheckName, then the cap: at 10 or more science-tree videos the cap
        // message shows and the method stops, before the isClicked guard is reached.
        if (!GameDataController._instance.m_GameStrartController.CheckName())
            return;
        LocalSelfJsonData m_Data = PlayerPrfsTools.PlayData;
        if (m_Data.scienceTreeAdTime >= 10)
        {
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_maxCinemaScienceTip");
            m_ADManager.objOutsideHit.SetActive(true);
            return;
        }


        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_ScienceTree))
        {
            Tracking.Instance.setEvent("event_3");
            isClicked = true;
            // This tag makes SciencePointADReward pay on the next reward message.
            GameDataController._instance.tag_ScienceTreeAD = true;
            ShowRewardAd(sceneid_ScienceTree);
        }
        else
        {
            Log("Scene " + sceneid_ScienceTree + " could not to show");
            m_ADManager.txOutsideHit.text = LanguageController.GetText("tx_code_NoadForShow");
            m_ADManager.objOutsideHit.SetActive(true);
        }
    }

    /// <summary>
    /// 看视频 加倍科技点
    /// </summary>
    public void ShowAdOnDoubleScienceTree()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoublePoint))
        {
            Tracking.Instance.setEvent("event_4");
            isClicked = true;
            isClicked = true;
            GameDataController._instance.tag_DoubelSciencePointAD = true;
            ShowRewardAd(sceneid_DoublePoint);
        }
        else
        {
            Log("Scene " + sceneid_DoublePoint + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();

        }
    }

    public void ShowAdOnDoubleScienceTree_Qualifying()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoublePoint))
        {
            // Uses the same scene and tracking event as ShowAdOnDoubleScienceTree but sets the
            // qualifying tag, so DoubleSciencePointADReward_Qualifying pays instead.
            Tracking.Instance.setEvent("event_4");
            isClicked = true;
            GameDataController._instance.tag_DoubelSciencePointAD_Qualifying = true;
            ShowRewardAd(sceneid_DoublePoint);
        }
        else
        {
            Log("Scene " + sceneid_DoublePoint + " could not to show");
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();

        }
    }

    /// <summary>
    /// 看视频,加倍离线收入
    /// </summary>
    public void GetDoubleOfflineIncome()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_DoubleOfflineIncome))
        {
            Tracking.Instance.setEvent("event_6");


            // This and the other on-hook requests leave isClicked unset and report a missing video
            // through MainHintController.
            GameDataController._instance.tag_DoubleOfflineIncome = true;
            ShowRewardAd(sceneid_DoubleOfflineIncome);
        }
        else
        {
            Log("Scene " + sceneid_DoubleOfflineIncome + " could not to show");
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// 倍时-时间沙漏-额外获得1小时还原时间x10
    /// </summary>
    public void GetOnHookMulTime()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookMulTime))
        {
            Tracking.Instance.setEvent("event_7");



            GameDataController._instance.tag_OnHookMulTime = true;
            ShowRewardAd(sceneid_OnHookMulTime);
        }
        else
        {
            Log("Scene " + sceneid_OnHookMulTime + " could not to show");
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }
    /// <summary>
    /// 外包自动偷菜
    /// </summary>
    public void GetOnHookEntrustKeepLv()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookEntrustKeepLv))
        {
            Tracking.Instance.setEvent("event_8");


            GameDataController._instance.tag_OnHookKeepLv = true;
            ShowRewardAd(sceneid_OnHookEntrustKeepLv);
        }
        else
        {
            Log("Scene " + sceneid_OnHookEntrustKeepLv + " could not to show");
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// 挂机-获取目标时间收入-领取
    /// </summary>
    public void GetOnHookTargetTimeIncome()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookTargetTimeIncome))
        {
            Tracking.Instance.setEvent("event_9");


            GameDataController._instance.tag_OnHookTargetTimeIncome = true;
            ShowRewardAd(sceneid_OnHookTargetTimeIncome);
        }
        else
        {
            Log("Scene " + sceneid_OnHookTargetTimeIncome + " could not to show");
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }
    public void GetOnHookTargetTimeIncomeSpeedUp()
    {
        if (isClicked)
        {
            return;
        }
        if (isRewardReady(sceneid_OnHookTargetTimeIncomeSpeedUp))
        {
            Tracking.Instance.setEvent("event_10");


            GameDataController._instance.tag_OnHookTargetTimeIncomeSpeedUp = true;
            ShowRewardAd(sceneid_OnHookTargetTimeIncomeSpeedUp);
        }
        else
        {
            Log("Scene " + sceneid_OnHookTargetTimeIncomeSpeedUp + " could not to show");
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_NoadForShow"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// Every message clears isClicked so the next request can go through. Only
    /// "AggregationVideoAdCanSendReward" grants a reward; a video closed early or failing to play
    /// drops the placement tags, so a later reward pays only its own placement.
    /// </summary>
    public void VideoAdCallBack(string msg, string blockid)
    {
        if (msg == "AggregationVideoAdCanSendReward")
        {
            isClicked = false;
            actionForSdkRewardDidGiven();
        }
        else if (msg == "AggregationVideoAdCannotSendReward")
        {
            isClicked = false;
            ClearRewardTags();
        }
        else if (msg == "PlayVideoAdError")
        {
            isClicked = false;
            ClearRewardTags();
        }
        else
        {
            // Any other message only releases the guard; the tags stay set until a reward or
            // failure message arrives.
            isClicked = false;
        }
    }

    /// <summary>
    /// Resets all eleven placement tags, the same set the reward methods in
    /// actionForSdkRewardDidGiven check.
    /// </summary>
    private void ClearRewardTags()
    {
        GameDataController gdc = GameDataController._instance;
        gdc.tag_delayRetired = gdc.tag_movieAD = gdc.tag_getPackRoomAD = gdc.tag_ScienceTreeAD = false;
        gdc.tag_DoubelSciencePointAD = gdc.tag_DoubelSciencePointAD_Qualifying = gdc.tag_DoubleOfflineIncome = false;
        gdc.tag_OnHookMulTime = gdc.tag_OnHookKeepLv = gdc.tag_OnHookTargetTimeIncome = gdc.tag_OnHookTargetTimeIncomeSpeedUp = false;
    }

    public void VideoAdErrorMsgListener(string msg)
    {
        Log(msg);
    }
    /// <summary>
    /// Calls all eleven ADManager reward methods in a fixed order. Each pays only if its tag is
    /// set, so every placement whose tag is still set is paid in this order.
    /// </summary>
    private void actionForSdkRewardDidGiven()
    {
        Log("===> actionForSdkRewardDidGiven Callback");

        isClicked = false;


        DelayRetiredByAd();//退休界面增加5年寿命

        WatchMovicADReward();//看视频答应免费金钱

        SciencePointADReward();//看视频，科技树观看奖励

        DoubleSciencePointADReward();//看视频获取双倍科技点

        DoubleSciencePointADReward_Qualifying();

        GetDoubleOfflineIncome_Reward();

        GetOnHookMulTime_Reward();

        GetOnHookEntrustKeepLv_Reward();

        GetOnHookTargetTimeIncome_Reward();

        GetOnHookTargetTimeIncomeSpeedUp_Reward();//加速目标时间收益

        GetPackRoomADReward();//加背包格子
    }

    public void ShowRewardAd(string rewardAdID)
    {
        androidAdSdk.showVideoAd(rewardAdID);
    }

    /// <summary>
    /// Asks the SDK whether a video is cached for the scene ID; requests show a hint instead of
    /// waiting when it returns false.
    /// </summary>
    private bool isRewardReady(string rewardAdID)
    {
        return androidAdSdk.getVideoAdCacheReady(rewardAdID);
    }

    #endregion

    /// <summary>
    /// Each private wrapper forwards to the ADManager method of the same name and needs m_ADManager
    /// from Init.
    /// </summary>
    private void DelayRetiredByAd()
    {
        m_ADManager.DelayRetiredByAd();
    }

    private void SciencePointADReward()
    {
        m_ADManager.SciencePointADReward();
    }

    private void DoubleSciencePointADReward()
    {
        m_ADManager.DoubleSciencePointADReward();
    }

    private void DoubleSciencePointADReward_Qualifying()
    {
        m_ADManager.DoubleSciencePointADReward_Qualifying();
    }

    private void WatchMovicADReward()
    {
        m_ADManager.WatchMovicADReward();
    }

    private void GetDoubleOfflineIncome_Reward()//领取双钱离线收益
    {
        m_ADManager.GetDoubleOfflineIncome_Reward();
    }

    private void GetOnHookMulTime_Reward()
    {
        m_ADManager.GetOnHookMulTime_Reward();
    }

    private void GetOnHookEntrustKeepLv_Reward()
    {
        m_ADManager.GetOnHookEntrustKeepLv_Reward();
    }

    private void GetOnHookTargetTimeIncome_Reward()
    {
        m_ADManager.GetOnHookTargetTimeIncome_Reward();
    }

    private void GetOnHookTargetTimeIncomeSpeedUp_Reward()
    {
        m_ADManager.GetOnHookTargetTimeIncomeSpeedUp_Reward();
    }

    private void GetPackRoomADReward()
    {
        m_ADManager.GetPackRoomADReward();
    }
}
