/*
 * Computes the income the hook stage earned while the player was away and shows it in a claim
 * panel. GetOfflineIncome measures the wall-clock gap since the saved timestamp when the game
 * restarts, and GetOfflineIncomeForPause takes a gap in seconds for an in-game absence. Both cap
 * the gap at the configured maximum hours and call CalOfflineIncome, which runs each unlocked item
 * through CalItem and sums the results into offlineIncome. ShowOfflineIncome fills the texts and
 * opens the panel. One of the OK_ methods then adds the amount, once or doubled, to the checkpoint
 * totals, saves, and closes the panel. The type field records which entry point ran last, so the
 * coin animation and sound play only on the restart path.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class OnHookOfflineIncome : MonoBehaviour
{
    public OnHookController m_OnHookController;
    public Text txIncome;
    public Text txOfflineTime;
    /// <summary>
    /// Amount from the last calculation, in checkpoint income units; the OK_ methods add it once or
    /// doubled.
    /// </summary>
    [HideInInspector]
    public double offlineIncome;
    //当前时间和离开时的时间差值
    [HideInInspector]
    public float offlineTimeForCal = 0f;
    /// <summary>
    /// Capped away time used for display and for reducing the target-time cooldown; unlike
    /// offlineTimeForCal, CalOfflineIncome never shortens it.
    /// </summary>
    [HideInInspector]
    private float offlineTimeForShow = 0f;

    /// <summary>
    /// Set when the remaining multiplier time covers the whole away time, so every second is paid
    /// at the boosted rate; CalOfflineIncome clears it when it finishes.
    /// </summary>
    private bool tag_mulTimeLonger;
    public Button btnDiamond;
    public GameObject objCostDiamondAskTab;

    //系统发送该弹窗时，请求的类型
    private OnHookOfflineType type = OnHookOfflineType.RestartGame;


    /// <summary>
    /// Running total that CalItem adds each item's income to; both entry points reset it to zero
    /// before calculating.
    /// </summary>
    private double allIncome;

    //用来实现离线收益的动画制作
    public GameObject objAniPre;
    //开始点和结束点
    public Transform tfStartPoint;
    public Transform tfEndPoint;
    //用来存放动画的个数
    public int aniCount = 20;
    /// <summary>
    /// Coin animations created once by CreateCoin and replayed by PlayAni.
    /// </summary>
    public List<PointToPointAni> listAniItem = new List<PointToPointAni>();

    /// <summary>
    /// Keeps repeated GetOfflineIncome calls from creating more coins.
    /// </summary>
    private bool tag_aniCreated;

    //生成金币动画
    private void CreateCoin()
    {
        // Each coin is parented to the start point and given both end points; aniCount is read
        // only here, so later changes don't alter coins already created.
        for (int i = 0; i < aniCount; i++)
        {
            GameObject newGO = Instantiate(objAniPre, this.tfStartPoint);
            PointToPointAni newItem = newGO.GetComponent<PointToPointAni>();
            newItem.Init(this.tfStartPoint, this.tfEndPoint);
            this.listAniItem.Add(newItem);
        }
        this.tag_aniCreated = true;
    }


    /// <summary>
    /// Starts every created coin moving; if no coins were created the loop does nothing.
    /// </summary>
    public void PlayAni()
    {
        foreach (PointToPointAni item in listAniItem)
        {
            item.Move();
        }
    }

    /// <summary>
    /// Restart path, using the gap since the saved onHookFormerTime string parsed with
    /// DateTime.Parse. If tag_FirstTimeInOnHook is false it returns before calculating, which
    /// leaves offlineIncome from any earlier run unchanged. It does not open the panel itself.
    /// </summary>
    public void GetOfflineIncome()
    {
        type = OnHookOfflineType.RestartGame;
        if (!tag_aniCreated)
        {
            CreateCoin();
        }
        DateTime time_Now = System.DateTime.Now;
        LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
        //判定是否第一次进入挂机页面，如果是，本方法不生效
        if (!jd.tag_FirstTimeInOnHook)
        {
            return;
        }
        this.allIncome = 0;
        DateTime time_Former = System.DateTime.Parse(jd.onHookFormerTime);
        // Compare gives a positive result only when now is later than the saved time, so an equal
        // or earlier saved time takes the else branch and yields zero income.
        int gap = DateTime.Compare(time_Now, time_Former);
        if (gap >= 1)
        {
            // Example: with a 2-hour limit and 5 hours away, TotalHours exceeds the limit and both
            // times become 7200 s; with 30 minutes away both become 1800 s.
            TimeSpan ts = time_Now.Subtract(time_Former);
            //如果是长时间离开，最大按照上限时长计算
            if (ts.TotalHours > GameDataController.onHookOfflineMaxHours)
            {
                offlineTimeForCal = GameDataController.onHookOfflineMaxHours * 3600f;
                offlineTimeForShow = GameDataController.onHookOfflineMaxHours * 3600f;
            }
            //否则按照实际离开时长计算
            else
            {
                offlineTimeForCal = System.Convert.ToSingle(ts.TotalSeconds);
                offlineTimeForShow = System.Convert.ToSingle(ts.TotalSeconds);
            }
            // If the remaining multiplier time is at least the away time, the whole gap counts as
            // boosted; otherwise CalOfflineIncome splits the gap in two.
            if (this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus >= this.offlineTimeForCal)
            {
                this.tag_mulTimeLonger = true;
            }
            // CalOfflineIncome may shorten offlineTimeForCal, so the cooldown below is reduced by
            // offlineTimeForShow, which still holds the full capped gap; the TimeSurplus setter
            // clamps the result at zero.
            CalOfflineIncome();
            //也去消耗目标分钟时间收益
            this.m_OnHookController.m_OnHookTargetTimeIncome.TimeSurplus -= offlineTimeForShow;
            Debug.Log("之前的时间点：" + jd.onHookFormerTime + "  之前的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income + "   离线收益值：" + this.offlineIncome);
        }
        else
        {
            // With no positive gap there is nothing to claim, and ShowOfflineIncome skips the
            // panel when the amount is zero.
            this.offlineIncome = 0;
        }
    }

    /// <summary>
    /// In-game path for a gap measured elsewhere, in seconds. It clears GameDataController's
    /// outside flag and time first, so they reset even when a later check returns early. It
    /// produces nothing if the gap is below time_outsideLowest, the panel is already open, or
    /// tag_FirstTimeInOnHook is false. Otherwise it calculates and calls ShowOfflineIncome itself.
    /// </summary>
    public void GetOfflineIncomeForPause(float second)
    {
        type = OnHookOfflineType.InGame;
        this.allIncome = 0;
        float time_Gap = second;
        //先重置环境变量
        GameDataController.tag_outside = false;
        GameDataController.time_outside = 0f;
        if (time_Gap < GameDataController.time_outsideLowest)
        {
            return;
        }
        // Returning while the panel is active leaves an unclaimed offlineIncome unchanged.
        if (this.gameObject.activeSelf)
        {
            return;
        }
        LocalSelfJsonData jd = PlayerPrfsTools.PlayData;
        //判定是否第一次进入挂机页面，如果是，本方法不生效
        if (!jd.tag_FirstTimeInOnHook)
        {
            return;
        }
        // Unlike the restart path, this path does not reduce the target-time cooldown.
        if (time_Gap >= 1)
        {
            //如果是长时间离开，最大按照上限时长计算
            if (time_Gap > (GameDataController.onHookOfflineMaxHours * 3600f))
            {
                offlineTimeForCal = GameDataController.onHookOfflineMaxHours * 3600f;
                offlineTimeForShow = GameDataController.onHookOfflineMaxHours * 3600f;
            }
            //否则按照实际离开时长计算
            else
            {
                offlineTimeForCal = time_Gap;
                offlineTimeForShow = time_Gap;
            }
            if (this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus >= this.offlineTimeForCal)
            {
                this.tag_mulTimeLonger = true;
            }
            CalOfflineIncome();
            Debug.Log("之前的时间点：" + jd.onHookFormerTime + "  之前的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income + "   离线收益值：" + this.offlineIncome);
        }
        else
        {
            this.offlineIncome = 0;
        }
        // Reached on both branches, including zero income; ShowOfflineIncome ignores a zero
        // amount.
        ShowOfflineIncome();
    }

    /// <summary>
    /// Does nothing while GameDataController.tag_hasAnounce is set, and a zero amount leaves the
    /// panel as it is. The texts use localized format strings filled with the money-formatted
    /// amount and the display time, not the possibly shortened calculation time.
    /// </summary>
    public void ShowOfflineIncome()
    {
        if (GameDataController.tag_hasAnounce)
        {
            return;
        }
        //判定数额
        if (this.offlineIncome != 0)
        {
            string incomeText = string.Format(LanguageController.GetText("tx_code_OnHookOfflineIncome"), MoneyFormat.Default(this.offlineIncome));
            this.txIncome.text = incomeText;
            string timeText = string.Format(LanguageController.GetText("tx_code_OnHookOfflineTime"), TimeTool.TranslateTimeFormat(this.offlineTimeForShow));
            this.txOfflineTime.text = timeText;
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Splits the away time into a boosted part and a normal part and sums each item's income
    /// through CalItem. Example: 600 s of multiplier left, 1000 s away, mulTimeMul 2 and
    /// allExAddition 6. Items are paid for 600 s at rate 6 and then 400 s at rate 3, and
    /// MulTimeSurplus drops to 0. If 1500 s had been left, all 1000 s would use rate 6 and 500 s
    /// would remain.
    /// </summary>
    private void CalOfflineIncome()
    {
        double mulTime = 0;
        double normalTime = 0;
        float time_mulTime = 0f;
        //离线时间大于记录值，整个计算将按照翻倍收益值来进行结算
        if (this.tag_mulTimeLonger)
        {
            mulTime = this.m_OnHookController.allExAddition;
            this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus -= offlineTimeForCal;
        }
        //离线时间小于记录值，需要进行分批次结算
        else
        {
            mulTime = this.m_OnHookController.allExAddition;
            time_mulTime = this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus;
            this.offlineTimeForCal = this.offlineTimeForCal - this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus;
            // With MulTimeSurplus at zero the rate is taken unchanged; time_mulTime is then 0, so
            // the boosted CalItem call below pays nothing.
            if (this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus != 0f)
            {
                // allExAddition was multiplied by mulTimeMul while the boost ran, so dividing it
                // out leaves the rate for the seconds after it ran out.
                normalTime = mulTime / this.m_OnHookController.mulTimeMul;
            }
            else
            {
                normalTime = mulTime;
            }
            // This branch uses up all the remaining boost.
            this.m_OnHookController.m_OnHookMulTime.MulTimeSurplus = 0f;
        }

        //校正之后，需要计算一次剩余时间的状态
        this.m_OnHookController.m_OnHookMulTime.UpdateUI();
        // Recomputes allExAddition after MulTimeSurplus has changed; the rates used below were
        // captured in mulTime and normalTime before this call.
        this.m_OnHookController.CalExAddition();
        foreach (OnHookItem item in m_OnHookController.curCheckPoint.listItems)
        {
            // Locked items earn nothing and keep their countdown.
            if (!item.saveData.tag_unlock)
            {
                continue;
            }
            //离线时间大于记录值，整个计算将按照翻倍收益值来进行结算
            if (this.tag_mulTimeLonger)
            {
                CalItem(item, this.offlineTimeForCal, mulTime);
            }
            //离线时间小于记录值，需要进行分批次结算
            else
            {
                // The boosted slice runs first so that its leftover countdown carries into the
                // normal slice.
                CalItem(item, time_mulTime, mulTime);
                this.CalItem(item, this.offlineTimeForCal, normalTime);
            }
            // Copies the saved countdown into the item's runtime field so both match what CalItem
            // computed.
            item.surplusSec = item.saveData.surplusSec;
        }
        this.offlineIncome = this.allIncome;
        this.tag_mulTimeLonger = false;
    }

    /// <summary>
    /// Advances one item's countdown by time seconds and adds the income of completed cycles to
    /// allIncome. different is time minus the seconds left in the current cycle; a negative value
    /// means no cycle completed, so the countdown just shrinks. Otherwise the first completion plus
    /// floor(different / countDown) further cycles are paid. Example: 5 s left, countDown 10, time
    /// 27 gives different 22, times = 2 + 1 = 3 and a new countdown of 10 - 22 % 10 = 8.
    /// </summary>
    private void CalItem(OnHookItem item, float time, double mul)
    {
        float different = time - item.saveData.surplusSec;
        bool tag_outTime = false;
        //理论--不足一个周期：就用Time
        if (different < 0)
        {
            different = 0;
            item.saveData.surplusSec -= time;
        }
        //理论--多于一个周期：用(item.surplus + (item.surplus - different % item.countDown))
        else
        {
            tag_outTime = true;
            item.saveData.surplusSec = item.GetCountDown() - different % item.GetCountDown();
            // Without a manager, the countdown is zeroed and the slider is set to the full
            // countdown, and times is forced to zero below, so the item earns nothing offline.
            if (!item.saveData.tag_hasManager)
            {
                item.saveData.surplusSec = 0;
                item.sdProgress.value = item.GetCountDown() - item.saveData.surplusSec;
            }
        }
        //判定剩余时间
        item.txTime.text = TimeTool.TranslateTimeFormat(item.saveData.surplusSec);
        //理论--有多少个T，取向上最靠近的整数值，times+1
        int times = System.Convert.ToInt32(System.Math.Floor(different / item.GetCountDown()));
        if (tag_outTime)
        {
            times++;
        }
        if (!item.saveData.tag_hasManager)
        {
            times = 0;
        }
        //进入了未计算倍率，则times==0，不生成收益
        if (time == 0)
        {
            times = 0;
        }
        double incomeOfItem = 0;
        //加入倍数
        mul = mul * item.allFamilyAddition * item.saveData.soloAdditionMul * item.timeAddition;
        // The rate is multiplied by the item's family, solo and time additions. If the product is
        // zero, the fallback pays times × income with no level or multiplier.
        if (mul != 0)
        {
            // Each cycle pays income × curLv × mul.
            incomeOfItem = System.Convert.ToDouble(times) * item.saveData.income * System.Convert.ToDouble(item.saveData.curLv) * mul;
        }
        else
        {
            incomeOfItem = System.Convert.ToDouble(times) * item.saveData.income;
        }

        this.allIncome = this.allIncome + incomeOfItem;
    }

    //默认方式
    public void OK_GetDafalutOfflineIncome()
    {
        // Claims the computed amount once. It adds the amount to the spendable income and to the
        // lifetime AllIncome, saves the checkpoint, closes the panel and shows a hint.
        Debug.Log("确认获取 默认 离线收益前的时间点：" + System.DateTime.Now.ToString() + "  确认获取 默认 离线收益前的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
        double inDollars = m_OnHookController.curCheckPoint.saveData.income;
        double outDollars = this.offlineIncome;
        double outDollars_All = m_OnHookController.curCheckPoint.saveData.AllIncome;
        try
        {
            m_OnHookController.curCheckPoint.saveData.income = inDollars + outDollars;
            Debug.Log("确认获取 默认 离线收益后的时间点：" + System.DateTime.Now.ToString() + "  确认获取 默认 离线收益后的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
        }
        catch
        {
            Debug.Log("求营收累计值（参与消耗）超出了c# double类型可计算的范围");
        }
        try
        {
            m_OnHookController.curCheckPoint.saveData.AllIncome = outDollars + outDollars_All;
        }
        catch
        {
            Debug.Log("求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
        }
        //存档
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
        //关闭界面
        this.gameObject.SetActive(false);
        //产生提示信息，离线收益
        string hintText = string.Format(LanguageController.GetText("tx_code_OnHookDoubleOfflineIncome"), MoneyFormat.Default(outDollars));
        MainHintController._instance.ShowMainOtherHint(hintText, true, false, HintType_MainOther.Common);
        //显示
        MainHintController._instance.ShowHintText();
        // type holds whichever Get method ran last, so the coins and sound play only after a
        // restart calculation.
        if (this.type == OnHookOfflineType.RestartGame)
        {
            this.PlayAni();
            GameSoundController._instance.PlayAchievemtnShowSound();
        }

    }

    //双倍获取方式--广告
    public void OK_GetMulOfflineIncome_AD()
    {
        // Same claim as the default path, but offlineIncome is doubled for both totals; this
        // method does no ad handling itself.
        Debug.Log("确认获取 翻倍 离线收益前的时间点：" + System.DateTime.Now.ToString() + "  确认获取 翻倍 离线收益前的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
        double inDollars = m_OnHookController.curCheckPoint.saveData.income;
        double outDollars = this.offlineIncome * 2;
        double outDollars_All = m_OnHookController.curCheckPoint.saveData.AllIncome;
        try
        {
            m_OnHookController.curCheckPoint.saveData.income = inDollars + outDollars;
            Debug.Log("确认获取 翻倍 离线收益后的时间点：" + System.DateTime.Now.ToString() + "  确认获取 翻倍 离线收益后的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
        }
        catch
        {
            Debug.Log("求营收累计值（参与消耗）超出了c# double类型可计算的范围");
        }
        try
        {
            m_OnHookController.curCheckPoint.saveData.AllIncome = outDollars + outDollars_All;
        }
        catch
        {
            Debug.Log("求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
        }
        //存档
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
        //关闭界面
        this.gameObject.SetActive(false);
        //产生预警信息，双倍离线收益
        string hintText = string.Format(LanguageController.GetText("tx_code_OnHookDoubleOfflineIncome"), MoneyFormat.Default(outDollars));
        MainHintController._instance.ShowMainOtherHint(hintText, true, false, HintType_MainOther.Common);
        //显示
        MainHintController._instance.ShowHintText();
        if (this.type == OnHookOfflineType.RestartGame)
        {
            this.PlayAni();
            GameSoundController._instance.PlayAchievemtnShowSound();
        }
    }

    //双倍获取方式--宝石
    public void OK_GetMulOfflineIncome_Diamond()
    {
        // The doubled claim costs a fixed 10 diamonds; with too few, a localized hint shows and no
        // income is added.
        int needDiamond = 10;
        LocalSelfJsonData jsonData = PlayerPrfsTools.PlayData;
        if (jsonData.diamond < needDiamond)
        {
            MainHintController._instance.ShowMainOtherHint(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), false, true, HintType_MainOther.Common);
            MainHintController._instance.ShowHintText();
        }
        else
        {

            // Diamonds are deducted and the user data saved before the income is added.
            jsonData.diamond -= needDiamond;
            PlayerPrfsTools.Instance.SaveUserData(jsonData);
            Debug.Log("确认获取 翻倍 离线收益前的时间点：" + System.DateTime.Now.ToString() + "  确认获取 翻倍 离线收益前的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
            double inDollars = m_OnHookController.curCheckPoint.saveData.income;
            double outDollars = this.offlineIncome * 2;
            double outDollars_All = m_OnHookController.curCheckPoint.saveData.AllIncome;
            try
            {
                m_OnHookController.curCheckPoint.saveData.income = inDollars + outDollars;
                Debug.Log("确认获取 翻倍 离线收益后的时间点：" + System.DateTime.Now.ToString() + "  确认获取 翻倍 离线收益后的关卡总收益：" + m_OnHookController.curCheckPoint.saveData.income);
            }
            catch
            {
                Debug.Log("求营收累计值（参与消耗）超出了c# double类型可计算的范围");
            }
            try
            {
                m_OnHookController.curCheckPoint.saveData.AllIncome = outDollars + outDollars_All;
            }
            catch
            {
                Debug.Log("求营收累计值总值（不参与消耗）超出了c# double类型可计算的范围");
            }

            //关闭界面
            this.gameObject.SetActive(false);
            //产生预警信息，双倍离线收益
            string hintText = string.Format(LanguageController.GetText("tx_code_OnHookDoubleOfflineIncome"), MoneyFormat.Default(outDollars));
            MainHintController._instance.ShowMainOtherHint(hintText, true, false, HintType_MainOther.Common);
            //显示
            MainHintController._instance.ShowHintText();
            //刷新宝石界面
            GameDataController._instance.m_GameStrartController.ShowDiamond();
            if (this.type == OnHookOfflineType.RestartGame)
            {
                GameSoundController._instance.PlayAchievemtnShowSound();
                this.PlayAni();
            }
        }
        //存档
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);

        objCostDiamondAskTab.SetActive(false);
    }

    /// <summary>
    /// Hides the diamond button unless GameDataController's tag_TestIOS is set.
    /// </summary>
    public void HideBtn()
    {
        if (!GameDataController._instance.tag_TestIOS)
        {
            btnDiamond.gameObject.SetActive(false);
        }
    }

}

/// <summary>
/// Records which path opened the offline panel; the class above sets only RestartGame and InGame.
/// </summary>
public enum OnHookOfflineType
{
    //游戏开始重置
    RestartGame,
    //游戏冷却结束
    GameCool,
    //获取时间置换双倍收益
    OfflineInGame,
    //游戏重置下，关掉离线收益界面
    CancelInRestartGame,

    InGame
}
