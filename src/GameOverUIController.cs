/*
 * Runs the end-of-round results screen and the reset into a new round. SetGameoverMsg picks the
 * normal or qualifying path. Both paths run CommonGameover, which saves updated local player data,
 * rewrites the local ranklist, and builds the record lines plus an evaluation remark. In normal
 * mode the TypeTextLine coroutine reveals that text step by step; a double tap, or a qualifying
 * round, calls ShowAllRecord to print the rest at once, and curRecordNum and
 * tag_ShowAllRecordFinished make the two hand over without printing a line twice. ResetData later
 * clears per-round player, controller and UI state, including the lazily created GameProcessData
 * singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameOverUIController : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Return-to-qualifying button. It is shown in place of Ok_Button whenever the mode is
    /// Qualifying.
    /// </summary>
    public GameObject objBackToQualifying;

    public ChallengeController m_ChallengeController;
    public GameStrartController m_GameStartController;
    public Text txWatchMovie;
    public CheckDetailRedPointShow cdr;
    public CheckDetailRedPointShow cdrForPayment;
    public GameObject objBtnResearch;

    public Transform content;
    public Text record_UI;
    public Text evaluation_UI;
    public GameObject Evaluation_Obj;
    public GameObject Ok_Button;
    public GameObject Share_Button;
    public TopController topController;
    public BBCController m_BBCController;

    /// <summary>
    /// Share image area. BeforeShare sets it to 927x1142 and AfterShare sets it back to 927x978.
    /// </summary>
    public RectTransform rt_ImgContent;

    public GameObject objScienceTreeGuid_out;
    public GameObject objOnHookGuid_out;
    public GameObject objGuidMask_Science;
    public Animation aniGuid_Science_out;
    public Animation aniGuid_Science_in;

    public Text cinema_count_Text;

    /// <summary>
    /// Set by Init. Nearly every method reads it, so Init must run before the screen is used.
    /// </summary>
    private Player m_Player;

    public Transform tfMenuTopItem;
    public Payment_Recreation_Gambling payment_Recreation_Gambling;
    public Payment_Recreation_RollFere payment_Recreation_RollFere;

    public GameObject objShareCoin;

    /// <summary>
    /// Seconds to wait between record lines in TypeTextLine. letterPause is the wait between
    /// characters of the evaluation.
    /// </summary>
    private float letterLinePause = 0.4f;
    private float letterPause = 0.05f;

    private string text = string.Empty;
    private List<string> recordList = new List<string>();
    private string evaluation = string.Empty;

    /// <summary>
    /// Becomes true once all text is on screen, either when TypeTextLine ends or when ShowAllRecord
    /// runs. It makes ShowAllRecord run at most once per round.
    /// </summary>
    private bool tag_ShowAllRecordFinished = false;
    /// <summary>
    /// Set once the content has been re-anchored to its bottom edge, so OnGUI does not move it
    /// again in the same round.
    /// </summary>
    private bool tag_UpdateRecordPos = false;
    private int curRecordNum = -1;

    /// <summary>
    /// Largest gap in real seconds between two presses that still counts as a double tap. t1 holds
    /// the previous press time and t2 the current one.
    /// </summary>
    public float interval = 0.3f;
    bool tag_DoubleClick = false;
    float t1, t2;

    public void Init()
    {
        // Looks up the Player component on the object tagged "Player".
        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    /// <summary>
    /// Entry point for the results screen. A mode other than Normal or Qualifying does nothing. In
    /// qualifying, the settlement controller fills its own message before the shared steps run.
    /// </summary>
    public void SetGameoverMsg()
    {
        switch (GameDataController._instance.m_UIController.mode)
        {
            case UIController.Mode.Normal:
                Ok_Button.SetActive(true);
                objBackToQualifying.SetActive(false);
                NormalGameover();
                break;
            case UIController.Mode.Qualifying:
                GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.SetMsg();
                Ok_Button.SetActive(false);
                objBackToQualifying.SetActive(true);
                QualifyingGameover();
                break;
        }
    }

    private void StopQualifyingMusic()
    {
        GameSoundController._instance.PlayQualifyingBigLvUp(false);
        GameSoundController._instance.PlayQualifyingLvDown(false);
        GameSoundController._instance.PlayQualifyingLvSlider(false);
        GameSoundController._instance.PlayQualifyingSmallLvUp(false);
    }

    private void NormalGameover()
    {
        // The object is activated first because Unity cannot start a coroutine on an inactive
        // GameObject. CommonGameover must also fill the text before TypeTextLine prints it.
        gameObject.SetActive(true);
        CheckHeartAndGetProvince();
        CommonGameover();
        StartCoroutine("TypeTextLine");
        // The using block disposes the Java class handle right after the static call that requests
        // an interstitial ad.
        using (AndroidJavaClass linkAndroid = new AndroidJavaClass("com.crazy.craft.Ads"))
        {
            linkAndroid.CallStatic("showInterstitial", "intervalgameover");
        }
    }

    /// <summary>
    /// Qualifying results skip the typing effect. ShowAllRecord prints every line at once, because
    /// curRecordNum is still -1 after a reset.
    /// </summary>
    private void QualifyingGameover()
    {
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.CheckHeartAndGetProvince();
        CommonGameover();
        ShowAllRecord();
    }

    private void CheckHeartAndGetProvince()
    {
        // A heartbeat with an empty JSON body is sent only when the network is reachable.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            JsonData JD = new JsonData();
            NetManager.instance.SocketSend("heart_beat", JD);
        }
        // The location lookup starts only while the location is still unknown. CommitData sends
        // nothing until a location is set.
        if (LocationByIP.currentLocation == string.Empty && Application.internetReachability != NetworkReachability.NotReachable)
        {
            StartCoroutine(LocationByIP.instance.GetPlayerLocal());
        }
    }

    /// <summary>
    /// Order matters here. Local data and the ranklist are updated first, then the two summary
    /// lines are appended, and the remark is chosen last.
    /// </summary>
    private void CommonGameover()
    {
        ADManager._instance.PerLoadAD(ADType.GameOverAD);
        m_Player.RecordByTotalMoney();
        CheckUnlockRollIdentity();

        #region 初始化项目
        Ok_Button.SetActive(false);
        Share_Button.SetActive(false);
        // The record list is replaced each round, so lines from earlier rounds are not kept.
        recordList = m_Player.GetPlayerRecord();

        text = string.Empty;
        record_UI.text = string.Empty;
        evaluation_UI.text = string.Empty;
        #endregion

        UpdateLocalSelfData();
        RanklistBuddingSort();

        //添加总结信息 - 最多身价
        long totalMoney = m_Player.GetTotalMoney();
        // "N0" formats with thousands separators and no decimals; for example, 1234567 becomes
        // "1,234,567" under an en-US culture.
        string line01 = string.Format(LanguageController.GetText("tx_code_gameOverLine01"), GameDataController.year, totalMoney.ToString("N0"));
        recordList.Add(line01);

        string line02 = string.Format(LanguageController.GetText("tx_code_gameOverLine02"), m_Player.GetTotalMoneyMax().ToString("N0"));
        recordList.Add(line02);

        #region 不用
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        objShareCoin.SetActive(false);
        #endregion

        evaluation = GetRemark();
        CheckShowComment();
    }

    /// <summary>
    /// Sets the saved unlock flag once total money reaches the player's threshold. Nothing in this
    /// code turns the flag off again.
    /// </summary>
    private void CheckUnlockRollIdentity()
    {
        if (m_Player.GetTotalMoney() >= m_Player.unlockRollIdentityMoney)
        {
            LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
            ls.tag_unlockRollIdentity = true;
            PlayerPrfsTools.Instance.SaveUserData(ls);
        }
    }

    private void Update()
    {
        // Handles both the left mouse button and the start of the first touch.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            // realtimeSinceStartup is not affected by Time.timeScale. Example: presses at 10.00 s
            // and 10.25 s with interval 0.3 give a gap of 0.25, which counts as a double tap. t1
            // moves forward on every press, so each further quick press counts again.
            t2 = Time.realtimeSinceStartup;
            if (t2 - t1 < interval)
            {
                tag_DoubleClick = true;
                ShowAllRecord();
            }
            t1 = t2;
        }
    }

    private void OnGUI()
    {
        // After a double tap, this re-anchors the content once per round. tag_UpdateRecordPos is
        // set even when the height check below fails, so a later double tap in the same round does
        // not retry.
        if (tag_DoubleClick && !tag_UpdateRecordPos)
        {
            tag_DoubleClick = false;
            tag_UpdateRecordPos = true;
            bool bl = true;
            RectTransform rt = content.GetComponent<RectTransform>();
            // When the content is at least 978 units tall, the pivot becomes bottom-left and the
            // content moves to y -978 so the last lines stay in view.
            if (rt.rect.height >= 978f && bl)
            {
                bl = false;
                rt.pivot = new Vector2(0, 0);
                content.localPosition = new Vector3(-464, -978, 0);
            }
        }
    }

    /// <summary>
    /// Appends the text field one character at a time, pausing letterPause after each.
    /// CommonGameover clears that field.
    /// </summary>
    IEnumerator TypeText()
    {
        foreach (char letter in text.ToCharArray())
        {
            record_UI.text += letter;
            yield return new WaitForSeconds(letterPause);
        }
    }

    /// <summary>
    /// Waits 1 s, then adds one record line every letterLinePause with a sound, separating lines
    /// with "\n" but adding none after the last. It then types the evaluation character by
    /// character, shows the buttons and hints, may upload the result, and finally marks the round
    /// as fully shown.
    /// </summary>
    IEnumerator TypeTextLine()
    {
        bool blTemp = true;
        // This local list hides the recordList field inside this coroutine.
        List<string> recordList = m_Player.GetPlayerRecord();
        RectTransform rt = content.GetComponent<RectTransform>();
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < recordList.Count; i++)
        {
            if (i == recordList.Count - 1)
            {
                record_UI.text += recordList[i];
            }
            else
            {
                record_UI.text += recordList[i] + "\n";
            }
            // At a height of 1010 the content is anchored to its bottom once (blTemp), so new
            // lines push older ones upward.
            if (rt.rect.height >= 1010f && blTemp)
            {
                tag_UpdateRecordPos = true;
                blTemp = false;
                rt.pivot = new Vector2(0, 0);
                content.localPosition = new Vector3(-464, -978, 0);
            }
            // Recorded after each printed line, so ShowAllRecord resumes at the next index if it
            // interrupts the coroutine.
            curRecordNum = i;
            GameSoundController._instance.PlayTextShowSound();
            yield return new WaitForSeconds(letterLinePause);
        }
        yield return new WaitForSeconds(letterPause);
        foreach (char letter in evaluation.ToCharArray())
        {
            evaluation_UI.text += letter;
            GameSoundController._instance.PlayTextShowSound();
            yield return new WaitForSeconds(letterPause);
        }

        Share_Button.SetActive(true);
        switch (GameDataController._instance.m_UIController.mode)
        {
            case UIController.Mode.Normal:
                Ok_Button.SetActive(true);
                objBackToQualifying.SetActive(false);
                break;
            case UIController.Mode.Qualifying:
                Ok_Button.SetActive(false);
                objBackToQualifying.SetActive(true);
                break;
            default:
                break;
        }

        GameHintController._instance.ShowHintText();

        // The upload runs only while m_Player.blShow is true. ResetData sets it back to true every
        // round.
        if (m_Player.blShow)
        {
            LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
            SendMsgToServer(ls.name, GameDataController.year, m_Player.gameOverMoney, ls.m_CurQualifyingMsg.curIntegral);
        }

        tag_ShowAllRecordFinished = true;
    }

    /// <summary>
    /// Reads the ranklist JSON stored under "RanklistData" in PlayerPrefs and adds this round's
    /// entry, whose value is cash plus industry plus pack money. It sorts all entries by money from
    /// highest to lowest, keeps at most 7 with rankNo values 1 to 7, and saves the result.
    /// </summary>
    private void RanklistBuddingSort()
    {
        //计算个人的价值
        long selfValue = m_Player.money + m_Player.GetTotalIndustryMoney() + m_Player.GetPackTotalMoney();

        //获取本地数据
        string str = PlayerPrefs.GetString("RanklistData");
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;

        RanklistJsonData jd = JsonUtility.FromJson<RanklistJsonData>(str);
        RanklistPlayer selfRanklistPlayer = new RanklistPlayer();
        selfRanklistPlayer.name = ls.name;
        selfRanklistPlayer.money = selfValue;

        List<RanklistPlayer> templist = new List<RanklistPlayer>();
        for (int i = 0; i < jd.listRanklistPlayer.Count; i++)
        {
            templist.Add(jd.listRanklistPlayer[i]);
        }
        templist.Add(selfRanklistPlayer);

        //冒泡排序
        for (int i = 0; i < templist.Count - 1; i++)
        {
            for (int j = 0; j < templist.Count - 1 - i; j++)
            {
                // Entries swap only when strictly smaller, so equal values keep their order. The
                // player's entry was added last, so on a tie it ranks below existing entries.
                if (templist[j].money < templist[j + 1].money)
                {
                    RanklistPlayer temp = templist[j];
                    templist[j] = templist[j + 1];
                    templist[j + 1] = temp;
                }
            }
        }

        //写入排行榜
        jd.listRanklistPlayer.Clear();

        //从前往后 初始化 写入名次
        for (int i = 0; i < 7; i++)
        {
            // With fewer than 7 entries, the out-of-range index exception ends the loop. For
            // example, 5 stored entries plus this player give 6, and the exception at i=6 stops it
            // there.
            try
            {
                jd.listRanklistPlayer.Add(templist[i]);
                jd.listRanklistPlayer[i].rankNo = i + 1;
            }
            catch (System.Exception)
            {
                break;
            }
        }

        str = JsonUtility.ToJson(jd);
        PlayerPrefs.SetString("RanklistData", str);
        PlayerPrefs.Save();
    }

    //更新本地个人数据
    private void UpdateLocalSelfData()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;

        if (m_Player.GetTotalMoneyMax() > ls.historicHighMoney)
        {
            ls.historicHighMoney = m_Player.GetTotalMoneyMax();
        }

        #region 记录平均退休金

        long curTotalMoney = m_Player.GetTotalMoney();
        double curTotalMoney_Temp = Convert.ToDouble(curTotalMoney);
        //进行累加运算
        ls.allRound += 1;

        //存储值是-1 就直接赋值
        if (ls.retireMoneyAvg < 0)
        {
            // A negative stored average (the existing comment names -1) is first seeded with
            // historicHighMoney divided by allRound, using integer division.
            ls.retireMoneyAvg = ls.historicHighMoney / ls.allRound;
        }

        // Incremental mean: avg + (current - avg) / n. Example: avg 1000, n now 4, current 2000
        // gives 1000/4 = 250, so the new average is 1250. Convert.ToInt64 rounds the double
        // difference, the long division then truncates, and a negative result leaves the old
        // average in place.
        long averageTemp = (Convert.ToInt64(curTotalMoney_Temp - ls.retireMoneyAvg) / ls.allRound) + ls.retireMoneyAvg;
        if (averageTemp >= 0)
        {
            ls.retireMoneyAvg = averageTemp;
        }

        #endregion

        // Normal mode adds the points directly and shows a hint only when the points are nonzero.
        if (GameDataController._instance.m_UIController.mode == UIController.Mode.Normal)
        {
            int point = GetSciencePoint();
            ls.sciencePoint += point;
            if (point != 0)
            {
                GameHintController._instance.ShowScienceTreeInformEventHint($"{point}", true);
            }
        }
        else if (GameDataController._instance.m_UIController.mode == UIController.Mode.Qualifying)
        {
            int point = 0;
            point = GetSciencePoint();

            QualifyingMsgController m_QualifyingMsgController = GameDataController._instance.m_QualifyingController.m_QualifyingMsgController;
            QualifyingMsgPerson ownPerson = m_QualifyingMsgController.GetPlayerPerson();
            QualifyingRankingData data = GameDataController.dicQualifyingRankingData[ownPerson.rankNum];

            // Qualifying mode scales the points by the player's rank rate. Convert.ToInt32 rounds
            // to the nearest integer; for example, 10 points at a rate of 1.5 give 15.
            point = System.Convert.ToInt32(point * data.talentPointRewardRate);

            QualifyingSettlementController m_QualifyingSettlementController = GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController;
            // A positive reward lets the settlement controller show its buttons. Otherwise the
            // double-reward buttons are hidden and only the plain share and OK buttons are shown.
            if (point > 0)
            {
                m_QualifyingSettlementController.ShowBtn();
            }
            //隐藏所有按钮
            else
            {
                m_QualifyingSettlementController.objBtnDoubleAd.SetActive(false);
                m_QualifyingSettlementController.objBtnDoubleShare.SetActive(false);
                m_QualifyingSettlementController.objBtnNormalShare.SetActive(true);
                m_QualifyingSettlementController.objBtnOk.SetActive(true);
            }

            ls.sciencePoint += point;
            m_QualifyingSettlementController.WriteTalentPointReward(point);
        }
        // The family counters are added before saving so they are stored in the same write.
        ls = AddFamilyData(ls);
        string str = JsonUtility.ToJson(ls);
        PlayerPrfsTools.Instance.SaveUserData(ls);
        GameDataController._instance.m_GameStrartController.RefreshScienceButton();

        AchievementController.Instance.OneMillion(curTotalMoney);
        AchievementController.Instance.Renowned(m_Player.GetReputation());
        AchievementController.Instance.Infamy(m_Player.GetReputation());
        AchievementController.Instance.FamousFamily(curTotalMoney);
        AchievementController.Instance.DieAlone(m_Player.marriredTime, curTotalMoney);
        AchievementController.Instance.SingleNoble(m_Player.marriredTime, curTotalMoney);
        AchievementController.Instance.Disloyal(m_Player.marriredTime);
        AchievementController.Instance.StarWithNothing(m_Player.tag_starWithNothing, curTotalMoney);
        AchievementController.Instance.GetChildWhenOld(m_Player.tag_GetChildWhenOld);
        AchievementController.Instance.PoorFamilyBestChild(m_Player.tag_childOwnHundredMillion, m_Player.tag_aheadRich);
    }

    /// <summary>
    /// Raises at most one wealth counter and one reputation counter, choosing each by its highest
    /// band. Totals of 100,000,000 or more change no counter here, and totals below 1,000,000
    /// change none either. Reputation bands are 1000, 500, 60 and 1; for example, 600 raises
    /// wellKnownTime, and 0 or less raises nothing.
    /// </summary>
    LocalSelfJsonData AddFamilyData(LocalSelfJsonData ls)
    {
        long totalMoney = m_Player.GetTotalMoney();
        int reputation = m_Player.GetReputation();


        if (totalMoney >= 100000000)
        {

        }
        else if (totalMoney >= 10000000)
        {
            ls.multimillionaireTime++;//千万富翁
        }
        else if (totalMoney >= 1000000)
        {
            ls.millionaireTime++;//百万富翁
        }

        if (reputation >= 1000)
        {
            ls.LegendsTime++;//显赫之名
        }
        else if (reputation >= 500)
        {
            ls.wellKnownTime++;//声名鹊起
        }
        else if (reputation >= 60)
        {
            ls.littleFameTime++;//小有声望
        }
        else if (reputation >= 1)
        {
            ls.unknownTime++;//无名之辈
        }

        return ls;
    }

    /// <summary>
    /// Returns the player, controllers and this screen to a fresh-round state before the next game.
    /// The guide checks run near the end, so they see saved data that is already up to date.
    /// </summary>
    public void ResetData()
    {
        m_Player.tag_idleAbout = false;
        GameDataController._instance.m_OnHookController.CalExAddition();
        GameDataController._instance.m_BBC_FTradeController.ResetData();
        GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.HidePerson();
        StopQualifyingMusic();
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.tag_PlayFullGame = false;
        GameDataController._instance.nullFereWeight = 0;
        m_Player.tag_mustpregnant = false;
        m_Player.tag_resurgence = false;
        m_Player.tag_upChildrenCount = false;
        m_Player.tag_turnCoalToPetroleum = false;
        m_Player.tag_allowSealNotShow = false;
        m_Player.tag_upBallTeamIncomeRate = false;
        m_Player.tag_reduceXianPianChangFreezeTime = false;
        m_Player.gamblingRate = 0.0f;
        m_Player.industryRateOfReturn = 0;
        m_Player.increseRollFereRate = 1;
        ClearAllHintRecord();
        GameDataController._instance.tag_sellNotChooseGoods = true;
        m_ChallengeController.tag_openChallenge = false;
        m_ChallengeController.tag_fail = false;
        m_ChallengeController.RefreshUI();
        topController.tag_showChallenge = false;
        m_GameStartController.SetStartBtnEnable();
        txWatchMovie.text = LanguageController.GetText("tx_code_watchCinemaTip");
        GameProcessData.Instance.ResetAllData();
        tag_UpdateRecordPos = false;
        curRecordNum = -1;
        m_Player.tag_ShowGoodsMsgYear = true;
        tag_ShowAllRecordFinished = false;
        tag_DoubleClick = false;
        m_Player.blShow = true;
        m_Player.ResetReputation();
        m_Player.knapsackController.ResetData();
        m_Player.marriredTime = 0;
        m_Player.tag_starWithNothing = false;
        m_Player.tag_GetChildWhenOld = false;
        m_Player.tag_childOwnHundredMillion = false;
        m_Player.tag_aheadRich = false;
        m_Player.tag_SonAndDaughter = false;
        m_Player.tag_PoorFamilyBestChild = false;
        m_Player.tag_GodFavoredOne = false;
        m_Player.tag_TimesFigures = false;
        m_Player.m_KnapsackShowFere.ResetData();
        UIController.appointmentController.ResetData();
        m_Player.m_ChildController.ResetData();
        m_Player.paymentController.ClearPaymentTotalValues();
        m_Player.paymentController.tag_resetButtonUI = false;
        cdr.ResetRedPoint();
        cdrForPayment.ResetRedPoint();

        RectTransform rt = content.GetComponent<RectTransform>();
        // Moves the pivot back to top-left, undoing the bottom anchoring that OnGUI or
        // TypeTextLine may have applied.
        rt.pivot = new Vector2(0, 1);

        GameDataController.tag_GameTopLoadFinished = false;
        // Unity's Destroy takes effect at the end of the frame, so destroying children while
        // looping over the transform is allowed.
        foreach (Transform item in tfMenuTopItem)
        {
            Destroy(item.gameObject);
        }

        payment_Recreation_Gambling.ResetRoundNum();
        payment_Recreation_RollFere.ResetRoundNum();
        // The movie count starts at 5 again. The counter text below then shows "(5/5)".
        GameDataController.movieTime = 5;
        GameDataController.getPackRoomTime = 3;
        objBtnResearch.SetActive(false);

        cinema_count_Text.text = string.Format("({0}/5)", GameDataController.movieTime);

        m_BBCController.Reset();
        CheckScienceTreeGuid();
        CheckOnHookGuid();

        GameDataController.tag_onMain = true;

        // If the app was away, offline income for that time is added last, after the reset.
        if (GameDataController.tag_outside)
        {
            GameDataController._instance.m_OnHookController.m_OnHookOfflineIncome.GetOfflineIncomeForPause(GameDataController.time_outside);
        }
    }

    /// <summary>
    /// With no network, this closes the socket and sends nothing. Otherwise CommitData sends the
    /// data from a coroutine.
    /// </summary>
    public void SendMsgToServer(string name, int age, long money, int curIntegral)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没网");
            NetManager.instance.SocketQuit();
            return;
        }

        StartCoroutine(CommitData(name, age, money, curIntegral));
    }

    private IEnumerator CommitData(string name, int age, long money, int curIntegral)
    {
        // The coroutine ends without sending anything while the location is still unknown.
        if (LocationByIP.currentLocation == string.Empty)
        {
            yield break;
        }

        // Any exception while building or sending the payload is logged and closes the socket,
        // then is rethrown, which ends the coroutine.
        try
        {
            JsonData JD = new JsonData();
            JD["openid"] = GetGuestId();
            JD["name"] = name;
            JD["age"] = age;
            JD["money"] = money;
            JD["curIntegral"] = curIntegral;
            JD["province"] = LocationByIP.currentLocation;
            JD["plat"] = "android";
            NetManager.instance.SocketSend("report_user_data_qualifying_plat", JD);
        }
        catch (System.Exception e)
        {
            Debug.Log("SendMsgFail:" + e);
            NetManager.instance.SocketQuit();
            throw;
        }
    }

    /// <summary>
    /// On first use, stores the first 16 characters of a new GUID string, hyphens included, under
    /// "openid". Later calls return the same stored value.
    /// </summary>
    private string GetGuestId()
    {
        if (PlayerPrefs.GetString("openid") == string.Empty)
        {
            PlayerPrefs.SetString("openid", System.Guid.NewGuid().ToString().Substring(0, 16));
            PlayerPrefs.Save();
        }

        return PlayerPrefs.GetString("openid");
    }

    /// <summary>
    /// Uses the three-part code from GetRemarkCode as the key into the remark table.
    /// </summary>
    private string GetRemark()
    {
        string remarkCode = GetRemarkCode();
        return GameDataController.Remark_Content_Datas[remarkCode];
    }

    /// <summary>
    /// For money, health and reputation in turn, scans the thresholds from the last index down. The
    /// index becomes the position of the first threshold met plus 1, or 0 if none is met. The three
    /// indices are joined as a string; for example, money index 1, health index 2 and reputation
    /// index 0 give "120".
    /// </summary>
    private string GetRemarkCode()
    {
        int totalMoneyIndex = 0;
        int healthIndex = 0;
        int reputationIndex = 0;
        long totalMoney = m_Player.GetTotalMoney();
        int health = m_Player.GetHealth();
        int reputation = m_Player.GetReputation();

        for (int i = GameDataController.Remark_TotalMoney_Datas.Count - 1; i >= 0; i--)
        {
            if (totalMoney >= GameDataController.Remark_TotalMoney_Datas[i])
            {
                totalMoneyIndex = i + 1;
                break;
            }
        }

        for (int i = GameDataController.Remark_Health_Datas.Count - 1; i >= 0; i--)
        {
            if (health >= GameDataController.Remark_Health_Datas[i])
            {
                healthIndex = i + 1;
                break;
            }
        }

        for (int i = GameDataController.Remark_Reputation_Datas.Count - 1; i >= 0; i--)
        {
            if (reputation >= GameDataController.Remark_Reputation_Datas[i])
            {
                reputationIndex = i + 1;
                break;
            }
        }

        return string.Empty + totalMoneyIndex + healthIndex + reputationIndex;
    }

    //科技点
    private int GetSciencePoint()
    {
        long totalMoney = m_Player.GetTotalMoney();

        for (int i = GameDataController.ScienceTree_Point_Datas.Count - 1; i >= 0; i--)
        {
            if (totalMoney >= GameDataController.ScienceTree_Point_Datas[i].judgeValue)
            {
                return Convert.ToInt32(GameDataController.ScienceTree_Point_Datas[i].point * m_Player.rateForSciencePoint);
            }
        }

        return 0;
    }

    #region UI事件
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    //显示所有记录
    public void ShowAllRecord()
    {
        // Does nothing once the text is fully shown, so a double tap after TypeTextLine has ended
        // has no effect.
        if (!tag_ShowAllRecordFinished)
        {
            // Stopping a coroutine by its string name works here because TypeTextLine was started
            // with that same string.
            StopCoroutine("TypeTextLine");
            tag_ShowAllRecordFinished = true;
            // Continues right after the last line TypeTextLine printed, so no line appears twice.
            // The evaluation is set in full below, replacing any partly typed text.
            for (int i = curRecordNum + 1; i < recordList.Count; i++)
            {
                if (i == recordList.Count - 1)
                {
                    record_UI.text += recordList[i];
                }
                else
                {
                    record_UI.text += recordList[i] + "\n";
                }
            }
            evaluation_UI.text = evaluation;
            Share_Button.SetActive(true);
            switch (GameDataController._instance.m_UIController.mode)
            {
                case UIController.Mode.Normal:
                    Ok_Button.SetActive(true);
                    objBackToQualifying.SetActive(false);
                    break;
                case UIController.Mode.Qualifying:
                    Ok_Button.SetActive(false);
                    objBackToQualifying.SetActive(true);
                    break;
            }
            GameHintController._instance.ShowHintText();

            // The result is uploaded here in normal mode. In qualifying mode the settlement
            // controller's own sender is used instead.
            if (m_Player.blShow)
            {
                LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
                if (GameDataController._instance.m_UIController.mode == UIController.Mode.Normal)
                {
                    SendMsgToServer(ls.name, GameDataController.year, m_Player.gameOverMoney, ls.m_CurQualifyingMsg.curIntegral);
                }
                else if (GameDataController._instance.m_UIController.mode == UIController.Mode.Qualifying)
                {
                    GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.SendMsgToServer(ls.name, GameDataController.year, m_Player.gameOverMoney, ls.m_CurQualifyingMsg.curIntegral);
                }
            }
        }
    }
    #endregion

    #region 分享相关
    /// <summary>
    /// Prepares the layout for a share capture. It hides every button, makes the image taller and
    /// moves the evaluation lower. The content keeps its place according to its pivot: y -978 when
    /// bottom-anchored, otherwise y 0.
    /// </summary>
    public void BeforeShare()
    {
        objBackToQualifying.SetActive(false);
        objShareCoin.SetActive(false);
        Ok_Button.SetActive(false);
        Share_Button.SetActive(false);
        Evaluation_Obj.transform.localPosition = new Vector3(0, -804, 0);
        rt_ImgContent.sizeDelta = new Vector2(927f, 1142);
        RectTransform rt = content.GetComponent<RectTransform>();
        if (rt.pivot == new Vector2(0, 0))
        {
            content.localPosition = new Vector3(-464, -978, 0);
        }
        else
        {
            content.localPosition = new Vector3(-464, 0, 0);
        }
    }

    /// <summary>
    /// Undoes BeforeShare. It restores the mode's buttons, the 978 image height and the evaluation
    /// position.
    /// </summary>
    public void AfterShare()
    {
        if (GameDataController._instance.m_UIController.mode == UIController.Mode.Qualifying)
        {
            objBackToQualifying.SetActive(true);
            Ok_Button.SetActive(false);
        }
        else if (GameDataController._instance.m_UIController.mode == UIController.Mode.Normal)
        {
            objBackToQualifying.SetActive(false);
            Ok_Button.SetActive(true);
        }
        Share_Button.SetActive(true);
        rt_ImgContent.sizeDelta = new Vector2(927f, 978f);
        Evaluation_Obj.transform.localPosition = new Vector3(0, -636.5f, 0);
        RectTransform rt = content.GetComponent<RectTransform>();
        if (rt.pivot == new Vector2(0, 0))
        {
            content.localPosition = new Vector3(-464, -978, 0);
        }
        else
        {
            content.localPosition = new Vector3(-464, 0, 0);
        }
    }
    #endregion

    #region 科技树新手导航
    /// <summary>
    /// Runs each time the saved science-tree guide flag is unset. Only the science button is
    /// enabled and both guide animations play. Nothing in this method sets the flag.
    /// </summary>
    public void CheckScienceTreeGuid()
    {
        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        if (!ls.tag_scienceTreeGuid)
        {
            m_GameStartController.OnlySetScienceBtnON();
            //科技树冒泡Guid
            objScienceTreeGuid_out.SetActive(true);
            GameDataController._instance.m_ScienceTreeController.tag_showGuid = true;
            aniGuid_Science_out.Play("BuySkill");
            aniGuid_Science_in.Play("BuySkill");
        }
    }
    #endregion

    #region 挂机新手导航
    public void CheckOnHookGuid()
    {
        //如果忽略导航
        if (GameDataController._instance.m_OnHookController.tag_testIgnoreGuid)
        {
            return;
        }

        LocalSelfJsonData ls = PlayerPrfsTools.PlayData;
        // Counts lives that ended at 1,000,000 or more and compares the total with the unlock
        // requirement. The guide shows only if it has not already been completed.
        int lifeTime = ls.millionaireTime + ls.multimillionaireTime + ls.oneHundredMillion;
        if (lifeTime >= GameDataController._instance.m_OnHookController.GetUnlockPersonRequire() && !ls.tag_onHookGuid)
        {
            GameDataController._instance.m_OnHookController.HideBtnMaskLock();
            m_GameStartController.OnlySetOnHookBtnON();
            objOnHookGuid_out.SetActive(true);
            GameDataController._instance.m_OnHookController.tag_showGuid = true;
        }
    }
    #endregion

    public void ClearAllHintRecord()
    {
        GameHintController._instance.ClearHintRecord();
    }

    void CheckShowComment()
    {
    }
}

/// <summary>
/// A single shared instance is created on first access to Instance, and the private constructor
/// prevents others. It holds per-round counters and flags that start at true; ResetData restores
/// them through ResetAllData.
/// </summary>
public class GameProcessData
{
    #region 单例Begin
    static GameProcessData instance;

    private GameProcessData() { }

    public static GameProcessData Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameProcessData();
            }
            return instance;
        }
    }
    #endregion
    // 类成员变量，用于记录每种的数量
    public int createIndustryTimes;
    public int goToHospitalTimes;
    public int industyBankruptTimes;

    public bool blcreateIndustryTimes = true;
    public bool blgoToHospitalTimes = true;
    public bool blindustyBankruptTimes = true;

    public bool blOneMillion = true;
    public bool blRenowned = true;
    public bool blinfamy = true;
    public bool blredWhirlwind = true;
    public bool blyoungAndPromising = true;
    public bool blbeFamousLateInLife = true;
    public bool blcoalBoss = true;
    public bool bldisloyal = true;
    public bool blstarWithNothing = true;
    public bool blriskDanger = true;
    public bool blgoodManage = true;
    public bool blChinaChampion = true;
    public bool blPremierChampion = true;
    public bool blSerieAChampion = true;
    public bool blBundesligaChampion = true;
    public bool blLaLigaChampion = true;
    public bool blFrenchChampion = true;
    public bool blGoodStudentParents = true;
    public bool blSonAndDaughter = true;
    public bool blGodFavoredOne = true;
    public bool blTimesFigures = true;
    public bool blBoxofficeChampion = true;
    public bool blKingofrottentablets = true;
    public bool blArtist = true;

    /// <summary>
    /// Sets the same values the field initializers give: counters at 0 and every flag true.
    /// </summary>
    public void ResetAllData()
    {
        createIndustryTimes = 0;
        goToHospitalTimes = 0;
        industyBankruptTimes = 0;
        blcreateIndustryTimes = true;
        blgoToHospitalTimes = true;
        blindustyBankruptTimes = true;

        blOneMillion = true;
        blRenowned = true;
        blinfamy = true;
        blredWhirlwind = true;
        blyoungAndPromising = true;
        blbeFamousLateInLife = true;
        blcoalBoss = true;
        bldisloyal = true;
        blstarWithNothing = true;
        blriskDanger = true;
        blgoodManage = true;
        blChinaChampion = true;
        blPremierChampion = true;
        blSerieAChampion = true;
        blBundesligaChampion = true;
        blLaLigaChampion = true;
        blFrenchChampion = true;
        blGoodStudentParents = true;
        blSonAndDaughter = true;
        blGodFavoredOne = true;
        blTimesFigures = true;
        blBoxofficeChampion = true;
        blKingofrottentablets = true;
        blArtist = true;
    }
}
