/*
 * Drives one idle item row in the UI. Init fills texts, sliders and icons from oriData and
 * saveData. UpdateUnlockAndUpgradeBg prices the next upgrade with a geometric series and enables
 * the unlock or upgrade button by comparing against the owning checkpoint's cash. Unlock and
 * Upgrade spend that cash, write the save and refresh the row. The cycle length is
 * saveData.countDown divided by countDownMul, which SetCountDownMul takes from the level table;
 * the attached OnHookItemCalculator counts surplusSec down every 0.1 s and pays out. Upgrade
 * spends the upgradeMoney and adds the lvSteppingCal left by the most recent
 * UpdateUnlockAndUpgradeBg call, so that refresh must come before a click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 父系挂机项目
/// </summary>
public class OnHookItem : MonoBehaviour
{
    [HideInInspector]
    public OnHookItemOriData oriData;
    [HideInInspector]
    public OnHookItemSaveData saveData;
    [HideInInspector]
    public OnHookItem formerItem;
    [HideInInspector]
    public OnHookItem nextItem;
    /// <summary>这个项目所属的存档点</summary>
    [HideInInspector]
    public OnHookCheckPoint ownCheckPoint;
    /// <summary>这个项目的升级幅度</summary>
    [HideInInspector]
    public float LvStepping;
    /// <summary>当前等级数据</summary>
    [HideInInspector]
    public OnHookItemLvData curlvData;
    [HideInInspector]
    public OnHookItemCalculator calculator;
    [HideInInspector]
    public OnHookController m_OnHookController;
    /// <summary>是否已经达到了这个类型的最少时间划分10次</summary>
    [HideInInspector]
    public bool tag_hasBeenSmallestTime;
    /// <summary>剩余时间(秒)</summary>
    public float surplusSec= 0;

    /// <summary>
    /// These two flags are written only by UpdateUnlockAndUpgradeBg and ResetData. Unlock and
    /// Upgrade refuse to act while their flag is false.
    /// </summary>
    private bool tag_allowUnlock;
    private bool tag_allowUpgrade;
    /// <summary>记录时间划分（CountDownMul）是否发生了改变</summary>
    [HideInInspector]
    public bool tag_timeReductionChange;
    /// <summary>用来记录上一次剩余时间</summary>
    [HideInInspector]
    public float formerCountDown;

    /// <summary>
    /// One object per manager slot. SetManagerCount hides those whose index is at or above
    /// oriData.managerCount.
    /// </summary>
    public List<GameObject> listObjManager;

    public Animator aniLvChange;

    public Sprite spAllowUnlock;
    public Sprite spforbidUnlock;
    public Sprite spAllowUpgrade;
    public Sprite spforbidUpgrade;

    public Sprite spManager_none;
    public Sprite spManager_o;
    public Sprite spManager_m;
    public Sprite spManager_multi;
    public Sprite spManager_b;

    public Color blue;

    //索引
    public Text txName;
    public Image icon;
    public Button btn_incomeByHand;
    public Slider sdExp;
    public Text txExp;
    public Slider sdProgress;
    public Text txEarn;
    public Text txTime;
    public Text txFamilyAddition;
    public Text txManagerName1;
    public Text txManagerName2;
    public Text txManagerName3;
    public Image imgManager1;
    public Image imgManager2;
    public Image imgManager3;
    public Image bgUpgrade;
    public Text txUpGrade;
    public Text txUpGradeCost;
    public GameObject objlock;
    public Image bgUnlock;
    public Text txUnlock;
    public GameObject objProgressBg;
    public ParticleSystem ps;
    public Button btn_unlock;
    public Button btn_manager1;
    public Button btn_upgrade;

    //索引end

    /// <summary>时间附加，当时间是最小的单位后开始跳跃计时</summary>
    [HideInInspector]
    public double timeAddition = 1;
    /// <summary>升级需要的钱</summary>
    private double upgradeMoney;
    /// <summary>每级的消耗钱数</summary>
    private double eachUpgradeMoney = 1000;
    private double mulCoefficient = 1000;

    /// <summary>可用于计算的升级幅度</summary>
    private int lvSteppingCal;

    /// <summary>家族加成</summary>
    public double allFamilyAddition = 1;

    /// <summary>所有管理员</summary>
    [HideInInspector]
    public List<OnHookItemManager> listManager = new List<OnHookItemManager>();

    /// <summary>
    /// 初始化这个项目
    /// </summary>
    public void Init()
    {
        // The manual collect button stays hidden until the calculator finds an ended cycle with no
        // manager.
        btn_incomeByHand.gameObject.SetActive(false);
        //加载静态数据
        txName.text = oriData.name;
        // This is a dictionary indexer, so an iconName missing from dicIcon_OnHook throws
        // KeyNotFoundException.
        icon.sprite = GameDataController._instance.m_IconGatherController.dicIcon_OnHook[this.oriData.iconName];
        //--------

        GetCurLvData();

        // The level slider's value is the number of levels past the current row's cumulativeLv.
        // Its maximum is the next row's Lv, or the current row's Lv when this is the last row.
        if (curlvData.nextLvData != null)
        {
            sdExp.maxValue = System.Convert.ToSingle(curlvData.nextLvData.Lv);
        }
        else
        {
            sdExp.maxValue = System.Convert.ToSingle(curlvData.Lv);
        }
        // Order matters here. SetCountDownMul must run before GetCountDown is read for the
        // progress slider, and SetManagerCount fills listManager before CalFamilyAddition sums it.
        SetCountDownMul();
        SetManagerCount();
        CalFamilyAddition();
        ShowFamilyAddition();

        sdExp.value = System.Convert.ToSingle(saveData.curLv - curlvData.cumulativeLv);
        txExp.text = saveData.curLv.ToString();
        sdProgress.maxValue = GetCountDown();
        // The progress bar shows elapsed time, the cycle length minus the remaining seconds.
        sdProgress.value = GetCountDown() - saveData.surplusSec;
        UpdateIncomeText();
        UpdateManagerIcon();
        surplusSec = saveData.surplusSec;
        txTime.text = TimeTool.TranslateTimeFormat(surplusSec);

        // A locked item first shows its price in the disabled style. UpdateUnlockAndUpgradeBg at
        // the end may switch it to the enabled style if the cash is enough.
        if (!saveData.tag_unlock)
        {
            string temp_valueStr = MoneyFormat.Default(oriData.unlockMoney);
            string temp_Str = string.Format(LanguageController.GetText("tx_code_OnHookItemUnlokMoney"), temp_valueStr);
            txUnlock.text = temp_Str;
            txUnlock.color = blue;
            bgUnlock.sprite = spforbidUnlock;
            objlock.SetActive(true);
        }
        else
        {
            objlock.SetActive(false);
        }

        UpdateUnlockAndUpgradeBg();
    }

    /// <summary>
    /// 当玩家点击获得钱财时
    /// </summary>
    public void ClickToGetIncome()
    {
        GameSoundController._instance.PlayOnHookGetItemIncome();
        // This only sets a flag. The calculator's WorkByHand pays on a tick where surplusSec has
        // reached 0.
        calculator.tag_workByHand = true;
    }

    /// <summary>
    /// 展示家族加成
    /// </summary>
    public void ShowFamilyAddition()
    {
        CalFamilyAddition();
        string temp_str = string.Format(LanguageController.GetText("tx_code_OnHookFamilyAdditon"), allFamilyAddition);
        txFamilyAddition.text = temp_str;
    }

    /// <summary>
    /// 计算并赋值 家庭加成
    /// </summary>
    public void CalFamilyAddition()
    {
        // The family addition is the sum of all manager additiong values, raised to at least 1.
        // For example, 0.5 and 2 give 2.5, and no managers give 0, which becomes 1.
        double temp_value = 1;

        double temp_managerAll = 0;
        foreach (OnHookItemManager item in listManager)
        {
            temp_managerAll += item.additiong;
        }

        if (temp_managerAll < 1)
        {
            temp_managerAll = 1;
        }
        temp_value *= temp_managerAll;

        this.allFamilyAddition = temp_value;
    }

    /// <summary>
    /// 刷新左下角营收数字
    /// </summary>
    public void UpdateIncomeText()
    {
        CalFamilyAddition();
        double temp_moneyValue = 0;
        // The shown payout is income × curLv × allExAddition × allFamilyAddition × soloAdditionMul
        // × timeAddition, the same formula the calculator pays. For example, income 2 at level 10
        // with all multipliers at 1 gives $20. A product of exactly 0 is skipped, so the base
        // value stays.
        temp_moneyValue = saveData.income * System.Convert.ToDouble(saveData.curLv);

        double temp_addition = m_OnHookController.allExAddition * allFamilyAddition * saveData.soloAdditionMul * timeAddition;

        if ((temp_addition != 0))
        {
            temp_moneyValue *= temp_addition;
        }

        string temp_str =MoneyFormat.Default(temp_moneyValue);
        // On the shortest cycles the text shows ten times the payout, followed by the localized
        // suffix.
        if (tag_hasBeenSmallestTime)
        {
            temp_str = MoneyFormat.Default(temp_moneyValue * 10);
            temp_str += LanguageController.GetText("tx_code_OnHookSec");
        }
        txEarn.text = "$" +  temp_str;
    }

    /// <summary>
    /// 给数据初始化管家数量
    /// </summary>
    private void SetManagerCount()
    {
        // Every slot object is shown, then the slots are hidden from the end down to managerCount.
        // For example, 3 slots with managerCount 1 hide indices 2 and 1. listManager always
        // receives all three save slots, whatever managerCount is.
        listManager.Clear();

        foreach (GameObject item in listObjManager)
        {
            item.SetActive(true);
        }

        for (int i = listObjManager.Count - 1; i >= oriData.managerCount; i--)
        {
            listObjManager[i].SetActive(false);
        }
        listManager.Add(saveData.manager1);
        listManager.Add(saveData.manager2);
        listManager.Add(saveData.manager3);
    }

    /// <summary>
    /// 当玩家点击申请管家小按钮时
    /// </summary>
    public void ShowManagerSelectTable(int num)
    {
        GameSoundController._instance.PlayOnClickButtonSound();
        m_OnHookController.m_OnHookManagerSelect.ShowTable(num, this);
    }

    /// <summary>
    /// 刷新升级按钮和解锁按钮背景(显示的样式)
    /// </summary>
    public void UpdateUnlockAndUpgradeBg()
    {
        // While the previous item is still locked, nothing here is refreshed, so both buttons keep
        // their previous style and flags.
        if (formerItem != null)
        {
            if (!formerItem.saveData.tag_unlock)
            {
                return;
            }
        }

        // The spendable checkpoint income is the cash compared against, not AllIncome.
        double temp_curMoney = ownCheckPoint.saveData.income;

        if (!saveData.tag_unlock)
        {

            if (oriData.unlockMoney <= ownCheckPoint.saveData.income)
            {
                txUnlock.color = Color.white;
                bgUnlock.sprite = spAllowUnlock;
                tag_allowUnlock = true;
            }
            else
            {
                txUnlock.color = blue;
                bgUnlock.sprite =spforbidUnlock;
                tag_allowUnlock = false;
            }
        }
        else
        {
            // The maximum level is the cumulativeLv of the last table row. An empty table makes
            // count - 1 equal to -1, and the indexer throws.
            int count = GameDataController.listOnHookItemLvData.Count;
            int maxLv = GameDataController.listOnHookItemLvData[count - 1].cumulativeLv;
            if (saveData.curLv >= maxLv)
            {
                tag_allowUpgrade = false;
                string temp_strMaxLv = LanguageController.GetText("tx_code_OnHookHighestLv");
                txUpGrade.text = temp_strMaxLv;
                txUpGradeCost.gameObject.SetActive(false);
                bgUpgrade.color = Color.white;
                tag_allowUpgrade = false;
                return;
            }
            // The controller's stepping selects the branch: 1, 10 or 100 levels per click, or any
            // other value for as many levels as the cash buys.
            lvSteppingCal = m_OnHookController.curUpgradeStepping;

            //下面的计算公式默认抄自于itemUnlockCalculate表
            if (lvSteppingCal == 1)
            {
                // The price of one level is unlockMoney × Qn^curLv, floored. For example, 100 with
                // Qn 2 at level 1 costs 200, the first term of the series used below.
                upgradeMoney = System.Math.Floor(oriData.unlockMoney * System.Math.Pow(oriData.Qn, (double)saveData.curLv));
            }
            else if (lvSteppingCal == 10)//元组10为calculateBy10
            {
                // Sum of the geometric series for the next n levels: unlockMoney * Qn^curLv * (1 -
                // Qn^n) / (1 - Qn). Example: 100, Qn 2, level 1, n 10 gives 200 * 1023 = 204600.
                // Requires Qn other than 1. n stops at the levels left below the maximum.
                lvSteppingCal = System.Math.Min(lvSteppingCal, maxLv - saveData.curLv);
                double temp_v = System.Math.Pow(oriData.Qn, (double)saveData.curLv);
                double temp_v1 = 1 - System.Math.Pow(oriData.Qn, (double)lvSteppingCal);
                double temp_v2 = 1 - oriData.Qn;
                upgradeMoney = System.Math.Floor(oriData.unlockMoney * temp_v * temp_v1 / temp_v2);
            }
            else if (lvSteppingCal == 100)
            {
                // The same series as the 10 case, with n up to 100 and capped at the levels left
                // below the maximum.
                lvSteppingCal = System.Math.Min(lvSteppingCal, maxLv - saveData.curLv);
                double temp_v = System.Math.Pow(oriData.Qn, (double)saveData.curLv);
                double temp_v1 = 1 - System.Math.Pow(oriData.Qn, (double)lvSteppingCal);
                double temp_v2 = 1 - oriData.Qn;
                upgradeMoney = System.Math.Floor(oriData.unlockMoney * temp_v * temp_v1 / temp_v2);
            }
            else//其他按计算升
            {
                // Any other stepping buys as many levels as the cash allows, by solving the same
                // series for n: curLv + n <= log_Qn(Qn^curLv - cash * (1 - Qn) / unlockMoney).
                // Example: 100, Qn 2, level 1, cash 1000 gives log2(12) = 3.58, so n = 2 at a cost
                // of 600. Three levels would cost 1400. n also stops at the maximum.
                double temp_v = System.Math.Pow(oriData.Qn, (double)saveData.curLv);
                double temp_v1 = temp_curMoney * (1 - oriData.Qn) / oriData.unlockMoney;
                double temp_v2 = temp_v - temp_v1;
                double temp_v3 = System.Math.Log(temp_v2, oriData.Qn);
                // If the cash cannot buy even one level, n is forced to 1. The row then shows the
                // price of the next single level, and the comparison below disables the button.
                lvSteppingCal = System.Convert.ToInt32(System.Math.Floor(temp_v3)) - saveData.curLv;
                if (lvSteppingCal < 1)
                {
                    lvSteppingCal = 1;
                }
                lvSteppingCal = System.Math.Min(lvSteppingCal, maxLv - saveData.curLv);
                temp_v1 = 1 - System.Math.Pow(oriData.Qn, (double)lvSteppingCal);
                temp_v2 = 1 - oriData.Qn;
                upgradeMoney = System.Math.Floor(oriData.unlockMoney * temp_v * temp_v1 / temp_v2);
            }

            // In test mode the price is 1, and Upgrade adds 500 levels instead of lvSteppingCal.
            if (m_OnHookController.tag_testUpgrade)
            {
                upgradeMoney = 1;
            }

            // The label shows how many levels this purchase adds.
            string temp_str = string.Format(LanguageController.GetText("tx_code_OnHookUpgradeWord"),lvSteppingCal);
            txUpGrade.text = temp_str;
            txUpGradeCost.text = MoneyFormat.Default(System.Math.Floor(upgradeMoney));

            // The flag set here is what Upgrade checks first.
            if (upgradeMoney <= temp_curMoney)
            {
                bgUpgrade.sprite = spAllowUpgrade;
                txUpGrade.color = Color.white;
                txUpGradeCost.color = blue;
                tag_allowUpgrade = true;
            }
            else
            {
                bgUpgrade.sprite = spforbidUpgrade;
                txUpGrade.color = blue;
                txUpGradeCost.color = Color.white;
                tag_allowUpgrade = false;
            }
        }
    }

    /// <summary>
    /// 当点击解锁时
    /// </summary>
    public void Unlock()
    {
        // The cash is checked again because it may have changed since the last refresh set
        // tag_allowUnlock.
        if (!tag_allowUnlock)
        {
            GameSoundController._instance.PlayOnClickButtonCloseSound();
            return;
        }

        if (this.oriData.unlockMoney <= ownCheckPoint.saveData.income)
        {
            ownCheckPoint.saveData.income = ownCheckPoint.saveData.income - this.oriData.unlockMoney;
            saveData.tag_unlock = true;

            // The new cash and the unlock state are written to the save right after the purchase.
            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
            // The first cycle starts full. StartCalculating then starts the calculator's
            // coroutine, which its tag_start flag keeps to one instance.
            surplusSec = GetCountDown();
            StartCalculating();
            objlock.SetActive(false);
            UpdateUnlockAndUpgradeBg();
            m_OnHookController.UpdateUI();
            GameSoundController._instance.PlayOnHookUnlockItem();
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        }

    }

    /// <summary>
    /// 当点击升级时
    /// </summary>
    public void Upgrade()
    {
        if (!tag_allowUpgrade)
        {
            GameSoundController._instance.PlayOnClickButtonCloseSound();
            return;
        }
        double temp_curMoney = ownCheckPoint.saveData.income;

        if (upgradeMoney <= temp_curMoney)
        {
            GameSoundController._instance.PlayOnHookItemUpgrade();
            ps.Play();
            aniLvChange.Play("OnHookItemLvChange");
            // The price and the level count both come from the last UpdateUnlockAndUpgradeBg call,
            // so they match what the button showed.
            ownCheckPoint.saveData.income = ownCheckPoint.saveData.income - upgradeMoney;
            int temp_stepping = 0;
            if (m_OnHookController.tag_testUpgrade)
            {
                temp_stepping = 500;
            }
            else
            {
                temp_stepping = lvSteppingCal;
            }
            saveData.curLv += temp_stepping;

            //检验是不是超过最大等级
            int count = GameDataController.listOnHookItemLvData.Count;
            int maxLv = GameDataController.listOnHookItemLvData[count - 1].cumulativeLv;
            // The test step of 500 can overshoot, so the level is clamped to the table maximum.
            if (saveData.curLv >= maxLv)
            {
                saveData.curLv = maxLv;
            }

            PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
            // The current row and the level slider are recomputed because the added levels may
            // cross a row threshold.
            GetCurLvData();
            if (curlvData.nextLvData != null)
            {
                sdExp.maxValue = System.Convert.ToSingle(curlvData.nextLvData.Lv);
            }
            else
            {
                sdExp.maxValue = System.Convert.ToSingle(curlvData.Lv);
            }
            sdExp.value = System.Convert.ToSingle(saveData.curLv - curlvData.cumulativeLv);
            txExp.text = saveData.curLv.ToString();
            m_OnHookController.UpdateUI();
            // The next price is computed at the new level, so the following click spends the right
            // amount.
            UpdateUnlockAndUpgradeBg();

            // The whole-number parts of the multiplier are compared before and after
            // SetCountDownMul. A hint appears only when that part changes, and it shows the ratio;
            // for example, 2 to 4 shows 2.
            float formerMul = Mathf.Floor(saveData.countDownMul);
            //实际上没走CountDown，执行也就是记录下来准备进度条开始走的时候赋值到CountDown上
            SetCountDownMul();
            UpdateIncomeText();
            float lastMul = Mathf.Floor(saveData.countDownMul);

            if (lastMul != formerMul)
            {
                float upMuL = lastMul / formerMul;
                string temp_str = string.Format(LanguageController.GetText("tx_code_OnHookHintSpeed"), this.oriData.name, upMuL);
                GameDataController._instance.m_OnHookHint.SetContent(temp_str, this.oriData.iconName);
                GameDataController._instance.m_OnHookHint.ShowHint();
            }
        }
        else
        {
            GameSoundController._instance.PlayOnClickButtonCloseSound();
        }
    }

    /// <summary>
    /// 得到周期时间（秒）
    /// </summary>
    public float GetCountDown()
    {
        // The cycle length in seconds is countDown / countDownMul. For example, 10 / 4 gives 2.5.
        return saveData.countDown / saveData.countDownMul;
    }

    /// <summary>
    /// 设置 saveData的 CountDownMul ,这个用来当时间的分段，如果游戏进度条走的不顺畅的话，你可以把最小单位调长
    /// </summary>
    public void SetCountDownMul()
    {

        float temp_formerCountDownMul = saveData.countDownMul;
        // The table is scanned from the top for the highest row whose cumulativeLv is at or below
        // curLv. If no row matches, the multiplier is left unchanged.
        for (int i = GameDataController.listOnHookItemLvData.Count - 1; i >= 0; i--)
        {
            if (saveData.curLv >= GameDataController.listOnHookItemLvData[i].cumulativeLv)
            {
                saveData.countDownMul = GameDataController.listOnHookItemLvData[i].timeReduction;
                break;
            }
        }

        // The old cycle length is kept so the calculator can preserve the remaining fraction. For
        // example, 5 of 10 s left becomes 2.5 of a new 5 s cycle.
        if (temp_formerCountDownMul != saveData.countDownMul)
        {
            tag_timeReductionChange = true;
            formerCountDown = saveData.countDown / temp_formerCountDownMul;
        }


        // At 0.5 s or less, the progress background is shown only while a manager runs the item.
        if (GetCountDown() <= 0.5f)
        {
            tag_hasBeenSmallestTime = true;
            if (saveData.tag_hasManager)
            {
                objProgressBg.SetActive(true);
            }
            else
            {
                objProgressBg.SetActive(false);
            }
        }
        else
        {
            objProgressBg.SetActive(false);
        }

        // At 0.1 s or less, timeAddition becomes 0.1 / cycle, kept at least 1. For example, a 0.05
        // s cycle gives 2, so each payout per 0.1 s tick counts double. Only ResetData sets it
        // back to 1.
        if (GetCountDown() <= 0.1f)
        {
            double temp_Mul = System.Convert.ToDouble(0.1f / GetCountDown());
            timeAddition = temp_Mul;
            if (timeAddition < 1)
            {
                timeAddition = 1;
            }
        }
    }

    /// <summary>
    /// 当这个项目解锁被时调用
    /// </summary>
    public void StartCalculating()
    {
        if (saveData.tag_unlock)
        {
            calculator.StartCalculating();
        }
    }

    /// <summary>
    /// 刷新管理员头像
    /// </summary>
    public void UpdateManagerIcon()
    {
        txManagerName1.text = GetManagerName(saveData.manager1.type);
        txManagerName2.text = GetManagerName(saveData.manager2.type);
        txManagerName3.text = GetManagerName(saveData.manager3.type);
        imgManager1.sprite = GetManagerSp(saveData.manager1.type);
        imgManager2.sprite = GetManagerSp(saveData.manager2.type);
        imgManager3.sprite = GetManagerSp(saveData.manager3.type);
    }

    /// <summary>
    /// 转换得到管理员名称
    /// </summary>
    private string GetManagerName(OnHookManager_Type type)
    {
        string temp_str = string.Empty;
        switch (type)
        {
            case OnHookManager_Type.None:
                temp_str = string.Empty;
                break;
            case OnHookManager_Type.Ordinary:
                temp_str = LanguageController.GetText("tx_code_OnHookManagerNameOri_white");
                break;
            case OnHookManager_Type.Millionaire:
                temp_str = LanguageController.GetText("tx_code_OnHookManagerNameM_white");
                break;
            case OnHookManager_Type.Multimillionaire:
                temp_str = LanguageController.GetText("tx_code_OnHookManagerNameMulti_white");
                break;
            case OnHookManager_Type.Billionaire:
                temp_str = LanguageController.GetText("tx_code_OnHookManagerNameB_white");
                break;
            default:
                temp_str = string.Empty;
                break;
        }
        return temp_str;
    }

    /// <summary>
    /// 转换得到管理员等级图标
    /// </summary>
    private Sprite GetManagerSp(OnHookManager_Type type)
    {
        Sprite temp_sp = spManager_none;
        switch (type)
        {
            case OnHookManager_Type.None:
                temp_sp = spManager_none;
                break;
            case OnHookManager_Type.Ordinary:
                temp_sp = spManager_o;
                break;
            case OnHookManager_Type.Millionaire:
                temp_sp = spManager_m;
                break;
            case OnHookManager_Type.Multimillionaire:
                temp_sp = spManager_multi;
                break;
            case OnHookManager_Type.Billionaire:
                temp_sp = spManager_b;
                break;
            default:
                temp_sp = spManager_none;
                break;
        }
        return temp_sp;
    }

    /// <summary>
    /// 得到当前等级数据
    /// </summary>
    private void GetCurLvData()
    {
        // This is the same top-down scan as in SetCountDownMul. If curLv is below every
        // cumulativeLv, curlvData keeps its previous value, which is null on the first call.
        for (int i = GameDataController.listOnHookItemLvData.Count - 1; i >= 0; i--)
        {
            OnHookItemLvData itemLvData = GameDataController.listOnHookItemLvData[i];
            if (saveData.curLv >= itemLvData.cumulativeLv)
            {
                this.curlvData = itemLvData;
                break;
            }
        }
    }

    /// <summary>
    /// 这个方法每间隔0.1s调用一次
    /// </summary>
    public void UpdateUI()
    {
        // Only the time text is updated here. The progress slider is driven by the calculator.
        if (!saveData.tag_unlock)
        {
            return;
        }
        txTime.text = TimeTool.TranslateTimeFormat(surplusSec);
    }

    /// <summary>
    /// 重置数据，返回的时候调用
    /// </summary>
    public void ResetData()
    {
        // Runtime flags are cleared, surplusSec is restored from the save, and the calculator's
        // coroutine is stopped so StartCalculating can start it again.
        tag_allowUnlock = false;
        tag_allowUpgrade = false;
        calculator.tag_workByHand = false;
        tag_hasBeenSmallestTime = false;
        timeAddition = 1;
        objProgressBg.SetActive(false);
        surplusSec = saveData.surplusSec;
        calculator.Reset();
    }
}
