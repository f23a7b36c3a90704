/*
 * Drives the title menu. On enable it makes sure default saved data exists, loads the player
 * record, restores the sound flag, and shows or hides menu controls by platform flag and language.
 * Start reads the first-run flag and fetches remote version and about text. It also starts a
 * once-a-second loop that resets daily counters and refreshes the ad reward labels, then applies
 * the first-run button locks. Starting a normal or qualifying run, or opening most panels, first
 * passes through CheckName, which opens the name panel while the saved name is empty. Player state
 * lives in PlayerPrfsTools.PlayData and is written back through SaveUserData after each change.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// A MonoBehaviour whose public fields are scene references set in the Inspector; the public
/// methods act on them.
/// </summary>
public class GameStrartController : MonoBehaviour
{
    //资源库引用
    [Header("-背景")]
    public Image gameBg;
    /// <summary>
    /// Sprites swapped into gameBg: StartNormalGame uses the first and StartQualifying the second.
    /// </summary>
    public Sprite normalGameBg;
    public Sprite qualifyingGameBg;
    [Header("-资格赛边角")]
    public Image qualifyingCornerLeftUp;    //边角图片们
    public Image qualifyingCornerLeftDown;
    public Image qualifyingCornerRightUp;
    public Image qualifyingCornerRightDown;


    //是否跳过第一次介绍

    public bool tag_jumpFirstGuid;

    /// <summary>
    /// cover_UI is hidden by HideCover; introduce_UI holds the TextController and Animator that
    /// StartGame drives, and stays visible only while isFirst is 0.
    /// </summary>
    [Header("-遮罩遮罩")]
    public GameObject cover_UI;
    public GameObject introduce_UI;
    [Header("-界面按钮及控制界面的显示")]


    public Button btnStart;
    public Button btnStart_qualifying;
    public Button btnSummary;
    public Button btnAchievement;
    public Button btnCommercialMyth;
    public Button btnTop;

    public Button btnScienceTree;
    public Button btnRecommend;
    /// <summary>
    /// Red-dot marker that RefreshScienceButton shows when the saved points cover at least one
    /// science tree upgrade.
    /// </summary>
    public GameObject tip_ScienceTree;
    public Button btnShare;

    public Button btnAbout;
    public Button btnStartStore;
    public Button btnStoreDiamond;
    public Button btnStoreTalent;
    public Button btnWatchADGetTalent;

    public GameObject objSciencePoint;

    /// <summary>
    /// Name-entry panel opened by CheckName while the saved name is empty; objSetNameFinish
    /// replaces it once InputFieldEnterEvent accepts a name.
    /// </summary>
    public GameObject objSetName;
    public GameObject objSetNameFinish;
    public InputField infSetName;

    public GameObject objSummary;    //显示面板
    public GameObject objAchievement;
    public GameObject objScienceTree;
    public GameObject objSetting;
    public GameObject objRewriteName;   //重写名字
    public GameObject objRewriteNameFinish; //显示完成
    public GameObject objConfirmUseScienceTree; //确认启用科技树
    public InputField infRewriteName;
    public Button btnSound;
    public GameObject objMenuTop;


    /// <summary>
    /// All three labels receive the same reward text from CheckShareTime each second.
    /// </summary>
    public Text txWatchADGetSciencePoint;
    public Text txWatchADGetSciencePoint1;
    public Text txWatchADGetSciencePoint2;

    [Header("-商城入口")]
    public GameObject guidTouch_Obj;

    public ScienceTreeController scienceTreeController;
    /// <summary>
    /// Hint panel; SetStartBtnUnenable fills txHint with the reset notice before showing it.
    /// </summary>
    public GameObject objHint;

    public Text txHint;
    public GameObject objStore;

    public Animator ani;

    public Image img_Sound;
    public Sprite sp_SoundOn;
    public Sprite sp_SoundOff;

    /// <summary>
    /// Hidden by BtnStartGame with the rest of the menu and shown again in OnEnable.
    /// </summary>
    public Image img_brige;

    /// <summary>
    /// The Image on this same object, fetched in Awake so OnEnable can turn it on and HideImage can
    /// turn it off.
    /// </summary>
    private Image coverImg;

    public Text txPoint;
    public Text txDiamond;

    public GameObject objDiamond;
    public GameObject objTalent;
    public GameObject objWatchADGetTalent;
    public GameObject objScienceTreeTab_Heirloom;
    public GameObject objNormalIdentity;

    /// <summary>
    /// Shown only in qualifying mode; its sprite comes from the current qualifying level in
    /// SetQualfyingCorner.
    /// </summary>
    public Image qualifyingMsgTip;
    /// <summary>
    /// Text on the early-retirement panel, switched per mode by StartNormalGame and
    /// StartQualifying.
    /// </summary>
    public Text txAheadRetired;


    private void Awake()
    {
        //装载动画组件
        coverImg = this.gameObject.GetComponent<Image>();
    }



    private void OnEnable()
    {
        // GetInstance is called before FileController.instance is read further down.
        FileController.GetInstance();
        // Must run before any PlayData read: it writes a default record when none is stored and
        // then loads the player record.
        CheckDefaultData();

        //调用本地数据
        if (PlayerPrfsTools.PlayData.tag_Sound)
        {
            GameSoundController._instance.ifplaySound = true;
        }
        else
        {
            GameSoundController._instance.ifplaySound = false;
        }
        // Resets the animation state that BtnStartGame switches to "cover", and re-enables
        // coverImg, which HideImage turns off.
        ani.Play("coverDefault");

        coverImg.enabled = true;

        // Restores every menu button that BtnStartGame hides; the recommend button stays hidden.
        this.btnStart_qualifying.gameObject.SetActive(true);
        this.btnStart.gameObject.SetActive(true);
        this.btnSummary.gameObject.SetActive(true);
        this.btnAchievement.gameObject.SetActive(true);
        this.btnCommercialMyth.gameObject.SetActive(true);
        this.btnTop.gameObject.SetActive(true);
        this.btnScienceTree.gameObject.SetActive(true);
        this.btnSound.gameObject.SetActive(true);
        this.btnRecommend.gameObject.SetActive(false);
        img_brige.gameObject.SetActive(true);

        btnWatchADGetTalent.gameObject.SetActive(true);
        objWatchADGetTalent.SetActive(true);
        objTalent.SetActive(true);
        // With tag_TestIOS false, the diamond counter and talent store button are hidden; with it
        // true, both store buttons and the counter are shown. The heirloom tab is shown either
        // way.
        if (!GameDataController._instance.tag_TestIOS)
        {
            objDiamond.SetActive(false);
            this.btnStoreTalent.gameObject.SetActive(false);
            objScienceTreeTab_Heirloom.SetActive(true);
        }
        else
        {
            objDiamond.SetActive(true);
            this.btnStoreDiamond.gameObject.SetActive(true);
            this.btnStoreTalent.gameObject.SetActive(true);
            objScienceTreeTab_Heirloom.SetActive(true);
        }






        //安卓版关于，分享切换  1中国-关于  2台湾-分享
        if (FileController.instance.languageType == LanguageType.SimpleChinese)
        {
            // Simplified Chinese shows About and hides Share, and Traditional Chinese does the
            // reverse; any other language leaves both as they were.
            this.btnAbout.gameObject.SetActive(true);
            this.btnShare.gameObject.SetActive(false);
        }
        else if (FileController.instance.languageType == LanguageType.ChineseTraditional)
        {
            this.btnAbout.gameObject.SetActive(false);
            this.btnShare.gameObject.SetActive(true);
        }


        this.objSciencePoint.SetActive(true);
        // HideStore repeats the non-iOS hiding above; the two counters are then filled from
        // PlayData.
        HideStore();
        ShowSciencePoint();
        ShowDiamond();





    }

    private void Start()
    {

        // Starts both downloads in the background; the menu does not wait for them.
        LoadVersion();
        //判断第一次是否进入游戏
        isFirst = PlayerPrefs.GetInt("IsFirst_Record", 0);

        //判断是第一次进入
        guidTouch_Obj.SetActive(false);

        // A stored 1 means the intro was already seen, so its panel stays hidden. A 0, also the
        // default when the key is missing, leaves the panel for StartGame.
        if (isFirst == 1)
        {
            introduce_UI.SetActive(false);

        }

        // Checks for a new day once per second through CheckShareTime.
        StartCoroutine(IECheckShareTime());

        // Must follow the isFirst read above, because SetStartBtnEnable decides the first-run
        // locks from it.
        SetStartBtnEnable();
    }


    private void Update()
    {

    }


    /// <summary>
    /// Endless loop: each tick waits one second, then calls CheckShareTime, so a date change is
    /// picked up within a second while this object is active.
    /// </summary>
    private IEnumerator IECheckShareTime()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            CheckShareTime();
        }

    }

    #region 启动动画
    //第一个:隐藏遮罩层cover_UI
    private void HideCover()
    {
        cover_UI.SetActive(false);
    }



    //第二个:启动TextController 文字动画开始并获取是否播放过
    private IEnumerator StartGame()
    {
        // Waits one second and plays the intro text only on first entry. It then polls every half
        // second until TextController reports the end; later entries skip the wait.
        yield return new WaitForSeconds(1f);
        TextController textController = introduce_UI.GetComponent<TextController>();

        if (isFirst == 0)
        {
            textController.StartTextShow();
        }

        //等待 (介绍文字只在第一次进入时播放)
        while (isFirst == 0 && !textController.IsEnd())
        {
            yield return new WaitForSeconds(0.5f);
        }

        // The hide animation runs in every case. The one-second wait lets it play before the intro
        // panel, and then the parent object holding this menu, are deactivated.
        introduce_UI.GetComponent<Animator>().SetBool("isHide", true);
        yield return new WaitForSeconds(1f);
        if (isFirst == 0)
        {
            introduce_UI.SetActive(false);
        }
        // Hides the whole menu through its parent; OnEnable rebuilds its buttons when it is shown
        // again.
        transform.parent.gameObject.SetActive(false);

        // Marks the intro as seen in this field only.
        isFirst = 1;

        yield return null;
    }



    //第三个:遮罩图片设置为false
    private void HideImage()
    {
        coverImg.enabled = false;
    }
    #endregion

    //按钮点击调用的方法
    public void test()
    {
        // Entry point that starts the StartGame intro sequence.
        StartCoroutine(StartGame());
    }

    public void StartNormalGame()
    {
        var data = PlayerPrfsTools.PlayData;

        SetQualfyingCorner(false); //关闭资格赛边角

        //背景切换正常背景
        gameBg.sprite = normalGameBg;


        // The UI controller mode selects normal play, and the identity panel and qualifying tip
        // are switched to match.
        GameDataController._instance.m_UIController.mode = UIController.Mode.Normal;
        objNormalIdentity.SetActive(true);
        qualifyingMsgTip.gameObject.SetActive(false);

        // This hides the menu only when a name is set. Otherwise CheckName opens the name panel
        // instead and the run does not begin.
        BtnStartGame();     //逻辑关闭 等待结束逻辑直接到ui界面
        if (data.name == string.Empty)
        {
            return;
        }
        GameDataController._instance.m_UIController.OnClickBeginGame(true);


        //未通过面板内文字切换
        string template = LanguageController.GetText("tx_ui_earlyOver");
        // Sets the early-retirement panel text for normal mode; StartQualifying sets a qualifying
        // warning there instead.
        txAheadRetired.text = string.Format(template);
    }

    public void StartQualifying()
    {
        // Resets the qualifying message display. SetQualfyingCorner then reads the current level,
        // so curLv must already be set when this runs.
        GameDataController._instance.m_QualifyingController.m_QualifyingMsgController.ShowMsg_Default();
        SetQualfyingCorner(true);  //启用资格赛边角

        //背景切换资格赛背景
        gameBg.sprite = qualifyingGameBg;

        // Mode, background and panels are switched before the name check, so they stay switched
        // even when the name panel opens instead.
        GameDataController._instance.m_UIController.mode = UIController.Mode.Qualifying;
        objNormalIdentity.SetActive(false);

        qualifyingMsgTip.gameObject.SetActive(true);

        BtnStartGame();     //逻辑关闭 等待结束逻辑直接到ui界面
        // Without a name CheckName opens the name panel: no points are taken and the run does not
        // begin.
        if (PlayerPrfsTools.PlayData.name == string.Empty)
        {
            return;
        }

        //开始资格赛时直接扣除积分
        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.SubIntegralOnStarting();

        // Reached only after the entry points were deducted above.
        GameDataController._instance.m_UIController.OnClickBeginGame(true);


        //未通过面板内文字切换
        string template = LanguageController.GetText("tx_code_QualifyingAheadOfScheduleWarning");
        txAheadRetired.text = string.Format(template);
    }


    //资格赛边角设置
    private void SetQualfyingCorner(bool tag_show)
    {
        // All four corners follow tag_show; when hiding, the method returns before touching any
        // level data.
        qualifyingCornerLeftUp.gameObject.SetActive(tag_show); 
        qualifyingCornerLeftDown.gameObject.SetActive(tag_show);
        qualifyingCornerRightUp.gameObject.SetActive(tag_show);
        qualifyingCornerRightDown.gameObject.SetActive(tag_show);

        if (!tag_show)
            return;

        //取出当前资格赛对应的数据
        string msgTipTitleName = GameDataController._instance.m_QualifyingController.curLv.fatherLevel.msgTitleTableName;
        // Every sprite key comes from the current level's parent entry and is looked up in the
        // qualifying icon dictionary: one for the message tip and one per corner.
        qualifyingMsgTip.sprite = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[msgTipTitleName];


        string str_LU = GameDataController._instance.m_QualifyingController.curLv.fatherLevel.bgNameLU;
        string str_LD = GameDataController._instance.m_QualifyingController.curLv.fatherLevel.bgNameLD;
        string str_RU = GameDataController._instance.m_QualifyingController.curLv.fatherLevel.bgNameRU;
        string str_RD = GameDataController._instance.m_QualifyingController.curLv.fatherLevel.bgNameRD;

        Sprite sp_LU = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[str_LU];
        Sprite sp_LD = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[str_LD];
        Sprite sp_RU = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[str_RU];
        Sprite sp_RD = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[str_RD];

        qualifyingCornerLeftUp.sprite = sp_LU;
        qualifyingCornerLeftDown.sprite = sp_LD;
        qualifyingCornerRightUp.sprite = sp_RU;
        qualifyingCornerRightDown.sprite = sp_RD;

    }


    //开始游戏--按钮点击事件
    public void BtnStartGame()
    {
        // With no saved name, CheckName opens the name panel and this method changes nothing else.
        if (CheckName())
        {

            //播放动画
            ani.Play("cover");

            // Hides every menu control, including the confirm panel and guide pointer, leaving
            // only the cover animation; OnEnable restores them.
            this.btnStart.gameObject.SetActive(false);
            this.btnStart_qualifying.gameObject.SetActive(false);
            this.btnRecommend.gameObject.SetActive(false);

            this.btnSummary.gameObject.SetActive(false);
            this.btnAchievement.gameObject.SetActive(false);
            this.btnCommercialMyth.gameObject.SetActive(false);
            this.btnTop.gameObject.SetActive(false);

            this.btnScienceTree.gameObject.SetActive(false);
            objConfirmUseScienceTree.SetActive(false);
            this.btnSound.gameObject.SetActive(false);
            img_brige.gameObject.SetActive(false);
            this.btnStoreDiamond.gameObject.SetActive(false);
            this.btnStoreTalent.gameObject.SetActive(false);
            this.btnWatchADGetTalent.gameObject.SetActive(false);

            objDiamond.SetActive(false);
            objTalent.SetActive(false);
            objWatchADGetTalent.SetActive(false);


            this.btnAbout.gameObject.SetActive(false);
            this.btnShare.gameObject.SetActive(false);

            this.objSciencePoint.SetActive(false);

            guidTouch_Obj.SetActive(false);

        }



    }

    /// <summary>
    /// 设置语言
    /// </summary>
    public void SetLanguage()
    {
        var data = PlayerPrfsTools.PlayData;

        // Toggles between the two codes; any value other than ch_sp, including empty, becomes
        // ch_sp. Only the saved record changes here.
        if (data.language == "ch_sp")
        {
            data.language = "ch_td";
        }
        else
        {
            data.language = "ch_sp";
        }

        PlayerPrfsTools.Instance.SaveUserData(data);
    }



    public void GoToRecommendGame()
    {
    }






    public void SetStartBtnEnable()
    {
        // The intro panel is shown only while isFirst is 0.
        if (isFirst == 1)
        {
            introduce_UI.SetActive(false);
        }
        else
        {
            introduce_UI.gameObject.SetActive(true);
        }

        // Turning off a Button component keeps it visible but stops it reacting to clicks; these
        // methods use that to lock and unlock the menu without hiding it.
        this.btnStart.enabled = true;
        this.btnRecommend.enabled = true;
        this.btnStart_qualifying.enabled = true;
        this.btnSummary.enabled = true;
        this.btnAchievement.enabled = true;
        this.btnCommercialMyth.enabled = false;     //不使用神话殿堂
        this.btnTop.enabled = true;
        this.btnScienceTree.enabled = true;
        this.btnSound.enabled = true;
        this.btnShare.enabled = true;
        this.btnStartStore.enabled = true;

        this.btnAbout.enabled = false;
        this.btnStoreDiamond.enabled = true;
        this.btnStoreTalent.enabled = true;
        this.btnWatchADGetTalent.enabled = true;


        //第一次进
        if (isFirst == 0 && !tag_jumpFirstGuid)
        {

            // On first entry, unless tag_jumpFirstGuid is set, IfBeginGuid narrows the menu back
            // to the start button, overriding the unlocks above.
            IfBeginGuid();
        }
    }


    //设置声音开关
    public void SetSound()
    {
        // Flips the live flag first, then mirrors it into the saved record and the icon before
        // saving.
        GameSoundController._instance.ifplaySound = !GameSoundController._instance.ifplaySound;
        var data = PlayerPrfsTools.PlayData;

        data.tag_Sound = GameSoundController._instance.ifplaySound;

        if (data.tag_Sound)
        {
            img_Sound.sprite = sp_SoundOn;
        }
        else
        {
            img_Sound.sprite = sp_SoundOff;
        }

        PlayerPrfsTools.Instance.SaveUserData(data);
    }



    //显示确认启用科技树
    public void ShowConfirmUseScienceTree()
    {
        if (CheckName())
        {

            objConfirmUseScienceTree.SetActive(true);
        }
    }
    public void SetStartBtnUnenable()
    {
        var data = PlayerPrfsTools.PlayData;
        // The reset hint appears only when a stored version exists and differs from the current
        // one; an empty stored version shows nothing.
        if (data.scienceTreeVersion != GameDataController.scienceTreeVersion && data.scienceTreeVersion != String.Empty)
        {
            txHint.text = LanguageController.GetText("tx_code_resetPointTip");
            objHint.SetActive(true);
        }

        // Locks every listed button whether or not the hint was shown.
        this.btnStart.enabled = false;
        this.btnRecommend.enabled = false;

        this.btnStart_qualifying.enabled = false;

        this.btnSummary.enabled = false;
        this.btnAchievement.enabled = false;
        this.btnCommercialMyth.enabled = false;
        this.btnTop.enabled = false;

        this.btnScienceTree.enabled = false;
        this.btnSound.enabled = false;
        this.btnShare.enabled = false;

        this.btnAbout.enabled = false;

        this.btnStartStore.enabled = false;

        this.btnStoreDiamond.enabled = false;
        this.btnStoreTalent.enabled = false;
        this.btnWatchADGetTalent.enabled = false;


    }


    #region 登陆时判断数据并创建默认数据

    /// <summary>
    /// 检查默认数据并创建默认数据
    /// </summary>
    private void CheckDefaultData()
    {
        // The player record is created if needed and loaded first; the ranklist placeholder is
        // written only when its key is missing.
        CreateLocalSelfDefaultData();
        CreateRanklistNPCData();
    }

    /// <summary>
    /// 检查是否是第一次进入游戏
    /// </summary>
    void CheckFirstIn()
    {
        // Uses its own NewMan key, separate from the IsFirst_Record key read in Start.
        if (!PlayerPrefs.HasKey("NewMan"))
        {
            Debug.Log("第一次进游戏");

            //默认数据保存
            CreateRanklistNPCData();
            PlayerPrefs.SetInt("NewMan", 1);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.Log("第二次进游戏");
        }
    }

    /// <summary>
    /// 创建一份排行榜假数据
    /// </summary>
    private void CreateRanklistNPCData()
    {
        // Writes the placeholder ranking only once; an existing RanklistData entry is left
        // untouched.
        if (!PlayerPrefs.HasKey("RanklistData"))
        {

            RanklistJsonData ranklistData = new RanklistJsonData();

            ranklistData.listRanklistPlayer = new List<RanklistPlayer>();

            RanklistPlayer playerNo1 = new RanklistPlayer();
            RanklistPlayer playerNo2 = new RanklistPlayer();
            RanklistPlayer playerNo3 = new RanklistPlayer();

            // Three fixed entries ranked 1 to 3, with money decreasing by rank.
            playerNo1.rankNo = 1;
            playerNo2.rankNo = 2;
            playerNo3.rankNo = 3;

            playerNo1.name = "马泼尼";
            playerNo2.name = "马杰克";
            playerNo3.name = "王校长";

            // The first value exceeds the int range, so money is a type wider than int.
            playerNo1.money = 10000000000;
            playerNo2.money = 5000000000;
            playerNo3.money = 1000000000;

            ranklistData.listRanklistPlayer.Add(playerNo1);
            ranklistData.listRanklistPlayer.Add(playerNo2);
            ranklistData.listRanklistPlayer.Add(playerNo3);

            // Serialized with Unity's JsonUtility, which writes public fields and [SerializeField]
            // fields.
            string json = JsonUtility.ToJson(ranklistData);

            PlayerPrefs.SetString("RanklistData", json);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 创建一份本地数据
    /// </summary>
    private void CreateLocalSelfDefaultData()
    {
        //如果没有保存本地数据，则创建一份
        if (!PlayerPrefs.HasKey("LocalSelfData"))
        {
            // A freshly constructed record is stored as the default, so GetUserData below finds a
            // LocalSelfData entry.
            LocalSelfJsonData data = new LocalSelfJsonData();

            string json = JsonUtility.ToJson(data);

            PlayerPrefs.SetString("LocalSelfData", json);
            PlayerPrefs.Save();

            PlayerPrfsTools.Instance.GetUserData();
        }
        else
        {
            // Both branches end by loading the stored record into PlayerPrfsTools.
            PlayerPrfsTools.Instance.GetUserData();
        }
    }

    #endregion


    #region 第一次登陆设置姓名界面逻辑


    //玩家输入了姓名
    public void InputFieldEnterEvent()
    {
        //检测合法性  
        if (infSetName.text.Trim() == string.Empty)
        {
            // Whitespace-only input counts as empty: the field is cleared and its placeholder
            // shows the localized reason.
            Debug.Log("不能为空");
            infSetName.text = String.Empty;
            infSetName.placeholder.GetComponent<Text>().text = LanguageController.GetText("tx_code_nameNone"); ;
            return;
        }
        else if (!CheckSensitiveWord(infSetName.text))
        {
            // A name rejected by CheckSensitiveWord is handled the same way, with a different
            // message.
            Debug.Log("不能含敏感词");
            infSetName.text = String.Empty;
            infSetName.placeholder.GetComponent<Text>().text = LanguageController.GetText("tx_code_nameSensitiveWord");
            return;
        }

        //通过后设置内容
        var data = PlayerPrfsTools.PlayData;

        // Stores the name as typed. The current science tree version is stored with it, so
        // SetStartBtnUnenable shows no reset hint for this record.
        data.name = infSetName.text;
        data.tag_FirstTimeIn = true;
        data.scienceTreeVersion = GameDataController.scienceTreeVersion;

        PlayerPrfsTools.Instance.SaveUserData(data);

        //显示完成面板
        objSetNameFinish.SetActive(true);
        // Swaps the entry panel for the confirmation panel.
        objSetName.SetActive(false);
    }



    bool CheckSensitiveWord(string name)
    {
        // Trims and removes every space before the lookup; for example, " ab c " is checked as
        // "abc". Returns true when SensitiveWords_Data.Contains does not report the compacted
        // name.
        string str = name.Trim().Replace(" ", string.Empty);

        return !GameDataController.SensitiveWords_Data.Contains(str);

    }
    #endregion

    #region 各功能调取

    //如果玩家没起名字,判断数据是不是第一次登陆
    public bool CheckName()
    {
        // Shared gate for menu actions: an empty saved name clears the entry field, opens the name
        // panel and returns false.
        var data = PlayerPrfsTools.PlayData;
        if (data.name == string.Empty)
        {
            infSetName.text = string.Empty;
            objSetName.SetActive(true);

            return false;
        }
        else
        {
            // A non-empty name also sets the global tag_LocalSelfDataInit flag each time this is
            // called.
            GameDataController.tag_LocalSelfDataInit = true;
        }

        return true;
    }




    //显示总结界面
    public void ShowSummary()
    {
        if (CheckName())
        {
            objSummary.SetActive(true);
        }
    }

    //显示大富翁复仇界面
    public void ShowAchievement()
    {
        if (CheckName())
        {
            objAchievement.SetActive(true);
        }

    }

    //显示科技树
    public void ShowScienceTree()
    {
        if (CheckName())
        {
            objScienceTree.SetActive(true);
        }

    }



    /// <summary>
    /// 显示设置界面
    /// </summary>
    public void ShowSetting()
    {
        if (CheckName())
        {
            objSetting.SetActive(true);
        }

    }



    /// <summary>
    /// 更改姓名
    /// </summary>
    public void RewriteName()
    {
        //检测合法性  
        if (infRewriteName.text.Trim() == string.Empty)
        {
            // Same validation as InputFieldEnterEvent, applied to the rename field.
            Debug.Log("不能为空");
            infRewriteName.text = String.Empty;
            infRewriteName.placeholder.GetComponent<Text>().text = LanguageController.GetText("tx_code_nameNone");
            return;
        }
        else if (!CheckSensitiveWord(infRewriteName.text))
        {
            Debug.Log("不能含敏感词");
            infRewriteName.text = String.Empty;
            infRewriteName.placeholder.GetComponent<Text>().text = LanguageController.GetText("tx_code_nameSensitiveWord");
            return;
        }

        var data = PlayerPrfsTools.PlayData;

        // Here the stored name is trimmed.
        data.name = infRewriteName.text.Trim();

        JsonUtility.ToJson(data);

        PlayerPrfsTools.Instance.SaveUserData(data);
        //显示完成面板
        objRewriteNameFinish.SetActive(true);

        //关闭输入面板
        objRewriteName.SetActive(false);
        //清空文本内容

        infRewriteName.text = String.Empty;
    }

    /// <summary>
    /// Closes the rename panel and clears the field without saving anything.
    /// </summary>
    public void RewriteNameCancel()
    {
        //关闭输入面板
        objRewriteName.SetActive(false);
        //清空文本内容
        infRewriteName.text = String.Empty;
    }
    public void ShowMenuTop()
    {
        if (CheckName())
        {
            objMenuTop.SetActive(true);
        }
    }

    #endregion





    /// <summary>
    /// 显示商店
    /// </summary>
    public void ShowStore()
    {
        // The click sound plays before the name check, so it sounds even when the name panel opens
        // instead.
        GameSoundController._instance.PlayOnClickButtonSound();

        if (CheckName())
        {
            // Activates the science tree controller object together with the store.
            scienceTreeController.gameObject.SetActive(true);
            objStore.SetActive(true);
        }


    }

    /// <summary>
    /// 显示科学点
    /// </summary>
    public void ShowSciencePoint()
    {
        var data = PlayerPrfsTools.PlayData;
        // Appending String.Empty converts the number to its text form.
        txPoint.text = data.sciencePoint + String.Empty;
    }


    /// <summary>
    /// 显示钻石
    /// </summary>
    public void ShowDiamond()
    {
        var data = PlayerPrfsTools.PlayData;
        txDiamond.text = data.diamond + String.Empty;
    }


    void HideStore()
    {
        // With the iOS test flag set the store stays visible, matching that branch of OnEnable.
        if (GameDataController._instance.tag_TestIOS)
        {
            return;
        }

        objDiamond.SetActive(false);
        btnStoreTalent.gameObject.SetActive(false);
    }

    #region 输入框控制








    #region 调用分享时间判断

    public void CheckShareTime()
    {
        var data = PlayerPrfsTools.PlayData;

        // Both dates go through short-date text, so the time of day is dropped and Days counts
        // whole calendar days: yesterday to today gives 1. Any positive gap resets the daily
        // counters; a clock set backwards gives a negative gap and resets nothing.
        DateTime formerTime = DateTime.Parse(data.shareFormerTime);
        string strNowTime, adReward;
        strNowTime = DateTime.Now.ToShortDateString();

        var nowTime = DateTime.Parse(strNowTime);

        var time = nowTime.Subtract(formerTime).Days;

        if (time > 0)
        {
            // Storing today's date limits the reset to once per day.
            data.shareFormerTime = strNowTime;
            data.shareTime = 0;
            //看科技树广告次数清零
            data.doublePointTimes = 0;
            data.doublePointTimes_AD = 0;
            data.scienceTreeAdTime = 0;
            //加速次数清零
            data.OnHookSpeedUpTime = 0;
        }

        adReward = String.Empty;

        // Chooses the label from the number of science tree ads already counted today: 0 gives
        // +300 and 1 gives +350. After that it rises by 25 per step to +550 at 9, and 10 or more
        // stays at +550.
        switch (data.scienceTreeAdTime)
        {
            case 0:
                adReward = "+300";
                break;
            case 1:
                adReward = "+350";
                break;
            case 2:
                adReward = "+375";
                break;
            case 3:
                adReward = "+400";
                break;
            case 4:
                adReward = "+425";
                break;
            case 5:
                adReward = "+450";
                break;
            case 6:
                adReward = "+475";
                break;
            case 7:
                adReward = "+500";
                break;
            case 8:
                adReward = "+525";
                break;
            case 9:
                adReward = "+550";
                break;
            default:
                adReward = "+550";
                break;
        }

        txWatchADGetSciencePoint.text = adReward;
        txWatchADGetSciencePoint1.text = adReward;
        txWatchADGetSciencePoint2.text = adReward;
        // The record is saved on every tick, even when nothing changed.
        PlayerPrfsTools.Instance.SaveUserData(data);
    }



    /// <summary>
    /// 0 means the intro has not been seen and 1 that it has; Start reads it from IsFirst_Record.
    /// </summary>
    private int isFirst;
    #endregion

    #endregion


    //神话殿堂
    public void ShowMyth()
    {
        // Opens a fixed external web page through Application.OpenURL.
        Application.OpenURL("https://www.taptap.com/app/79900");
    }



    #region 清空所有本地数据
    public void ClearAllLocalData()
    {
        // Overwrites the player record with a fresh default instance; RanklistData and the other
        // PlayerPrefs keys are not touched.
        LocalSelfJsonData data = new LocalSelfJsonData();

        PlayerPrfsTools.Instance.SaveUserData(data);
    }




    #endregion

    #region 开局按钮

    //若以开启先只启用一个按钮
    public void IfBeginGuid()
    {
        // First-run guide: shows the touch pointer and leaves only the start button clickable.
        guidTouch_Obj.SetActive(true);

        this.btnStart.enabled = true;
        this.btnRecommend.enabled = false;
        this.btnStart_qualifying.enabled = false;

        this.btnSummary.enabled = false;
        this.btnAchievement.enabled = false;
        this.btnCommercialMyth.enabled = false;     //不使用神话殿堂
        this.btnTop.enabled = false;
        this.btnScienceTree.enabled = false;
        this.btnSound.enabled = false;

        this.btnAbout.enabled = false;

        this.btnShare.enabled = false;
        this.btnStartStore.enabled = false;

        this.btnStoreDiamond.enabled = false;
        this.btnStoreTalent.enabled = false;
        this.btnWatchADGetTalent.enabled = false;

    }

    //若以开启先只启用科技树按钮
    public void OnlySetScienceBtnON()
    {

        // Leaves only the science tree button clickable; unlike IfBeginGuid, the guide pointer is
        // left as it is.
        this.btnStart.enabled = false;
        this.btnRecommend.enabled = false;
        this.btnStart_qualifying.enabled = false;

        this.btnSummary.enabled = false;
        this.btnAchievement.enabled = false;
        this.btnCommercialMyth.enabled = false;     //不使用神话殿堂
        this.btnTop.enabled = false;
        this.btnScienceTree.enabled = true;

        this.btnAbout.enabled = false;
        this.btnSound.enabled = false;
        this.btnShare.enabled = false;
        this.btnStartStore.enabled = false;

        this.btnStoreDiamond.enabled = false;
        this.btnStoreTalent.enabled = false;
        this.btnWatchADGetTalent.enabled = false;

    }



    public void OnlySetOnHookBtnON()
    {

        // Leaves only the summary button clickable.
        this.btnStart.enabled = false;
        this.btnRecommend.enabled = false;
        this.btnStart_qualifying.enabled = false;


        this.btnAchievement.enabled = false;
        this.btnCommercialMyth.enabled = false;     //不使用神话殿堂
        this.btnTop.enabled = false;
        this.btnSummary.enabled = true;
        this.btnAbout.enabled = false;
        this.btnSound.enabled = false;
        this.btnShare.enabled = false;
        this.btnStartStore.enabled = false;

        this.btnStoreDiamond.enabled = false;
        this.btnStoreTalent.enabled = false;
        this.btnWatchADGetTalent.enabled = false;

        this.btnScienceTree.enabled = false;
    }

    #endregion

    #region 版本相关

    /// <summary>
    /// 加载版本数据
    /// </summary>
    public void LoadVersion()
    {

        // The version coroutine is started by name and the about coroutine by reference; the two
        // run independently.
        StartCoroutine("GetVisonMsg");

        StartCoroutine(GetAboutMsg());
    }

    //Visoin Msg
    private IEnumerator GetVisonMsg()
    {
        WWW www = new WWW("http://version.example/game/taptap/version.txt");

        // Waits for the download; the text is expected to be JSON with a version field.
        yield return www;
        string txt = www.text;

        try
        {
            // Any failure, such as a failed download or a missing field, is caught silently, and
            // Net_version keeps its previous value.
            AnnouncementManager.Net_version = JsonMapper.ToObject(txt)["version"].ToString();
        }
        catch (Exception E)
        {

        }
    }
    //About Msg
    private IEnumerator GetAboutMsg()
    {
        WWW www = new WWW("http://version.example/game/about.txt");

        yield return www;
        string txt = www.text;

        // Skips the first three bytes, the length of a UTF-8 byte-order mark, before decoding; a
        // response shorter than that throws and lands in the catch.
        try
        {
            //解码utf_8转换为中文
            string str_Utf8 = System.Text.Encoding.UTF8.GetString(www.bytes, 3, www.bytes.Length - 3);
            ExchangeManager.strAbout = JsonMapper.ToObject(str_Utf8)["about"].ToString();
        }
        catch (Exception E)
        {
            // On any failure, a built-in fallback contact text is used instead.
            ExchangeManager.strAbout = "微信公众号：示例Game" + "\n" + "QQ群：100000000";
        }

    }




    #endregion


    #region 科学树按钮动态显示方法


    /// <summary>
    /// 刷新 科技树页面是否显示 有红点提示 显示红点红点提示
    /// </summary>
    public void RefreshScienceButton()
    {
        var data = PlayerPrfsTools.PlayData;
        // -1 means no entry has an upgrade left, so the red dot is hidden.
        int minSciencePoint = GetMinSciencePoint();

        if (minSciencePoint == -1)
        {
            tip_ScienceTree.SetActive(false);
            return;
        }


        // Otherwise the dot shows when the saved points cover the cheapest next upgrade.
        if (data.sciencePoint >= minSciencePoint)
        {
            tip_ScienceTree.SetActive(true);
        }
        else
        {
            tip_ScienceTree.SetActive(false);
        }




    }


    /// <summary>
    /// 获得所有科技树最小所需科学点
    /// </summary>
    /// <returns></returns>
    public int GetMinSciencePoint()
    {
        // Scans every science tree entry. For those below their last level, listUpCost[curLevel]
        // is the next upgrade cost, and the smallest is kept. Next costs of 50 and 30 give 30; an
        // empty list or all entries maxed gives -1.
        int minCount = -1;

        for (int i = 0; i < GameDataController.ScienceTree_Datas.Count; i++)
        {

            int level = GameDataController.ScienceTree_Datas[i].curLevel;


            if (level < GameDataController.ScienceTree_Datas[i].listUpCost.Count)
            {
                // -1 marks that nothing has been found yet, so the first cost seen replaces it
                // whatever its size.
                if (minCount > GameDataController.ScienceTree_Datas[i].listUpCost[level] || minCount == -1)
                {
                    minCount = GameDataController.ScienceTree_Datas[i].listUpCost[level];
                }

            }
        }

        return minCount;
    }

    #endregion

}
