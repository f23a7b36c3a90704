/*
 * Drives the qualifying entrance and grade panel. Init needs the static tables in
 * GameDataController to be loaded: it links the small levels into a chain, reads the saved grade
 * into curLv and curIntegral, prepares the settlement controller and resolves rival income-rate
 * records. Player state is read through PlayerPrfsTools.PlayData and written back with
 * SaveUserData. QualifyingMsgPerson also reads curLv when it rolls rivals. ShowSelectTab is the
 * button entry: it checks the name and family level, refreshes the grade view, then opens
 * first-time setup, the season reward or the zone selection tab. The Test_ methods and
 * IgnoreRunFullGame change the saved grade, the season or the settlement controller's flag
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QualifyingController : MonoBehaviour
{
    /// <summary>
    /// 测试数据
    /// </summary>
    [Header("测试下一赛季奖励的标志，在发正式版本时务必要关掉")]
    public bool tag_testRewardSeason = false;
    /// <summary>
    /// When true, CheckQualifyingAction skips the family-level gate and CheckUnlockQualifying hides
    /// the lock overlay whatever the level.
    /// </summary>
    public bool tag_testQualifying = false;

    [Header("测试赛季奖励的目标赛季序号")]
    public int testSeasonNum = 2;

    [Header("----分界线----")]
    /// <summary>
    /// 正式数据
    /// </summary>
    [Header("当前赛季序号,发版本时务必保证与当前赛季序号一致")]
    public int targetSeason = 1;

    /// <summary>
    /// Compared with GameDataController.familyLevel using &gt;= in CheckUnlockQualifying and &lt;
    /// in CheckQualifyingAction, so reaching exactly this level unlocks.
    /// </summary>
    public int unlockQualifyingLv = 20;

    public GameObject objQualifyingExplain;
    public GameObject objQualifyingLock;
    /// <summary>
    /// 选择战区的页面
    /// </summary>
    public GameObject objSelectTab;
    /// <summary>
    /// 战队赛季信息
    /// </summary>
    public Image iconBeginSeason;
    public Image iconBigLv;
    public Image iconSmallLv;
    public Text txLv;
    public Text txCurStatePoint;
    public Text txCurStateMaxPoint;
    public Slider sd;
    /// <summary>
    /// 王者模式下，要显示的分数
    /// </summary>
    public Text txWangzhePoint;

    /// <summary>
    /// Set by GetPlayerGrade and Test_ResetGrade. GetSamllLv returns null when the saved small
    /// level is missing from its big level, and both UpdateGradeMsg and
    /// QualifyingMsgPerson.ImportCoefficient dereference this field.
    /// </summary>
    [HideInInspector]
    public QualifyingSmallLevel curLv;
    [HideInInspector]
    public int curIntegral;

    public QualifyingMsgController m_QualifyingMsgController;
    public QualifyingSettlementController m_QualifyingSettlementController;
    public QualifyingReward m_QualifyingReward;
    public Text txTestIgnoreRunFullGame;
    public Image bgQulifyingBtn;
    public Image bgImgWangzheMedal;
    public Image imgWangzheMedal;
    public Sprite spQulifyingBtn_Default;
    public Sprite spQulifyingBtn_Wangzhe;
    [HideInInspector]
    public string wangzheMedalIconName_1 = string.Empty;
    public Sprite spWangZheMedal_1;
    public Sprite spSeasonLogo_1;
    public Sprite spSeasonLogo_2;
    public Sprite spSeasonLogo_3;

    /// <summary>
    /// CheckUnlockQualifying runs first so the lock overlay and unlock hint match the family level.
    /// RelateSmallLv links formerLv and nextLv before the grade is read, so curLv already has its
    /// neighbours when the later calls run.
    /// </summary>
    public void Init()
    {
        CheckUnlockQualifying();
        RelateSmallLv();
        GetPlayerGrade();
        m_QualifyingSettlementController.Init();
        m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
        RelateRivalCharacterIncomeRateData();

        CheckShowWangzheMedal();

        // The test override comes last, so only later reads of targetSeason, such as the
        // first-time setup in ShowSelectTab, see testSeasonNum.
        if(tag_testRewardSeason)
        {
            targetSeason = testSeasonNum;
        }
    }

    /// <summary>
    /// 检查王者勋章显示
    /// </summary>
    public void CheckShowWangzheMedal()
    {
        // The medal frame starts hidden. Only a wangzheMedalTime of 1 shows it with the Wangzhe
        // button background; 0 and every other value fall back to the default sprite.
        bgImgWangzheMedal.gameObject.SetActive(false);
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        switch(data.wangzheMedalTime)
        {
            case 0:
                bgQulifyingBtn.sprite = spQulifyingBtn_Default;
                break;
            case 1:
                bgQulifyingBtn.sprite = spQulifyingBtn_Wangzhe;
                imgWangzheMedal.sprite = GetWanzheMedal();
                bgImgWangzheMedal.gameObject.SetActive(true);
                break;
            default:
                bgQulifyingBtn.sprite = spQulifyingBtn_Default;
                break;
        }
    }

    /// <summary>
    /// 获得王者勋章
    /// </summary>
    /// <returns></returns>
    public Sprite GetWanzheMedal()
    {
        // Returns null for any wangzheMedalTime other than 1, because only one medal sprite is
        // wired.
        Sprite sp = null;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        switch(data.wangzheMedalTime)
        {
            case 1:
                sp = spWangZheMedal_1;
                break;
        }
        return sp;
    }

    /// <summary>
    /// 获得赛季LOGO
    /// </summary>
    /// <returns></returns>
    public Sprite GetSeasonLogo(int num)
    {
        // Season numbers 1 to 3 map to the three logo sprites. Any other number yields null, which
        // leaves the target Image without a sprite.
        Sprite sp = null;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        switch(num)
        {
            case 1:
                sp = spSeasonLogo_1;
                break;
            case 2:
                sp = spSeasonLogo_2;
                break;
            case 3:
                sp = spSeasonLogo_3;
                break;
            default:
                break;
        }
        return sp;
    }

    /// <summary>
    /// 将人物加成数据表与分数数据绑定
    /// </summary>
    private void RelateRivalCharacterIncomeRateData()
    {
        // Each rival character's rushIncomeID and keepIncomeID are resolved to income-rate records
        // once here, so QualifyingMsgPerson.UpdateAsset can read rushIncomeData and keepIncomeData
        // directly. An ID missing from the dictionary throws KeyNotFoundException.
        foreach(KeyValuePair<int,QualifyingRivalCharacter> temp in GameDataController.dicRivalCharacter)
        {
            temp.Value.rushIncomeData = GameDataController.dicQualifyingRivalIncomeRateData[temp.Value.rushIncomeID];
            temp.Value.keepIncomeData = GameDataController.dicQualifyingRivalIncomeRateData[temp.Value.keepIncomeID];
        }
    }

    /// <summary>
    /// 获得，段位与分数数据
    /// </summary>
    private void GetPlayerGrade()
    {
        // Looks up the saved big level in the table dictionary, then the matching small level
        // inside it, so the two saved enums must agree with the tables.
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        CurQualifyingMsg curMsg = data.m_CurQualifyingMsg;
        curIntegral = curMsg.curIntegral;
        //这里获得玩家当前达到的段位
        QualifyingBigLevel bigLv = GameDataController.dicQualifyingBigLevel[curMsg.bigLv];
        //当前等级状态
        curLv = bigLv.GetSamllLv(curMsg.smallLv);
    }

    /// <summary>
    /// 段位关系绑定
    /// </summary>
    private void RelateSmallLv()
    {
        // Requires listSmallLevel to be in ascending order, beginning with Qingtong Level3 (given
        // only nextLv) and ending with the Infinite level (given only formerLv). Every other entry
        // gets both neighbours by index; for example, entry 4 links to entries 3 and 5.
        for(int i = 0; i < GameDataController.listSmallLevel.Count; i++)
        {
            QualifyingSmallLevel temp = GameDataController.listSmallLevel[i];
            if(temp.smallLevel == Qualifying_SmallLevel.Level3&&temp.fatherLevel.bigLevel==Qualifying_BigLevel.Qingtong)
            {
                temp.nextLv = GameDataController.listSmallLevel[i + 1];
            }
            else if(temp.smallLevel==Qualifying_SmallLevel.Infinite)
            {
                temp.formerLv = GameDataController.listSmallLevel[i - 1];
            }
            else
            {
                temp.formerLv = GameDataController.listSmallLevel[i - 1];
                temp.nextLv = GameDataController.listSmallLevel[i + 1];
            }
        }
    }

    /// <summary>
    /// 选择战区
    /// </summary>
    public void ShowSelectTab()
    {
        // Nothing happens unless the name check passes. The click sound plays before the
        // family-level gate, so a locked player hears it along with the lock hint.
        if(GameDataController._instance.m_GameStrartController.CheckName())
        {
            GameSoundController._instance.PlayOnClickButtonSound();
            if (CheckQualifyingAction())
            {
                // The grade panel is refreshed before any branch, so it is current whichever view
                // opens next.
                UpdateGradeMsg();

                LocalSelfJsonData data = PlayerPrfsTools.PlayData;
                // On the first entry the explanation and selection tab open, the flag is saved and
                // the season is set to targetSeason. The season reward check is therefore skipped
                // this time.
                if (!data.tag_FirstTimeInQuailifying)
                {
                    //首次选择擂台
                    objSelectTab.SetActive(true);
                    objQualifyingExplain.SetActive(true);
                    data.tag_FirstTimeInQuailifying = true;
                    data.curSeason = targetSeason;
                    PlayerPrfsTools.Instance.SaveUserData(data);
                    iconBeginSeason.sprite = GetSeasonLogo(data.curSeason);
                }
                else if (m_QualifyingReward.CheckSeasonReward())
                {
                    //非首次选择擂台，检查奖励资格
                    m_QualifyingReward.ShowTable_Lv();
                }
                else
                {
                    // Returning player with no pending reward from CheckSeasonReward: the
                    // selection tab opens with the saved season's logo. A pending reward shows
                    // ShowTable_Lv instead of the tab.
                    iconBeginSeason.sprite = GetSeasonLogo(data.curSeason);
                    objSelectTab.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 更新等级信息
    /// </summary>
    private void UpdateGradeMsg()
    {
        //icon部分
        Sprite spBigLv = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[curLv.fatherLevel.iconName];
        // Both sprites come from the qualifying icon dictionary, keyed by the big level's iconName
        // and the small level's iconName. An unknown name throws.
        Sprite spSmallLv = GameDataController._instance.m_IconGatherController.dicIcon_Qualifying[curLv.iconName];
        iconBigLv.sprite = spBigLv;
        iconSmallLv.sprite = spSmallLv;
        txLv.text = curLv.Name;
        //分数进度部分
        if (curLv.fatherLevel.bigLevel == Qualifying_BigLevel.Wangzhe)
        {
            sd.gameObject.SetActive(false);
            txWangzhePoint.gameObject.SetActive(true);
            // At Wangzhe the slider is replaced by text showing points above the level's own
            // threshold. For example, curIntegral 2350 with selfLevelPoint 2000 shows the big
            // level's name followed by 350.
            int point = curIntegral - curLv.selfLevelPoint;
            txWangzhePoint.text = curLv.fatherLevel.Name+" "+point;
        }
        else
        {
            sd.gameObject.SetActive(true);
            txWangzhePoint.gameObject.SetActive(false);
            // Below Wangzhe the slider spans ProgressPoint and its value is the points earned
            // inside this level. For example, selfLevelPoint 300, curIntegral 340 and
            // ProgressPoint 100 show 40 of 100.
            sd.maxValue = curLv.ProgressPoint;
            txCurStateMaxPoint.text = curLv.ProgressPoint + "";
            int point = curIntegral - curLv.selfLevelPoint;
            txCurStatePoint.text = point + "";
            sd.value = point;
        }
    }

    /// <summary>
    /// 检查进入赛季的条件，未解锁/已经点过但未结算/新赛季
    /// </summary>
    /// <returns></returns>
    public bool CheckQualifyingAction()
    {
        // The test flag returns true before the family-level check, so no lock hint appears.
        if(tag_testQualifying)
        {
            return true;
        }

        bool legality = false;
        int lv = GameDataController.familyLevel;
        // Below unlockQualifyingLv the lock hint is shown and false is returned, and ShowSelectTab
        // then does nothing more.
        if(lv<unlockQualifyingLv)
        {
            //家族等级不达20
            string otherHInt = string.Format(LanguageController.GetText("tx_code_unlockQualifyingLimit"));
            MainHintController._instance.ShowMainOtherHint(otherHInt,true,true,HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
        else
        {
            legality = true;
        }
        return legality;
    }

    /// <summary>
    /// 检查解锁赛季
    /// </summary>
    public void CheckUnlockQualifying()
    {
        //主界面入口是否解锁赛季
        int familyLv = GameDataController.familyLevel;
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        // The entrance lock is hidden if the level is reached, the test flag is on or the unlock
        // was saved earlier. A saved unlock keeps the entrance open even when the family level
        // reads lower.
        if (familyLv >= unlockQualifyingLv || tag_testQualifying || data.tag_unlockQualifying)
        {
            objQualifyingLock.SetActive(false);
        }
        else
        {
            objQualifyingLock.SetActive(true);
        }
        //显示解锁赛季的提示框
        if(data.tag_unlockQualifying)
        {
            // The unlock hint is shown once: after tag_unlockQualifying is saved, later calls
            // return here without saving.
            return;
        }
        else
        {
            if (familyLv >= unlockQualifyingLv)
            {
                string otherHInt = string.Format(LanguageController.GetText("tx_code_unlockQualifying"));
                MainHintController._instance.ShowMainOtherHint(otherHInt, true, true, HintType_MainOther.Common);
                MainHintController._instance.ShowHintText();
                data.tag_unlockQualifying = true;
            }
        }
        // Reached only while the unlock is not yet saved. The data is saved whether or not the
        // flag changed.
        PlayerPrfsTools.Instance.SaveUserData(data);
    }

    /// <summary>
    /// 重置赛季信息
    /// </summary>
    public void InitMsg()
    {
        m_QualifyingMsgController.Init();
    }

    /// <summary>
    /// 进行下一年
    /// </summary>
    public void NextYear()
    {
        m_QualifyingMsgController.QualifyingNextYear();
    }

    /// <summary>
    /// 主界面快速查看段位信息
    /// </summary>
    public void ShowQualifyingLvInMain()
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        // Builds the readout from the saved enums, the integral and the season, using fixed label
        // text rather than LanguageController keys.
        MainHintController._instance.ShowMainOtherHint("大段位" + data.m_CurQualifyingMsg.bigLv + "\n小段位" + data.m_CurQualifyingMsg.smallLv + "\n当前总积分 " + data.m_CurQualifyingMsg.curIntegral + "\n当前赛季 " + data.curSeason, true, true, HintType_MainOther.Common);
        MainHintController._instance.ShowHintText();
    }

    /// <summary>
    /// 游戏内快速查看段位信息
    /// </summary>
    public void ShowQualifyingLvInGame()
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        GameHintController._instance.ShowOtherInformEventHint("大段位" + data.m_CurQualifyingMsg.bigLv + "\n小段位" + data.m_CurQualifyingMsg.smallLv + "\n当前总积分 " + data.m_CurQualifyingMsg.curIntegral + "\n局内会先减分，是正常的，结算时会加回来(逃跑惩罚不加)", true, true, false, HintType_Other.Common);
        GameHintController._instance.ShowHintText();
    }
    /// <summary>
    /// 测试，结算时无视游戏年份
    /// </summary>
    public void IgnoreRunFullGame()
    {
        // Flips the settlement controller's test flag and relabels the button text to match the
        // new state.
        m_QualifyingSettlementController.tag_testIgnorePlayFullGame = !m_QualifyingSettlementController.tag_testIgnorePlayFullGame;
        if (m_QualifyingSettlementController.tag_testIgnorePlayFullGame)
        {
            txTestIgnoreRunFullGame.text = "跑完全局限制关";
        }
        else
        {
            txTestIgnoreRunFullGame.text ="跑完全局限制开";
        }
    }

    /// <summary>
    /// 测试.重置段位
    /// </summary>
    public void Test_ResetGrade()
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        // Resets to the first entry of listSmallLevel with zero points, and writes both the cached
        // fields and the saved message so they agree.
        curIntegral = 0;
        curLv = GameDataController.listSmallLevel[0];
        data.m_CurQualifyingMsg.curIntegral = curIntegral;
        data.m_CurQualifyingMsg.smallLv = curLv.smallLevel;
        data.m_CurQualifyingMsg.bigLv = curLv.fatherLevel.bigLevel;
        PlayerPrfsTools.Instance.SaveUserData(data);
    }
    /// <summary>
    /// 测试.回到第一赛季
    /// </summary>
    public void Test_BackToS1()
    {
        LocalSelfJsonData data = PlayerPrfsTools.PlayData;
        // Rewinding the season also clears the medal count, and CheckShowWangzheMedal then runs so
        // the button returns to the default sprite.
        data.curSeason = 1;
        data.wangzheMedalTime = 0;
        PlayerPrfsTools.Instance.SaveUserData(data);
        CheckShowWangzheMedal();
    }

    /// <summary>
    /// 测试.进入到目标段位
    /// </summary>
    /// <param name="integral"></param>
    public void Test_ToTargetLv(int integral)
    {
        int curIntegralTest = integral;
        // Negative input clamps to 0. Only curIntegral is set here; the settlement controller's
        // UpdateLocalQualifyingMsg is then called with the new integral in place.
        if(curIntegralTest<0)
        {
            curIntegralTest = 0;
        }
        GameDataController._instance.m_QualifyingController.curIntegral = curIntegralTest;

        GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
    }
}
