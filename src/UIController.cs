/*
 * Drives the main game screen. Start runs a delayed setup that finds the shop, industry, pack,
 * player and guide objects by tag. OnClickBeginGame then resets the UI and the subsystems for a
 * new run and finally sets GameDataController.isGameStart, which gates the per-frame money,
 * health, reputation and year labels in Update. Each OnClickNextYear advances one game year, runs
 * the yearly updates in a fixed order and raises the two static appointment events. At the
 * player's maximum year it first shows the retirement choice and then ends the game through
 * GameOver. Other members unlock the BBC and challenge features at money thresholds, persist flags
 * through PlayerPrfsTools, and send ranking requests through NetManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using LitJson;

public class UIController : MonoBehaviour
{
    public delegate void DelAppointment();

    /// <summary>
    /// Static, so subscriptions are shared by every UIController and outlive any single instance;
    /// raised late in each normal year, after the money, industry and reputation updates.
    /// </summary>
    public static event DelAppointment AppointmentSpecialEventForEveryYear;

    /// <summary>
    /// Raised earlier in the year than AppointmentSpecialEventForEveryYear: right after the shop
    /// refresh and before the pack and industry totals are recomputed.
    /// </summary>
    public static event DelAppointment ExtraAppointmentEventForEveryYear;

    /// <summary>
    /// Activated in IEBeginGame only when mode is Qualifying.
    /// </summary>
    [Header("獲得礼物提示")]
    public GameObject objQualifyingMsg;
    public GameObject objAddMoney;

    /// <summary>
    /// Counts the TestSendMsgToServer calls that passed the network check.
    /// </summary>
    private int testSendCount;

    [Header("材料:資產顯示")]
    public Text money_UI;

    [Header("材料:年度總資產")]
    public Text totalMoney_UI;

    [Header("材料:年份顯示")]
    public Text yera_UI;

    [Header("材料:最大可存活年份顯示")]
    public Text maxYera_UI;

    [Header("材料:健康顯示")]
    public Text health_UI;


    [Header("材料:名譽顯示")]
    public Text reputation_UI;


    #region 材料:游戏界面UI状态

    [Header("游戏界面UI状态")]
    public GameObject ui_obj;
    public GameObject health_State_Obj;
    public GameObject ill_State_Obj;

    [Header("材料:遊戲界面UI状态生病")]
    public GameObject notAD_Obj;

    [Header("材料:開始遊戲界面")]
    public GameObject beginGame_UI;

    [Header("材料:離開遊戲界面")]
    public GameObject closeGame_UI;

    [Header("材料:遊戲結束界面")]
    public GameObject gameOver_UI;
    public GameObject beforeGameOver_UI;

    [Header("材料:身分狀態界面")]
    public IdentityController identityController;

    [Header("材料:頂部狀態界面")]
    public TopController topController;
    #endregion

    #region define variable
    private ShopController m_shop;

    [Header("材料:產業界面表層")]
    public GameObject objIndustryContent;
    public GameObject objIndustry;

    private IndustryController m_IndustryPanel;

    private PackControl m_PackController;
    private Player m_Player;
    /// <summary>
    /// Set when the retirement panel is shown at the maximum year. It is cleared only in Init and
    /// IEBeginGame, so the panel appears at most once per game.
    /// </summary>
    private bool ifChosead;

    [Header("材料:支出界面button预制体")]
    public GameObject payment_ItemButton_Prefab;

    [Header("材料:支出种类(医疗)")]
    public Payment_Treatment payment_Treatment;

    [Header("材料:支出种类(娱乐)")]
    public Payment_Recreation payment_Recreation;

    [Header("材料:支出种类(车辆)")]
    public Payment_Car payment_Car;

    [Header("材料:支出种类(房产)")]
    public Payment_DwellingHouse payment_DwellingHouse;

    [Header("材料:支出种类(慈善捐款)")]
    public Payment_Donation payment_Donation;

    [Header("材料:支出种类(彩蛋宠物)")]
    public Payment_EasterEgg payment_EasterEgg;

    [Header("材料:支出种类(竞技足球彩票)")]
    public Payment_Recreation_Gambling payment_Recreation_Gambling;

    [Header("材料:支出种类(翻牌)")]
    public Payment_Recreation_RollFere payment_Recreation_RollFere;

    [Header("材料:轮子研究按钮")]
    public GameObject objResearchBtn;
    #endregion

    #region 材料:支出红点界面
    [HideInInspector]
    public GameObject objRedPoint_Payment;
    [HideInInspector]
    public GameObject objRedPoint_Research;
    #endregion

    #region 材料:預約界面
    /// <summary>
    /// Static and assigned in Init from the Appointment child of ui_obj, so it is reachable without
    /// a reference to this component.
    /// </summary>
    public static AppointmentController appointmentController;
    #endregion

    #region 机遇轮子
    [HideInInspector]
    public DailyEventController dailyEventController;

    #endregion

    #region 科技树
    public ScienceTreeController scienceTreeController;

    #endregion

    #region 亲戚聚会
    public ClassmatesReunionController classmatesReunionController;
    #endregion

    #region 开启bbc
    public BBCController BBC_Controller;
    public GameObject BBC_Button;
    public GameObject objRedPoint_BBC;
    public GameObject BBC_Button_Animation;
    #endregion


    #region 开启挑战
    private Appointment_Ps_MaterialGirl ap_MaterialGirl;
    public GameObject ChallengeAnimation;
    #endregion

    private Appointment_Ps_ArtisticYoungPeople ap_ArtisticYoungPeople;

    [Header("結束遊戲界面按鈕")]
    public Button btn_DelayRetired;

    public Button btn_RetiredAD;

    #region 材料: lecture slides of BBC机构

    /// <summary>
    /// Becomes true the first time ShowBBC opens the panel; after that the panel opens whatever the
    /// current money is.
    /// </summary>
    private bool openBBC;

    /// <summary>
    /// Makes the 10,000,000 BBC hint appear only once per game; reset in IEBeginGame.
    /// </summary>
    private bool showBBC;

    /// <summary>
    /// Makes the 200,000,000 challenge hint appear only once per game; reset in IEBeginGame.
    /// </summary>
    public bool showChallenge;
    #endregion

    public FamilyInfluenceController m_FamilyInfluenceController;

    private GuidController m_guidController;

    private Animator m_moneyChangeAni;

    /// <summary>
    /// Money seen on the previous frame. Update plays the money animation only when the balance
    /// rises above it.
    /// </summary>
    private long current_Money;

    #region 挑战赛
    public ChallengeController m_ChallengeController;

    public GameObject objTopRedPoint;
    public GameObject objTopButton;
    public GameObject objChallengeButton;
    public Text txTopLocal;
    public GameObject objTopTitle;
    public GameObject objChanllegeTitle;

    #endregion

    public HeirloomSpecialEvent m_HeirloomSpecialEvent;

    #region keep age for 1 year
    [HideInInspector]
    public bool tag_keepAge = false;

    public GameObject objKeepAgeNextyear;

    #endregion

    [Header("传家宝背包按钮")]
    public Button btnKnapsackHeirloom;

    [Header("添加现金按钮")]
    public GameObject objDiamondBtn_AddMoney;

    [Header("添加现金按钮")]
    public GameObject objDiamondBtn_Retired;

    [Header("添加現金按鈕")]
    public GameObject objKnapsackTab_Heirloom;

    // mode==0 means default mode; mode==1 means qualifying mode
    [HideInInspector]
    public int mode;
    public static class Mode { public const int Normal = 0; public const int Qualifying = 1; }

    public bool temp1;


    // Use this for initialization
    private IEnumerator Init()
    {
        // Activates ui_obj before the tag lookups. FindGameObjectWithTag returns only active
        // objects, and appointmentController is read from a child of ui_obj.
        yield return new WaitForSeconds(2f);

        //Adjust game objects
        ui_obj.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        m_shop = GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>();

        m_IndustryPanel = GameObject.FindGameObjectWithTag("IndustryPanel").GetComponent<IndustryController>();

        m_PackController = GameObject.FindGameObjectWithTag("pack").GetComponent<PackControl>();

        m_Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        m_Player.StartInit();

        m_moneyChangeAni = money_UI.GetComponent<Animator>();

        gameOver_UI.GetComponent<GameOverUIController>().Init();

        m_guidController = GameObject.FindGameObjectWithTag("guidController").GetComponent<GuidController>();

        // Needs m_Player, which is found just above, because the items are registered on its
        // paymentController.
        PaymentControllerAddItem();

        appointmentController = ui_obj.transform.Find("Appointment").GetComponent<AppointmentController>();

        topController.Init();
        payment_EasterEgg.Init(m_Player);
        ifChosead = false;
        beforeGameOver_UI.SetActive(false);
        notAD_Obj.SetActive(false);

        // The BBC button listener is added only here, once per component, not on each new game.
        BBC_Button.GetComponent<Button>().onClick.AddListener(ShowBBC);

        StartCoroutine(NetManager.instance.InitSocket());  //Initialize the internet
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Init());
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing is refreshed until a game has started. IEBeginGame sets isGameStart only after
        // it assigns ap_ArtisticYoungPeople, which this block reads.
        if (m_Player && GameDataController.isGameStart)
        {
            long currentMoney = m_Player.money;
            // N0 adds group separators and no decimals, e.g. 1234567 shows as 1,234,567 in a
            // culture that groups with commas.
            money_UI.text = currentMoney.ToString("N0") + "";
            if (currentMoney > current_Money)
            {
                m_moneyChangeAni.Play("moneyChange");
            }
            current_Money = currentMoney;

            long totalMoney = m_Player.GetTotalMoney();
            totalMoney_UI.text = totalMoney.ToString("N0") + "";

            health_UI.text = m_Player.GetHealth() + "";

            reputation_UI.text = m_Player.GetReputation() + "";

            // While blYoung is set, both year labels are pinned to 18. Once it clears, the real
            // values are restored only if both labels still read 18, so the text is not rewritten
            // every frame.
            if (ap_ArtisticYoungPeople.blYoung)
            {
                if (yera_UI.text != "18" || maxYera_UI.text != "18")
                {
                    yera_UI.text = "18";
                    maxYera_UI.text = "18";
                }
            }
            else
            {
                if (yera_UI.text == "18" && maxYera_UI.text == "18")
                {
                    yera_UI.text = GameDataController.year + "";
                    maxYera_UI.text = m_Player.year_Max + "";
                }
            }
        }

    }

    //点击下一年
    public void OnClickNextYear()
    {
        // GetInt returns 0 when IsFirst_Record is missing, so the guide is closed on every year
        // click until that preference holds another value.
        if(PlayerPrefs.GetInt("IsFirst_Record", 0)==0)
        {
            m_guidController.closeGuid();
        }

        // At years 30, 45 and 60 a static interstitial-ad method is called through
        // AndroidJavaClass.
        if (GameDataController.year == 30 || GameDataController.year == 45 || GameDataController.year == 60)
        {
            AndroidJavaClass ajclass = new AndroidJavaClass("com.crazy.craft.Ads");
            ajclass.CallStatic("showInterstitial", "intervalnextyear");
        }
        // The first click at the maximum year shows the retirement panel instead of advancing: the
        // delay button if tag_deleteAD is set, else the ad button. Later clicks skip this block
        // because ifChosead is set. Example: year_Max 60 and year 60 show the panel. If
        // DelayRetired raises year_Max to 65, the year becomes 61 and play continues. Otherwise 61
        // exceeds 60 and the else branch below ends the game.
        if (GameDataController.year == m_Player.year_Max && !ifChosead && !tag_keepAge)
        {
            if (PlayerPrfsTools.PlayData.tag_deleteAD)
            {
                btn_DelayRetired.gameObject.SetActive(true);
                btn_RetiredAD.gameObject.SetActive(false);
            }
            else
            {
                btn_DelayRetired.gameObject.SetActive(false);
                btn_RetiredAD.gameObject.SetActive(true);
            }
            beforeGameOver_UI.SetActive(true);
            ifChosead = true;
            return;
        }

        // Keeping age uses up the flag and leaves the year unchanged, but every yearly update
        // below still runs.
        if (tag_keepAge)
        {
            tag_keepAge = false;
            GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.tag_keepAge = true;
            objKeepAgeNextyear.SetActive(false);
        }
        else
        {
            GameDataController.year++;
        }

        GameHintController._instance.Init();

        maxYera_UI.text = m_Player.year_Max + "";

        m_Player.UpdateLastTotalMoney();

        // Normal year. Income, BBC trade and industry totals are recomputed before the reputation,
        // child, BBC, challenge and achievement steps that read GetTotalMoney.
        if (GameDataController.year <= m_Player.year_Max)
        {
            m_Player.tag_idleAbout = false;
            m_HeirloomSpecialEvent.IdleAbout();

            m_Player.tag_ShowGoodsMsgYear = true;

            //每年触发传家宝事件（换位）
            m_HeirloomSpecialEvent.ActEveryYearEvent();

            // The challenge flags are cleared each year before its UI is refreshed.
            m_ChallengeController.tag_openChallenge = false;
            m_ChallengeController.tag_fail = false;
            m_ChallengeController.RefreshUI();

            m_Player.m_KnapsackShowFere.UpdateData();

            m_Player.m_ChildController.CheckPregnancy();
            m_Player.m_ChildController.NextYear();

            GameDataController._instance.GetCurrentItems();
            m_shop.UpdateShop();

            if (ExtraAppointmentEventForEveryYear != null)
            {
                ExtraAppointmentEventForEveryYear();
            }

            m_Player.UpdatePackTotalMoney();

            m_Player.UpdateAllIndustryIncom();
            GameDataController._instance.m_BBC_FTradeController.NextYear();
            BBC_Controller.UpdateBBCIncome();
            m_Player.UpdateAllIndustryBuyData();
            m_IndustryPanel.UpdateIndustryUI();
            m_Player.UpdateTotalIndustryMoney();

            BBC_Controller.UpdateNextYear();

            m_Player.TriggerReputationEvent();

            m_Player.UpdateCurrentTotalMoney();
            m_Player.IncreseReputationForHavingIndustry();
            m_Player.UpdateillTime();

            if (AppointmentSpecialEventForEveryYear != null)
            {
                AppointmentSpecialEventForEveryYear();
            }

            ap_MaterialGirl.CheckAppearCondition();

			//检查小孩年龄，如果大于等于22，需要大于工作
			if (!m_Player.m_ChildController.CanGrowUpAllChildren())
			{
				// Runs only when CanGrowUpAllChildren returns false, and passes the localized
				// message to BecomePoorestGrowUp.
				string strGrowUpChildMsg = LanguageController.GetText("tx_code_NoMoneyForChild");
				m_Player.m_ChildController.BecomePoorestGrowUp(strGrowUpChildMsg);
			}

            dailyEventController.TriggerDailyEvent();

            CheckClassmatesReunion();

            CheckBBC();

            CheckChallenge();

            GameHintController._instance.checkGuid = true;

            // One data object is read here, flagged for the industry guide when total money is at
            // least 1,000,000 (until FinishGuidIndustry records the guide as done), and then
            // saved.
            LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;

            if (!curPlayerData.tag_hasGuidIndustry && m_Player.GetTotalMoney() >= 1000000)
            {
                GameHintController._instance.tag_showGuidIndustry = true;
            }

            PlayerPrfsTools.Instance.SaveUserData(curPlayerData);

            GameHintController._instance.ShowHintText();


            // Uses the same 18-year rule as Update, so the labels do not flicker between this call
            // and the next frame.
            if (ap_ArtisticYoungPeople.blYoung)
            {
                yera_UI.text = "18";
                maxYera_UI.text = "18";
            }
            else
            {
                yera_UI.text = GameDataController.year + "";
                maxYera_UI.text = m_Player.year_Max + "";
            }
            //for achievement
			if (!GameDataController.isill)
            {
                AchievementController.Instance.YoungAndPromising(GameDataController.year, m_Player.GetTotalMoney());
                AchievementController.Instance.BeFamousLateInLife(GameDataController.year, m_Player.GetTotalMoney());
            }

            m_Player.SetYearCount();
            m_Player.ClearListItemName();

            m_Player.RecordByTotalMoney();
            
            CheckPoorFamilyBestChildCondition();

			m_Player.ShowIdleAboutIcon();

            // In qualifying mode its controller advances too, after all other yearly steps.
            if (mode == Mode.Qualifying)
            {
                GameDataController._instance.m_QualifyingController.NextYear();
            }
 
        }
        else
        {
            // Pulls the year back after the increment passed year_Max, e.g. 61 back to 60.
            // GameOver then sees year equal to year_Max and sets tag_PlayFullGame.
            GameDataController.year = m_Player.year_Max;//以免超出

            if (ap_ArtisticYoungPeople.blYoung)
            {
                yera_UI.text = "18";
                maxYera_UI.text = "18";
            }
            else
            {
                yera_UI.text = m_Player.year_Max + "";
                maxYera_UI.text = m_Player.year_Max + "";
            }

            // In qualifying mode the game keeps going until CheckAllRetireAge returns true.
            if (mode == Mode.Qualifying && !GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.CheckAllRetireAge())
            {
                return;
            }

            GameOver();
        }
    }

    //点击开始游戏
    public void OnClickBeginGame(bool ifUseScienceTree)
    {
        // The ad preload and the temp1 reset happen even when the method returns early because
        // local data is not yet initialized.
        ADManager._instance.PerLoadAD(ADType.GameAD);

        temp1 = false;
        if (!GameDataController.tag_LocalSelfDataInit)
        {
            return;
        }

        GameDataController.tag_onMain = false;

        StartCoroutine(IEBeginGame(ifUseScienceTree));
    }

    IEnumerator IEBeginGame(bool ifUseScienceTree)
    {
        // Waits one frame before resetting the UI for the new game.
        yield return null;

        objAddMoney.SetActive(true);

        HideDiamondBtn();

        objTopTitle.SetActive(true);
        objChanllegeTitle.SetActive(false);

        txTopLocal.text = "本地榜";
        objTopRedPoint.SetActive(false);
        objTopButton.SetActive(true);
        objChallengeButton.SetActive(false);

        scienceTreeController.CreateTree();

        // Clears the per-game flags for the retirement panel and for the BBC and challenge
        // unlocks.
        ifChosead = false;

        openBBC = false;
        showBBC = false;
        showChallenge = false;

        objIndustry.transform.localScale = new Vector3(1f, 1f, 1f);
        objIndustry.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.1f);
        //产业icon 初始状态
        float iconHeight = 0;
        // With iconHeight 0 this puts the industry content at its local origin.
        objIndustryContent.transform.localPosition = new Vector3(0, -iconHeight, 0);

        GameDataController.tag_MenuTopLoadFinished = false;

        // GameDataController is initialized before the heirloom, family-influence and item steps
        // and before m_Player.Init, in this order.
        GameDataController._instance.init();

        m_HeirloomSpecialEvent.Init();

        #region FamilyInfluence
        m_FamilyInfluenceController.SetItemSpecialEvent();

        m_FamilyInfluenceController.ActItemSpecialEvent();

        #endregion

        //物资家族
        GameDataController._instance.UpdateItemMidDatas();
        GameDataController._instance.GetCurrentItems();

        //player UI reset
        ButtonController._instance.OpenAllButton();

        //qualifying---fere
        GameDataController._instance.m_OnHookController.UnlockFere(); 


        // Player is reset before identity, shop, industry and payment setup, which follow and use
        // its state.
        m_Player.Init();

        identityController.Init(m_Player.GetIdentity());

        yield return new WaitForSeconds(0.1f);

        m_shop.UpdateShop();

        m_IndustryPanel.UpdateIndustryPanel();

        PaymentControllerInit();

        m_Player.paymentController.SetButton(payment_ItemButton_Prefab);

        appointmentController.Init();
        dailyEventController.Init();

        appointmentController.SetPersonItem();

        m_HeirloomSpecialEvent.GetOneMoreFere();

        m_HeirloomSpecialEvent.Goodluck();
        m_HeirloomSpecialEvent.IdleAbout();

        // The two appointment persons are read by keys 2002 and 2006 after
        // appointmentController.Init; the as casts give null if a stored object is of another
        // type.
        ap_MaterialGirl = GameDataController.Appointment_Persons_Datas[2002] as Appointment_Ps_MaterialGirl;
        ap_ArtisticYoungPeople = GameDataController.Appointment_Persons_Datas[2006] as Appointment_Ps_ArtisticYoungPeople;

        payment_Recreation_Gambling.SetData();

        payment_Recreation_RollFere.SetData();

        classmatesReunionController.Init();

        m_HeirloomSpecialEvent.FixedEvent();


        yield return new WaitForSeconds(0.1f);

        m_Player.knapsackController.KnapsackItemOnlyLeaveFirst();

        yera_UI.text = GameDataController.year + "";

        // The science tree is applied only when the caller asks for it.
        if (ifUseScienceTree)
        {
            scienceTreeController.ActScienceTree();
        }

        maxYera_UI.text = m_Player.year_Max + "";

        m_Player.RecordByTotalMoney();
        // Seeds current_Money so Update does not animate the starting balance as a gain.
        current_Money = m_Player.money;

        // The challenge controller is initialized only while its tag_init is false.
        if (!m_ChallengeController.tag_init)
        {
            m_ChallengeController.Init();
        }

        if (mode == Mode.Qualifying)
        {
            objQualifyingMsg.SetActive(true);
            GameDataController._instance.m_QualifyingController.InitMsg();
        }

        // From here Update starts refreshing the labels; the BBC controller is set up after one
        // more 0.1 s wait.
        GameDataController.isGameStart = true;

        yield return new WaitForSeconds(0.1f);
        BBC_Controller.Init(m_Player);

        GameHintController._instance.BBCHint_Init();
    }
    
    /// <summary>
    /// Ends the game early with the same steps as GameOver, but without the year check that sets
    /// tag_PlayFullGame.
    /// </summary>
    public void AheadRetired()
    {
        m_Player.gameOverMoney = m_Player.GetTotalMoney();
        GameDataController._instance.GameOver();
        GameDataController._instance.m_GameOverUIController.SetGameoverMsg();
        BBC_Button.SetActive(false);
        objRedPoint_BBC.SetActive(false);
        ButtonController._instance.CloseAllButton();
        m_PackController.DestroyItems();
    }

    //游戏结束
    public void GameOver()
    {
        // The final total is stored before GameDataController.GameOver runs.
        m_Player.gameOverMoney = m_Player.GetTotalMoney();
        GameDataController._instance.GameOver();

        if (GameDataController.year == m_Player.year_Max)
        {
            GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.tag_PlayFullGame = true;
        }
        GameDataController._instance.m_GameOverUIController.SetGameoverMsg();

        BBC_Button.SetActive(false);
        objRedPoint_BBC.SetActive(false);
        ButtonController._instance.CloseAllButton();

        m_PackController.DestroyItems();
    }

    public void NotAD()
    {
        notAD_Obj.SetActive(true);
    }

    /// <summary>
    /// Advances the year first, then hides the panel that NotAD showed.
    /// </summary>
    public void HasAD()
    {
        OnClickNextYear();
        notAD_Obj.SetActive(false);
    }

    //下面是支出界面方式更改===============================================

    private void PaymentControllerAddItem()
    {
        m_Player.paymentController.AddPaymentItem(payment_Recreation);
        m_Player.paymentController.AddPaymentItem(payment_Car);
        m_Player.paymentController.AddPaymentItem(payment_DwellingHouse);
        m_Player.paymentController.AddPaymentItem(payment_Donation);
        m_Player.paymentController.AddPaymentItem(payment_Treatment);
    }

    private void PaymentControllerInit()
    {
        m_Player.paymentController.Init();
    }

    //亲戚聚会
    private void CheckClassmatesReunion()
    {
        bool isCheck = false;
        if (!isCheck)
        {
            if (GameDataController.year != 20 && GameDataController.year % 10 == 0)
            {
                GameHintController._instance.ShowClassmatesReunion();
            }
        }
        else
        {
            GameHintController._instance.ShowClassmatesReunion();
        }
    }

    /// <summary>
    /// Persisting this flag stops the yearly check from setting tag_showGuidIndustry again.
    /// </summary>
    public void FinishGuidIndustry()
    {
        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;
        curPlayerData.tag_hasGuidIndustry = true;
        PlayerPrfsTools.Instance.SaveUserData(curPlayerData);
    }

    //延退
    public void DelayRetired()
    {
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (player != null)
        {
            player.AddMaxYear(5);
        }
        OnClickNextYear();
    }

    /// <summary>
    /// At a total of 10,000,000 or more the BBC hint appears once, unless the BBC button is already
    /// active.
    /// </summary>
    private void CheckBBC()
    {
        if (m_Player.GetTotalMoney() >= 10000000 && !BBC_Button.activeSelf && !showBBC)
        {
            showBBC = true;
            GameHintController._instance.ShowStartBBCEventHint(LanguageController.GetText("tx_code_hearBBCTip"), BBCHint.BBC_ShowAnimation);
        }

        // From 100,000,000 the red point is shown again every year until the panel has been opened
        // once.
        if(m_Player.GetTotalMoney() >= 100000000 && !openBBC)
        {
            objRedPoint_BBC.SetActive(true);
        }
    }
    /// <summary>
    /// Shows the challenge hint once per game when total money reaches 200,000,000.
    /// </summary>
    private void CheckChallenge()
    {
        if (m_Player.GetTotalMoney() >= 200000000 && !showChallenge)
        {
            showChallenge = true;
            GameHintController._instance.ShowStartChallengeEventHint(LanguageController.GetText("tx_code_hearChallengeTip"));
        }
    }

    public void PlayShowBBCAnimation()
    {
        BBC_Button_Animation.SetActive(true);
        BBC_Button_Animation.GetComponent<Animator>().Play("BBC_Button");
        objRedPoint_BBC.SetActive(true);
    }

    public void PlayShowChallengeAnimation()
    {
        ChallengeAnimation.SetActive(true);
        ChallengeAnimation.GetComponent<Animator>().Play("Challenge_Button");
    }

    /// <summary>
    /// Opens the BBC panel if it was opened before or total money is at least 100,000,000;
    /// otherwise it shows a localized hint.
    /// </summary>
    void ShowBBC()
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        objRedPoint_BBC.SetActive(false);
        if (openBBC || m_Player.GetTotalMoney()>=100000000)
        {
            BBC_Controller.ShowObj(true);
            openBBC = true;
        }
        else
        {
            GameHintController._instance.ShowOtherInformEventHint(LanguageController.GetText("tx_code_cantEnterBBCTip"), true, false, false, HintType_Other.Common);
            GameHintController._instance.ShowHintText();
        }
    }

    /// <summary>
    /// When the richest child holds at least 100,000,000, the flag is set and the method returns
    /// before the 2,000,000 check, so tag_aheadRich is not set on that call.
    /// </summary>
    void CheckPoorFamilyBestChildCondition()
    {
        long bestChildAsset = m_Player.m_ChildController.GetHighestChildAsset();
        long totalMoney = m_Player.GetTotalMoney();

        if (bestChildAsset >= 100000000)
        {
            m_Player.tag_childOwnHundredMillion = true;
            if (m_Player.tag_childOwnHundredMillion)
            {
                return;
            }
        }

        if (totalMoney >= 2000000)
        {
            m_Player.tag_aheadRich = true;
        }
    }

    /// <summary>
    /// 传家宝背包按钮
    /// </summary>
    void SetKnapsackBtn()
    {
        // The heirloom button is visible only while a current treasure exists.
        if (GameDataController._instance.m_HeirloomCtrl.curTreasure != null)
        {
            btnKnapsackHeirloom.gameObject.SetActive(true);
        }
        else
        {
            btnKnapsackHeirloom.gameObject.SetActive(false);
        }
    }

    void HideDiamondBtn()
    {
        // The two diamond buttons show only when tag_TestIOS is set; the heirloom tab shows in
        // both cases.
        if (!GameDataController._instance.tag_TestIOS)
        {
            objDiamondBtn_AddMoney.SetActive(false);
            objDiamondBtn_Retired.SetActive(false);

            objKnapsackTab_Heirloom.SetActive(true);
        }
        else
        {
            objDiamondBtn_AddMoney.SetActive(true);
            objDiamondBtn_Retired.SetActive(true);

            objKnapsackTab_Heirloom.SetActive(true);
        }
    }

    /// <summary>
    /// Persisting tag_deleteAD = true makes OnClickNextYear offer the delay-retirement button
    /// instead of the ad button at the maximum year.
    /// </summary>
    public void TestDeleteAD()
    {
        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;
        curPlayerData.tag_deleteAD = true;
        PlayerPrfsTools.Instance.SaveUserData(curPlayerData);
            
    }

    public void TestAddAD()
    {
        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;
        curPlayerData.tag_deleteAD = false;
        PlayerPrfsTools.Instance.SaveUserData(curPlayerData);
    }

    /// <summary>
    /// Num is an int added to the long money balance; TestReduceMoney subtracts the same way.
    /// </summary>
    public void TestAddMoney(int Num = 10000000)
    {
        m_Player.money += Num;
    }

    public void TestReduceMoney(int Num = 10000)
    {
        m_Player.money -= Num;
    }

    /// <summary>
    /// When offline it logs, closes the socket and returns; otherwise it only reads the saved data
    /// and increments testSendCount.
    /// </summary>
    public void TestSendMsgToServer()
    {
        // 判断网络状态是否可用，不可用则退出
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没网");
            NetManager.instance.SocketQuit();
            return;
        }

        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;

        testSendCount++;
    }
    
    public void TestGetMsgFromServer()
    {
        // 判断网络状态是否可用，不可用则退出
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没网");
            NetManager.instance.SocketQuit();
            return;
        }
        StartCoroutine(GetRankListData());
    }

    /// <summary>
    /// Waits for socket setup and one more second, then sends the rank-list request with an empty
    /// JSON body only if the socket reports it is initialized.
    /// </summary>
    IEnumerator GetRankListData()
    {
        yield return StartCoroutine(NetManager.instance.InitSocket());
        yield return new WaitForSeconds(1.0f);
        
        if (NetManager.instance.ifIsInit())
        {
            JsonData sendJson = new JsonData();

            NetManager.instance.SocketSend("get_user_ranklist", sendJson);
        }
    }

    //上传数据到排行榜
    IEnumerator CommitData(string name, int age, long money)
    {
        if (LocationByIP.currentLocation == string.Empty)
        {
            StartCoroutine(LocationByIP.instance.GetPlayerLocal());
            yield break;
        }

        if (!NetManager.instance.ifIsInit())
        {
            yield return StartCoroutine(NetManager.instance.InitSocket());
        }

        try
        {
            JsonData sendJson = new JsonData();
            sendJson["openid"] = GetGuestId();
            sendJson["name"] = name;
            sendJson["age"] = age;
            sendJson["money"] = money;
            sendJson["province"] = LocationByIP.currentLocation;

            NetManager.instance.SocketSend("report_user_data", sendJson);
        }
        catch (Exception e)
        {
            Debug.Log("SendMsgFail:" + e);
            NetManager.instance.SocketQuit();
            throw;
        }
    }

    /// <summary>
    /// Creates the id once and saves it in PlayerPrefs, so later sessions reuse it. It is the first
    /// 16 characters of a hyphenated GUID string: 8 hex digits, a hyphen, 4 hex digits, a hyphen,
    /// then 2 hex digits.
    /// </summary>
    string GetGuestId()
    {
        if (PlayerPrefs.GetString("openid") == string.Empty)
        {
            PlayerPrefs.SetString("openid", (System.Guid.NewGuid()).ToString().Substring(0, 16));
            PlayerPrefs.Save();
        }
        return PlayerPrefs.GetString("openid");
    }

    /// <summary>
    /// Changes curIntegral by num and refreshes the local qualifying display;
    /// Test_SubQualifyingIntegral subtracts the same way.
    /// </summary>
    public void Test_AddQualifyingIntegral(int num)
    {
        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;
        PlayerPrfsTools.Instance.SaveUserData(curPlayerData);

        GameDataController._instance.m_QualifyingController.curIntegral +=num;
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
    }

    public void Test_SubQualifyingIntegral(int num)
    {
        LocalSelfJsonData curPlayerData = PlayerPrfsTools.PlayData;
        GameDataController._instance.m_QualifyingController.curIntegral -=num;
        PlayerPrfsTools.Instance.SaveUserData(curPlayerData);
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
    }
}
