/*
 * Runs the idle-income screen. Init_Part1 chooses the current checkpoint from
 * GameDataController.listOnHookCheckPoints, then either shows the map or calls Init_Part2.
 * Init_Part2 rebuilds the item views and their calculators, pairs them by index, computes the
 * combined multiplier and starts calculation and offline income. CalExAddition multiplies the
 * checkpoint, qualifying, achievement and timed factors into allExAddition and refreshes every
 * item's income text. The class also cycles the upgrade step, gates entry on the number of
 * managers owned, shows the entrust button and defers the guide to OnGUI. Its test helpers edit
 * the saved player data directly.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂机系统控制器
/// </summary>
public class OnHookController : MonoBehaviour
{
    /// <summary>
    /// CalExAddition returns at once while this is true, leaving every multiplier at its last
    /// value.
    /// </summary>
    private bool tag_tempStop = false;

    [Header("[测试标志]")]
    [Header("测试:第一次进入挂机系统")]
    public bool tag_testFirstInOnHook;
    [Header("测试:重置经理使用情况")]
    public bool tag_testResetManagerState = false;
    [Header("测试:重置产业升级加成")]
    public bool tag_testResetSoloItemAddition = false;
    [Header("测试:降低关卡通关目标金额为5")]
    public bool tag_testReduceGoal = false;
    [Header("测试:产业每次升级花费为1，并且加500级")]
    public bool tag_testUpgrade = false;
    [Header("测试:跳过新手引导")]
    public bool tag_testIgnoreGuid = false;
    [Header("********分界线********")]
    public Transform tfItemContent;
    public GameObject objItemPre;
    public OnHookCheckPoint curCheckPoint;
    [HideInInspector]
    public bool tag_dontShowOfflineIncome = false;//是否不显示离线收益
    public Transform tfItemCalculator;
    public GameObject objItemCalculatorPre;
    public GameObject objOfflineCalculatorPre;
    [HideInInspector]
    public OnHookOfflineCalculator m_OnHookOfflineCalculator;
    public OnHookOfflineIncome m_OnHookOfflineIncome;
    public GameObject objUpdateUIPre;
    [HideInInspector]
    public OnHookUpdateUI m_OnHookUpdateUI;
    public OnHookManagerSelect m_OnHookManagerSelect;
    public OnHookMulTime m_OnHookMulTime;
    public OnHookTargetTimeIncome m_OnHookTargetTimeIncome;
    public OnHookSoloAddition m_OnHookSoloAddition;
    public OnHookMap m_OnHookMap;
    public OnHookGuid m_OnHookGuid;
    public OnHookEntrustIn m_OnHookEntrustIn;
    private bool tag_startCalculating = false;
    [HideInInspector]
    public bool tag_showGuid = false;//是否显示新手引导
    [HideInInspector]
    public bool tag_showGuid_delay = false;//延迟触发新手引导
    /// <summary>
    /// Set only at the end of Init_Part2.
    /// </summary>
    public bool tag_init = false;//是否已初始化
    public Sprite spPowerEmpty;
    public Sprite spPowerLow;
    public Sprite spPowerMid;
    public Sprite spPowerHigh;

    public Text txAsset;
    public Text txUpgradeStepping;//产业升级步骤
    public Text txCheckPointAddition;
    public Text txQualifyingAddition;
    public Text txAchievementAddition;
    public Image imgMulTime;
    public Text txMulTimeSurplus;
    public Button btn_mulTime;
    public Button btn_entrust;
    public Text txEntrust;
    public Image img_entrust;

    public GameObject objBtnMaskLock;//按钮遮罩（锁）

    public List<OnHookItem> listItems = new List<OnHookItem>();
    [HideInInspector]
    public List<OnHookItemCalculator> listCalculator = new List<OnHookItemCalculator>();
    /// <summary>
    /// Cycled by ChangeUpgradeStepping; UpdateUpgradeStepping turns it into curUpgradeStepping.
    /// </summary>
    private OnHookUpgradeSteppint_Type curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
    [HideInInspector]
    public int curUpgradeStepping = 1;

    [HideInInspector]
    public double checkPointAddition = 1f;
    [HideInInspector]
    public double qualifyingAddition = 1f;
    [HideInInspector]
    public double achievementAddition = 1f;
    [HideInInspector]
    public double mulTimeAddition = 1f;
    [HideInInspector]
    public double allExAddition = 1f;

    /// <summary>
    /// Used as mulTimeAddition while m_OnHookMulTime.MulTimeSurplus is above 0; otherwise that
    /// factor is 1.
    /// </summary>
    public double mulTimeMul = 3f;

    /// <summary>
    /// Compared with the sum of the three owned manager counts in CheckHasEnoughPersons.
    /// </summary>
    private readonly int unlockPersonRequire = 2;//解锁需求的经理人数

    /// <summary>
    /// Filled by SetCalManList as a chain Millionaire → Multimillionaire → Billionaire, with entry
    /// 0 as its head.
    /// </summary>
    public List<OnHookCalManagerCost> listCalManCost = new List<OnHookCalManagerCost>();

    /// <summary>
    /// UpdateUI sets the persisted tag_showEntrustBtn once AllIncome reaches this value, so the
    /// button stays visible afterwards.
    /// </summary>
    private double dShowEntrust = 1e+12;//显示委托按钮所需的关卡收益总计

    #region 内部逻辑
    /// <summary>
    /// 开启时
    /// </summary>
    void OnEnable()
    {
        // UpdateUI and ShowOrHideEntrustBtn both skip their work while curCheckPoint is null, but
        // the WritePoint call needs a checkpoint.
        UpdateUI();
        m_OnHookMulTime.UpdateSurplusTimeTx();
        ShowOrHideEntrustBtn();
        if (curCheckPoint != null)
        {
            GlobalTool.WritePoint(curCheckPoint.oriData.WritePointID);
        }
    }

    /// <summary>
    /// 第一阶段初始化
    /// </summary>
    public void Init_Part1()
    {
        // Cleared so that only the scan below decides the current checkpoint.
        curCheckPoint = null;
        //测试处理
        if (tag_testFirstInOnHook)
        {
            Test_SetFirstIn();
        }
        //创建消耗行为组
        SetCalManList();
        m_OnHookMulTime.HideBtn();
        m_OnHookOfflineIncome.HideBtn();
        //解锁点位状态默认为开启
        m_OnHookMap.Init();
        //隐藏按钮遮罩
        HideBtnMaskLock();
        //找到当前点位和刚解锁的点位
        bool tag_initFirstCheckPoint = true;//是否初始化第一个点位
        int nRestartCount = 0;//重置的关卡数量
        int nRunningCount = 0;
        // Only unlocked checkpoints are counted. If several are Running, the last one scanned
        // becomes curCheckPoint.
        foreach (var item in GameDataController.listOnHookCheckPoints)
        {
            if (item.saveData.tag_unlock)
            {
                tag_initFirstCheckPoint = false;
                //默认运行点位将会作为当前点位
                if (item.saveData.checkPointState == OnHookCheckPoint_State.Running)
                {
                    curCheckPoint = item;
                    nRunningCount++;
                }
                //重置的点位统计
                if (item.saveData.checkPointState == OnHookCheckPoint_State.Restart)
                {
                    nRestartCount++;
                }
            }
        }
        //如果是第一次进入则去初始化第一个点位
        if (tag_initFirstCheckPoint)
        {
            // First entry: checkpoint 0 is unlocked and set Running, and its successor shows its
            // unlock cost. This needs nextCheckPoint to be linked. The change is saved and then
            // the map is redrawn.
            GameDataController.listOnHookCheckPoints[0].saveData.tag_unlock = true;
            GameDataController.listOnHookCheckPoints[0].saveData.checkPointState = OnHookCheckPoint_State.Running;
            curCheckPoint = GameDataController.listOnHookCheckPoints[0];
            curCheckPoint.nextCheckPoint.saveData.tag_showUnlockMoney = true;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
            tag_initFirstCheckPoint = false;
            nRunningCount++;
            m_OnHookMap.UpdateMap();
        }
        //当未初始化并且3个点位中有两个点位是Restart,那么剩下的点位将会是当前点位（兼容了解锁点位时未再次返回OnHookController界面会出现的问题）
        if (!tag_initFirstCheckPoint && nRunningCount == 0)
        {
            if (nRestartCount < GameDataController.listOnHookCheckPoints.Count)
            {
                int i = nRestartCount;
                GameDataController.listOnHookCheckPoints[i].saveData.tag_unlock = true;
                GameDataController.listOnHookCheckPoints[i].saveData.checkPointState = OnHookCheckPoint_State.Open;
                PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
                m_OnHookMap.UpdateMap();
            }
            m_OnHookMap.ShowMap();
        }
        else
        {
            // Reached only with a Running checkpoint, including the one just set on first entry,
            // so curCheckPoint is non-null.
            Init_Part2();
        }
    }
    /// <summary>
    /// 第二阶段初始化，需要使用curCheckPoint
    /// </summary>
    public void Init_Part2(bool tag_ignoreOffIncome = false)
    {
        //Asset
        txAsset.text = "$" + MoneyFormat.Default(curCheckPoint.saveData.income);
        // Order matters: items must exist before their calculators, and RelateItemAndCalculator
        // pairs the two lists by index.
        SetItems();//设置产业
        SetItemCalculator();//设置ItemCalculator，在产业之后执行
        RelateItemAndCalculator();//对应产业和消耗组
        //刷新额外加成,内部会更新产业消耗
        CalExAddition();
        //如果不是离线进入才计算产业收益和离线收益
        if (!tag_dontShowOfflineIncome)
        {
            StartCalculating();
            if (!tag_ignoreOffIncome)
            {
                m_OnHookOfflineIncome.GetOfflineIncome();
            }
        }
        //升级步骤UI
        ShowUpgradeStepping();
        //刷新经理人列表
        m_OnHookManagerSelect.Init();
        tag_init = true;
        //委托按钮
        ShowOrHideEntrustBtn();
    }

    /// <summary>
    /// 设置消耗量计算行为组
    /// </summary>
    void SetCalManList()
    {
        // Always builds exactly three nodes. The loop links each node to the one after it, and the
        // last node keeps nextCal null.
        listCalManCost.Clear();
        for (int i = 0; i < 3; i++)
        {
            OnHookCalManagerCost ins = new OnHookCalManagerCost();
            switch (i)
            {
                case 0:
                    ins.type = OnHookManager_Type.Millionaire;
                    break;
                case 1:
                    ins.type = OnHookManager_Type.Multimillionaire;
                    break;
                case 2:
                    ins.type = OnHookManager_Type.Billionaire;
                    break;
                default:
                    break;
            }
            listCalManCost.Add(ins);
        }
        //排序(虽然设置了默认等级，但是还是建议按照百万->千万->亿万的顺序排列组)
        for (int i = 0; i < listCalManCost.Count; i++)
        {
            if (i == listCalManCost.Count - 1)
            {
                break;
            }
            listCalManCost[i].nextCal = listCalManCost[i + 1];
        }
    }


    /// <summary>
    /// 刷新额外加成
    /// </summary>
    public void CalExAddition()
    {
        if (tag_tempStop) return;
        double checkPointAdditionValue = 1;
        if (curCheckPoint != null)
        {
            // Without a current checkpoint this factor stays 1.
            checkPointAdditionValue = curCheckPoint.GetFormerAddition();
        }
        checkPointAddition = checkPointAdditionValue;
        //整备加成
        int level = GameDataController._instance.m_QualifyingController.curLv.ID;
        // The table is keyed by the current qualifying level ID; an ID missing from the Dictionary
        // throws KeyNotFoundException.
        qualifyingAddition = GameDataController.dicOnHookMultipleForQualifying[level].addition;
        //成就加成
        achievementAddition = GetAchievementAddtion();
        //时间加成
        if (m_OnHookMulTime.MulTimeSurplus > 0) { mulTimeAddition = mulTimeMul; } else { mulTimeAddition = 1; }
        //总加成
        allExAddition = checkPointAddition * qualifyingAddition * achievementAddition * mulTimeAddition;
        #region 显示
        txCheckPointAddition.text = string.Format(LanguageController.GetText("tx_code_OnHookCheckPointAddition"), MoneyFormat.Default(checkPointAdditionValue));
        txQualifyingAddition.text = string.Format(LanguageController.GetText("tx_code_OnHookQualifyingAddition"), MoneyFormat.Default(qualifyingAddition));
        txAchievementAddition.text = string.Format(LanguageController.GetText("tx_code_OnHookAchievementAddition"), MoneyFormat.Default(achievementAddition));
        UpdateItemIncome();
        #endregion
    }

    /// <summary>
    /// 获得成就乘积
    /// </summary>
    /// <returns></returns>
    private double GetAchievementAddtion()
    {
        double addition = 1;
        int nGetCount = AchievementController.Instance.GetAchievementCount();
        // Percent of achievements obtained, for example 30 of 120 gives 25. With an empty
        // achievement list the float division yields NaN or Infinity.
        float per = (Convert.ToSingle(nGetCount) / Convert.ToSingle(GameDataController.Achievement_Item_Datas.Count)) * 100;
        // Scans from the last entry down and takes the first threshold at or below the percent, so
        // the table is expected in ascending order. Example: thresholds 0, 20, 50 and 25% pick the
        // 20 entry. If none match, the result is 1.
        for (int k = GameDataController.listOnHookMultipleForAchievement.Count - 1; k >= 0; k--)
        {
            OnHookMultiple oriData = GameDataController.listOnHookMultipleForAchievement[k];
            double judge = oriData.achievementJudge;
            if (per >= judge)
            {
                addition = oriData.addition;
                break;
            }
        }
        return addition;
    }
    /// <summary>
    /// 刷新Item收益文本
    /// </summary>
    public void UpdateItemIncome()
    {
        if (curCheckPoint != null)
        {
            foreach (var item in curCheckPoint.listItems)
            {
                item.UpdateIncomeText();
            }
        }
    }

    /// <summary>
    /// 改变升级步骤
    /// </summary>
    public void ChangeUpgradeStepping()
    {
        // Cycles One → Ten → Hundred → Max → One; None and any unknown value go to One.
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
            case OnHookUpgradeSteppint_Type.One:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Ten;
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Hundred;
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.Max;
                break;
            case OnHookUpgradeSteppint_Type.Max:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
            default:
                curUpgradeStepping_Type = OnHookUpgradeSteppint_Type.One;
                break;
        }
        // Converts the type to a number, relabels the button, then lets each item redraw its
        // unlock and upgrade backgrounds for the new step; curCheckPoint must be set.
        UpdateUpgradeStepping();
        ShowUpgradeStepping();
        foreach (var item in curCheckPoint.listItems)
        {
            item.UpdateUnlockAndUpgradeBg();
        }
    }

    /// <summary>
    /// 给升级步骤按钮标签赋予步骤类型
    /// </summary>
    void ShowUpgradeStepping()
    {
        string result = string.Empty;
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                result = "x 1";
                break;
            case OnHookUpgradeSteppint_Type.One:
                result = "x 1";
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                result = "x 10";
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                result = "x 100";
                break;
            case OnHookUpgradeSteppint_Type.Max:
                result = "x Max";
                break;
            default:
                result = "x 1";
                break;
        }
        txUpgradeStepping.text = result;
    }
    /// <summary>
    /// 更新升级步骤类型
    /// </summary>
    void UpdateUpgradeStepping()
    {
        switch (curUpgradeStepping_Type)
        {
            case OnHookUpgradeSteppint_Type.None:
                curUpgradeStepping = 1;
                break;
            case OnHookUpgradeSteppint_Type.One:
                curUpgradeStepping = 1;
                break;
            case OnHookUpgradeSteppint_Type.Ten:
                curUpgradeStepping = 10;
                break;
            case OnHookUpgradeSteppint_Type.Hundred:
                curUpgradeStepping = 100;
                break;
            case OnHookUpgradeSteppint_Type.Max:
                // Max becomes -1, while every other type gives a positive step of 1, 10 or 100.
                curUpgradeStepping = -1;
                break;
            default:
                curUpgradeStepping = 1;
                break;
        }
    }


    #region 外部调用
    /// <summary>
    /// 显示挂机系统
    /// </summary>
    public void ShowOnHookSystem()
    {
        ADManager._instance.PerLoadAD(ADType.HookAD);
        // When CheckName fails, only the click sound plays and nothing else happens.
        bool tag_showOnHook = GameDataController._instance.m_GameStrartController.CheckName();
        if (!tag_showOnHook)
        {
            GameSoundController._instance.PlayOnClickButtonSound();
        }
        if (tag_showOnHook)
        {
            //是否拥有经理人
            if (!CheckHasEnoughPersons(false)) { return; }
            LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
            //显示新手引导
            if (!playData.tag_onHookGuid)
            {
                tag_showGuid = true;
            }
            //初次进入挂机系统
            if (!playData.tag_FirstTimeInOnHook)
            {
                playData.tag_FirstTimeInOnHook = true;
                playData.onHookFormerTime = DateTime.Now.ToString();
                PlayerPrfsTools.Instance.SaveUserData(playData);
                tag_dontShowOfflineIncome = true;//显示离线收益将会导致界面无法初始化收益
            }
            //点击关卡后，启动挂机系统(非第一次进入点击收益栏不需要回到关卡界面，所以不会触发状态tag_dontShowOfflineIncome)
            if (tag_dontShowOfflineIncome)
            {
                tag_dontShowOfflineIncome = false;
                StartCalculating();
            }
            //检测进入收益数量成就
            AchievementController.Instance.OnHookFinishCheckPoint();


            //刷新Mini提示
            MainHintController._instance.ShowHintText();
            //启动
            gameObject.SetActive(true);
            //防止startButton重新激活，导致新手引导动画无法显示
            if (tag_showGuid)
            {
                // The guide is not started here. The next OnGUI call clears this flag and runs
                // ActGuid once.
                tag_showGuid_delay = true;
                GameDataController._instance.m_GameStrartController.SetStartBtnEnable();
            }
            GameSoundController._instance.PlayOnClickButtonSound();
        }
    }
    void OnGUI()
    {
        if (tag_showGuid_delay)
        {
            tag_showGuid_delay = false;
            ActGuid();
        }
    }
    /// <summary>
    /// 启动新手引导
    /// </summary>
    void ActGuid()
    {
        // Reads the test flag through GameDataController's controller reference rather than
        // through this instance.
        if (GameDataController._instance.m_OnHookController.tag_testIgnoreGuid) { return; }
        // The three start-screen buttons are disabled before the guide starts.
        GameDataController._instance.m_GameStrartController.btnStoreTalent.interactable = false;
        GameDataController._instance.m_GameStrartController.btnStoreDiamond.interactable = false;
        GameDataController._instance.m_GameStrartController.btnWatchADGetTalent.interactable = false;
        m_OnHookGuid.ActGuid();
    }

    /// <summary>
    /// 是否拥有足够的经理人
    /// </summary>
    /// <param name="tag_ignoreHint"></param>
    /// <returns></returns>
    public bool CheckHasEnoughPersons(bool tag_ignoreHint = false)
    {
        bool result = false;
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        //当前拥有的经理人数
        int nowCount = playData.millionaireTime + playData.multimillionaireTime + playData.oneHundredMillion;
        if (nowCount >= GetUnlockPersonRequire())
        {
            result = true;
        }
        else
        {
            // With tag_ignoreHint the method returns false without showing any hint.
            if (tag_ignoreHint)
            {
                return result;
            }
            string tx = string.Format(LanguageController.GetText("tx_code_OnHookCantOpen"), unlockPersonRequire);
            MainHintController._instance.ShowMainOtherHint(tx, false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
            return result;
        }
        return result;
    }
    /// <summary>
    /// 开始计算
    /// </summary>
    public void StartCalculating()
    {
        // tag_startCalculating is set here and cleared when SetItemCalculator builds new
        // calculators, so this runs once for each set. m_OnHookOfflineCalculator must already
        // exist from SetItemCalculator.
        if (!tag_startCalculating)
        {
            tag_startCalculating = true;
            curCheckPoint.StartCalculating();
            m_OnHookOfflineCalculator.StartCalculating();
        }
    }
    /// <summary>
    /// 创建活动计算器(在产业创建后执行)
    /// </summary>
    public void SetItemCalculator()
    {
        // Destroys every child, including the previous offline and UI calculators. Unity's Destroy
        // takes effect at the end of the frame, while the list and the flag are reset at once.
        foreach (Transform child in tfItemCalculator)
        {
            Destroy(child.gameObject);
        }
        listCalculator.Clear();
        tag_startCalculating = false;
        // One calculator per item save entry, matching the item count that SetItems creates.
        for (int k = 0, count = curCheckPoint.saveData.listItemSaveData.Count; k < count; k++)
        {
            GameObject obj = Instantiate(objItemCalculatorPre, tfItemCalculator);
            OnHookItemCalculator itemCalculator = obj.GetComponent<OnHookItemCalculator>();
            listCalculator.Add(itemCalculator);
        }
        //离线收益计算器
        GameObject objOffline = Instantiate(objOfflineCalculatorPre, tfItemCalculator);
        // The offline calculator and the UI updater are wired back to this controller; the UI
        // updater starts at once.
        m_OnHookOfflineCalculator = objOffline.GetComponent<OnHookOfflineCalculator>();
        m_OnHookOfflineCalculator.m_OnHookController = this;
        //刷新ui计算器
        GameObject objUpdateUI = Instantiate(objUpdateUIPre, tfItemCalculator);
        m_OnHookUpdateUI = objUpdateUI.GetComponent<OnHookUpdateUI>();
        m_OnHookUpdateUI.m_OnHookController = this;
        m_OnHookUpdateUI.StartUpdate();
    }
    /// <summary>
    /// Item设置
    /// </summary>
    void SetItems()
    {
        foreach (Transform child in tfItemContent)
        {
            Destroy(child.gameObject);
        }
        listItems.Clear();
        curCheckPoint.listItems.Clear();
        // Items are created in save-list order, which later index-based pairing in this file
        // depends on. Each item is bound to its save entry, to its static data by ID, to the
        // checkpoint and to this controller.
        foreach (OnHookItemSaveData itemSaveData in curCheckPoint.saveData.listItemSaveData)
        {
            GameObject obj = Instantiate(objItemPre, tfItemContent);
            OnHookItem item = obj.GetComponent<OnHookItem>();
            item.saveData = itemSaveData;
            item.oriData = GameDataController.dicOnHookItemData[itemSaveData.ID];
            item.ownCheckPoint = curCheckPoint;
            item.m_OnHookController = this;
            curCheckPoint.listItems.Add(item);
            listItems.Add(item);
        }
        //构造图片
        LayoutRebuilder.ForceRebuildLayoutImmediate(tfItemContent.GetComponent<RectTransform>());
        // The layout is rebuilt first; the checkpoint then links and initializes its items.
        curCheckPoint.Init();
    }
    /// <summary>
    /// 绑定Item和ItemCalculator
    /// </summary>
    void RelateItemAndCalculator()
    {
        for (int k = 0; k < listCalculator.Count; k++)
        {
            OnHookItem item = curCheckPoint.listItems[k];
            OnHookItemCalculator itemCalculator = listCalculator[k];
            item.calculator = itemCalculator;
            itemCalculator.item = item;
        }
    }
    /// <summary>
    /// 刷新UI
    /// </summary>
    public void UpdateUI()
    {
        if (curCheckPoint != null)
        {
            txAsset.text = "$" + MoneyFormat.Default(curCheckPoint.saveData.income);
            //显示委托按钮
            if (!curCheckPoint.saveData.tag_showEntrustBtn && !btn_entrust.gameObject.activeSelf)
            {
                if (curCheckPoint.saveData.AllIncome >= dShowEntrust)
                {
                    curCheckPoint.saveData.tag_showEntrustBtn = true;
                    PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
                    ShowOrHideEntrustBtn();
                }
            }
        }
    }
    /// <summary>
    /// 是否隐藏委托按钮
    /// </summary>
    public void ShowOrHideEntrustBtn()
    {
        if (curCheckPoint != null)
        {
            if (curCheckPoint.saveData.tag_showEntrustBtn)
            {
                btn_entrust.gameObject.SetActive(true);
            }
            else
            {
                btn_entrust.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 是否隐藏按钮遮罩（如果经理人足够则直接隐藏）
    /// </summary>
    public void HideBtnMaskLock()
    {
        if (CheckHasEnoughPersons(true))
        {
            objBtnMaskLock.SetActive(false);
        }
        else
        {
            objBtnMaskLock.SetActive(true);
        }
    }
    /// <summary>
    /// 解锁亲眷
    /// </summary>
    public void UnlockFere()
    {
        // For every unlocked checkpoint that has a fere, clears tag_BelongOnHook on it.
        foreach (OnHookCheckPoint onhookCP in GameDataController.listOnHookCheckPoints)
        {
            if (onhookCP.saveData.tag_unlock)
            {
                if (onhookCP.fere != null)
                {
                    onhookCP.fere.tag_BelongOnHook = false;
                }
            }
        }
    }

    public int GetUnlockPersonRequire()
    {
        return unlockPersonRequire;
    }

    /// <summary>
    /// 测试第一次进入挂机界面
    /// </summary>
    void Test_SetFirstIn()
    {
        // Restores first-entry state so the next ShowOnHookSystem treats entry as the first.
        // Zeroing the spent counts raises each surplus in the next OnHookCalManagerCost.Init.
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        playData.tag_FirstTimeInOnHook = false;
        playData.onHookMulTimeSurplus = 0;
        playData.onHookADIncomeTimeSurplus = 0;
        playData.onHookFormerTime = DateTime.Now.ToString();
        playData.costMillionaire = 0;
        playData.costMultiMillionaire = 0;
        playData.costBillionaire = 0;
        PlayerPrfsTools.Instance.SaveUserData(playData);
    }
    #endregion
    #region 测试
    public void Test_ClearMulTime()
    {
        // With MulTimeSurplus at 0, the following CalExAddition sets mulTimeAddition back to 1.
        m_OnHookMulTime.MulTimeSurplus = 0;
        m_OnHookTargetTimeIncome.TimeSurplus = 0;
        //重新刷新时间加成文本
        m_OnHookMulTime.UpdateUI();
        //刷新所有额外加成
        CalExAddition();
    }
    public void Test_AddCurCheckPointIncome(string money)
    {
        if (curCheckPoint == null) { return; }
        try
        {
            // Text that does not parse throws here and is only logged; income and AllIncome stay
            // unchanged.
            double nMulMoney = Convert.ToDouble(money);
            curCheckPoint.saveData.income += nMulMoney;
            curCheckPoint.saveData.AllIncome += nMulMoney;
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
        }
        catch (Exception)
        {
            Debug.Log("输入的金额格式有误");
            return;
        }
    }
    #region 添加经理
    public void Test_AddFamilyPerson(bool clear = false)
    {
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        if (clear)
        {
            playData.millionaireTime = 0;
            playData.multimillionaireTime = 0;
            playData.oneHundredMillion = 0;
            playData.allRound = 0;
        }
        else
        {
            // Adds 5 to each tier and 15 to allRound. HideBtnMaskLock then re-checks the lock mask
            // with the new counts.
            int addCount = 5;
            playData.millionaireTime += addCount;
            playData.multimillionaireTime += addCount;
            playData.oneHundredMillion += addCount;
            int allAddCount = addCount * 3;
            playData.allRound += allAddCount;
        }
        PlayerPrfsTools.Instance.SaveUserData(playData);
        HideBtnMaskLock();
    }
    #endregion
    /// <summary>
    /// 重置新手引导
    /// </summary>
    public void Test_ResetGuid()
    {
        LocalSelfJsonData playData = PlayerPrfsTools.PlayData;
        // Resets the guide to Step1 and clears the done flag, so the next ShowOnHookSystem sets
        // tag_showGuid again.
        playData.m_OnHookGuidStep = OnHookGuidStep.Step1;
        playData.tag_onHookGuid = false;
        PlayerPrfsTools.Instance.SaveUserData(playData);
    }
    #endregion
    #endregion
}
