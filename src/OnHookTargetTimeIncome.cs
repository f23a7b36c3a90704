/*
 * Target-time reward panel. It pays the income that unlocked items with a manager would earn in
 * targetTime seconds, then starts a coldTime cooldown kept in timeSurplus. ShowTab preloads an ad,
 * uses the cooldown and the saved speed-up count to choose which button and title to show, and
 * opens the panel. UpdateUI refreshes the countdown text, SpeedUp clears the cooldown, and the
 * offline income restart path also reduces TimeSurplus.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnHookTargetTimeIncome : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public Button btnLingQu;
    public Button btnSpeedUp;
    public Text txTitle;
    public Text txTargetTimeIncomeSurplus;
    //剩余冷却时间
    private float timeSurplus;
    //目标收益时间
    private float targetTime = 1800f;
    //冷却时间
    private float coldTime = 900f;


    /// <summary>
    /// The setter clamps negative values to zero, so subtracting a long away time leaves 0 rather
    /// than a negative cooldown.
    /// </summary>
    public float TimeSurplus
    {
        get
        {
            return timeSurplus;
        }
        set
        {
            this.timeSurplus = value;
            if (timeSurplus <= 0)
            {
                timeSurplus = 0;
            }
        }
    }

    public void ShowTab()
    {
        //加载广告
        ADManager._instance.PerLoadAD(ADType.HookTimeIncomeAD);
        GameSoundController._instance.PlayOnClickButtonSound();
        SetUI();
        UpdateUI();
        this.gameObject.SetActive(true);
    }

    public void UpdateUI()
    {
        string str = string.Format(LanguageController.GetText("tx_code_onHookColdSurplus"), TimeTool.TranslateTimeFormat(this.TimeSurplus));
        this.txTargetTimeIncomeSurplus.text = str;
    }

    /// <summary>
    /// With no cooldown, only the claim button shows. Otherwise the countdown shows, and the
    /// speed-up button appears only while the saved OnHookSpeedUpTime is below 2.
    /// </summary>
    public void SetUI()
    {
        this.btnLingQu.gameObject.SetActive(false);
        this.btnSpeedUp.gameObject.SetActive(false);
        string codeStr = string.Empty;
        if (this.TimeSurplus == 0)
        {
            this.txTargetTimeIncomeSurplus.gameObject.SetActive(false);
            codeStr = "tx_code_onHookGetTargetTimeIncome";
            this.btnLingQu.gameObject.SetActive(true);
        }
        else
        {
            this.txTargetTimeIncomeSurplus.gameObject.SetActive(true);
            LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
            if (jd.OnHookSpeedUpTime >= 2)
            {
                codeStr = "tx_code_onHookNoSpeedUp";
            }
            else
            {
                codeStr = "tx_code_onHookTargetTimeIncomeNotCold";
                this.btnSpeedUp.gameObject.SetActive(true);
            }
        }
        string str = string.Format(LanguageController.GetText(codeStr));
        this.txTitle.text = str;
    }

    /// <summary>
    /// If nothing would be paid, a need-manager hint shows and the panel closes without starting
    /// the cooldown. Example: targetTime 1800 s and an item countDown of 60 s give 30 paid cycles.
    /// </summary>
    public void GetDefaultMinutesIncome()
    {
        double targetTimeIncome = this.CalIncome(this.targetTime);
        //总结算值，稍后存档至老板手上
        double res_1 = 0;
        double inDollars = this.m_OnHookController.curCheckPoint.saveData.income;
        double outDollars_AllIncome = this.m_OnHookController.curCheckPoint.saveData.AllIncome;
        if (targetTimeIncome == 0)
        {
            string content = string.Format(LanguageController.GetText("tx_code_onHookNeedManager"));
            MainHintController._instance.ShowMainOtherHint(content, false, true, HintType_MainOther.Common);
            //显示
            MainHintController._instance.ShowHintText();
            this.gameObject.SetActive(false);
            return;
        }
        //老板直接获取
        try
        {
            res_1 = inDollars + targetTimeIncome;
            m_OnHookController.curCheckPoint.saveData.income = res_1;
        }
        catch
        {
            Debug.Log("获得默认目标分钟时间收益，求营收累计值（参与消耗）超出了c# double类型可计算的范围");
        }

        try
        {
            res_1 = outDollars_AllIncome + targetTimeIncome;
            m_OnHookController.curCheckPoint.saveData.AllIncome = res_1;
        }
        catch
        {
            Debug.Log("获得默认目标分钟时间收益，求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
        }
        //得到奖励后，设置冷却时间
        LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
        // The cooldown is set and copied into onHookADIncomeTimeSurplus before the checkpoint is
        // written.
        TimeSurplus = coldTime;
        jd.onHookADIncomeTimeSurplus = TimeSurplus;
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(jd);
        string txt = string.Format(LanguageController.GetText("tx_ui_onHookGetIncome"), MoneyFormat.Default(targetTimeIncome));

        MainHintController._instance.ShowMainOtherHint(txt, true, true, HintType_MainOther.Common);
        //显示
        MainHintController._instance.ShowHintText();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Refreshes allExAddition first, then sums CalItemIncome over unlocked items that have a
    /// manager. The cycle count ignores each item's current countdown and any partial cycle.
    /// </summary>
    public double CalIncome(float pTime)
    {
        double res = 0;
        this.m_OnHookController.CalExAddition();
        foreach (OnHookItem item in m_OnHookController.curCheckPoint.listItems)
        {
            if (item.saveData.tag_unlock)
            {
                if (item.saveData.tag_hasManager)
                {
                    try
                    {
                        res += CalItemIncome(item, pTime);
                    }
                    catch
                    {
                        Debug.Log("计算指定时间收益时，计算总值超出double界限");
                    }
                }
            }
        }
        return res;
    }

    public double CalItemIncome(OnHookItem pItem, float pTime)
    {
        double res = 0;
        // Example: pTime 1800 and countDown 70 give floor(25.7) = 25 cycles.
        int times = System.Convert.ToInt32(System.Math.Floor(pTime / pItem.GetCountDown()));
        double income_item = pItem.saveData.income * System.Convert.ToDouble(pItem.saveData.curLv);
        double mul = GameDataController._instance.m_OnHookController.allExAddition * pItem.allFamilyAddition * pItem.saveData.soloAdditionMul * pItem.timeAddition;
        // If the combined multiplier is zero, each cycle pays income × curLv without any
        // multiplier.
        if (mul != 0)
        {
            income_item = income_item * mul;
        }
        try
        {
            res = System.Convert.ToDouble(times) * income_item;
        }
        catch
        {
            Debug.Log("计算指定时间收益时，计算总值超出double界限");
        }
        return res;

    }


    /// <summary>
    /// Clears the cooldown and redraws the buttons; the saved speed-up count is not changed here.
    /// </summary>
    public void SpeedUp()
    {
        this.TimeSurplus = 0;
        SetUI();
    }
}
