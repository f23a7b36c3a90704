/*
 * Covers the idle mode: opening and its guide, item unlocking and hand collection, upgrades,
 * managers, the income boost, target-time income, the solo multiplier shop, offline income, stages
 * and entrust. Earned sets the save's manager counts and restarts the current stage. Open also
 * marks the guide done and shows the system. Managed unlocks the first item under a chosen manager
 * with boost and entrust light cleared, so Pay gives a clean per-cycle figure. Income reads and
 * writes the current stage's saved money directly, and Away and Restart stand in for time spent
 * outside the game.
 */
using UnityEngine;
using Xunit;

// 挂机: 开启与引导, 收益, 升级, 经理, 加成时间, 目标时间收益, 单项加成, 离线收益, 点位, 委托
[Collection("Scene")]
public class OnHookTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static OnHookController OnHook { get { return GameDataController._instance.m_OnHookController; } }

    static LocalSelfJsonData Data { get { return PlayerPrfsTools.PlayData; } }

    /// <summary>
    /// Items are indexed within the current stage only.
    /// </summary>
    static OnHookItem Item(int i) { return OnHook.curCheckPoint.listItems[i]; }

    static double Income
    {
        get { return OnHook.curCheckPoint.saveData.income; }
        set { OnHook.curCheckPoint.saveData.income = value; }
    }

    // 各种经理人各 n 位 (另有普通经理人 n 位), 当前点位重新开始
    static void Earned(int n)
    {
        Data.name = "挂机";
        // allRound counts every round, so 4n rounds minus the 3n earned ones leave n ordinary
        // managers.
        Data.millionaireTime = Data.multimillionaireTime = Data.oneHundredMillion = n;
        Data.allRound = 4 * n;
        Data.costMillionaire = Data.costMultiMillionaire = Data.costBillionaire = 0;
        OnHook.m_OnHookMap.SetTargetCheckPoint(OnHook.curCheckPoint);
        Run("call OnHookMap.TurnToTargetCheckPoint");
    }

    static void Open(int n = 2)
    {
        Earned(n);
        // Marking the guide done lets ShowOnHookSystem open without the guide steps.
        Data.tag_onHookGuid = true;
        Run("call OnHookController.ShowOnHookSystem");
    }

    static OnHookOfflineIncome Offline { get { return OnHook.m_OnHookOfflineIncome; } }

    static OnHookCheckPoint Stage(int i) { return GameDataController.listOnHookCheckPoints[i]; }

    // 第一个产业解锁, 由第 rank 种经理人打理; 没有加成时间与委托亮度
    static OnHookItem Managed(int rank)
    {
        Open();
        // With entrust light and boost time at 0, CalExAddition recomputes allExAddition without
        // either bonus.
        OnHook.curCheckPoint.saveData.formerLight = 0;
        OnHook.m_OnHookMulTime.MulTimeSurplus = 0;
        OnHook.CalExAddition();
        // Called by class name; the unlock test checks that this reaches item 0.
        Run("call OnHookItem.Unlock");
        Run("call OnHookItem.ShowManagerSelectTable 0");
        OnHook.m_OnHookManagerSelect.listManagerItem[rank].Select();
        return Item(0);
    }

    // 每个周期的收益 (不含加成时间)
    static double Pay(OnHookItem item) { return item.saveData.income * OnHook.allExAddition * item.allFamilyAddition; }

    // 逐条关闭排队的提示, 返回显示过的文字
    static string Hints()
    {
        string shown = "";
        // Five rounds of reading the hint, then dismissing it, so up to five queued hints are
        // captured in order.
        for (int i = 0; i < 5; i++) shown += Run("show MainHintController") + Run("call MainHintController.ShowHintText");
        return shown;
    }

    // 在主界面离开 seconds 秒: 之前已记下 seconds - 1 秒, 再暂停 1 秒
    static void Away(float seconds)
    {
        // tag_onMain marks the main screen. time_outside is preset to seconds - 1, and the
        // one-second pause supplies the rest.
        GameDataController.tag_onMain = true;
        GameDataController.time_outside = seconds - 1;
        Run("pause 1");
    }

    [Fact]
    public void OpeningNeedsTwoManagersAndFirstShowsTheGuide()
    {
        // With zero earned managers plus a single millionaire there is only one, below the two
        // needed.
        Earned(0);
        Data.millionaireTime = 1;
        Data.tag_onHookGuid = false;
        Data.m_OnHookGuidStep = OnHookGuidStep.None;
        OnHook.gameObject.SetActive(false);
        Run("call OnHookController.ShowOnHookSystem");
        Assert.False(OnHook.gameObject.activeSelf);
        // The refusal tip names 2, the managers required.
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_OnHookCantOpen"), 2), Run("show MainHintController"));

        Data.multimillionaireTime = 1;
        Run("call OnHookController.ShowOnHookSystem");
        Run("wait 0.1");
        Assert.True(OnHook.gameObject.activeSelf);
        // A second manager opens the system, and the guide starts at step 1.
        Assert.Contains("txStep: " + LanguageController.GetText("tx_code_OnHookGuidStep1"), Run("show OnHookGuid"));
        Run("click btnStep");
        Assert.True(OnHook.m_OnHookManagerSelect.gameObject.activeSelf);
        // The guide's first step is choosing a manager; index 1 is the Millionaire.
        OnHook.m_OnHookManagerSelect.listManagerItem[1].Select();
        Assert.Equal(OnHookManager_Type.Millionaire, Item(0).saveData.manager1.type);
        Run("click btnStep");
        Assert.True(OnHook.m_OnHookMulTime.gameObject.activeSelf);
        // Closing the boost panel ends the guide and saves it as done.
        Run("call OnHookMulTime.Close");
        Assert.True(Data.tag_onHookGuid);
        Assert.False(OnHook.m_OnHookGuid.gameObject.activeSelf);
        // 引导之后, 效率按钮重新打开挂机效率面板
        Run("click btn_mulTime");
        Assert.True(OnHook.m_OnHookMulTime.gameObject.activeSelf);
        Run("call OnHookMulTime.Close");
    }

    [Fact]
    public void ItemIsUnlockedCollectedByHandThenRunByAManager()
    {
        Open();
        OnHookItem item = Item(0);
        Run("call OnHookItem.Unlock");
        Assert.True(item.saveData.tag_unlock);
        Assert.False(item.txUnlock.gameObject.activeInHierarchy);
        // Every stage starts at 100, so unlocking leaves 100 minus the item's unlock price.
        Assert.Equal(100 - item.oriData.unlockMoney, Income);

        // Without a manager, a finished cycle waits for a click; the money stays put until the
        // collect button is used.
        double pay = item.saveData.income * OnHook.allExAddition, income = Income;
        Run("wait 1.5");
        Assert.True(item.btn_incomeByHand.gameObject.activeSelf);
        Assert.Equal(income, Income);
        // One click collects exactly one cycle's pay.
        Run("call OnHookItem.ClickToGetIncome");
        Run("wait 0.2");
        Assert.Equal(income + pay, Income);

        Run("call OnHookItem.ShowManagerSelectTable 0");
        // The first manager row is Ordinary; from then on cycles pay without clicks, at least
        // three in just over three seconds.
        Run("call OnHookManagerItem.Select");
        Assert.Equal(OnHookManager_Type.Ordinary, item.saveData.manager1.type);
        income = Income;
        Run("wait 3.05");
        Assert.True(Income >= income + 3 * pay);
    }

    [Fact]
    public void SecondSetUpRebuildsTheItemsAndCalculatorsThatKeepEarning()
    {
        Managed(0);
        // Init_Part2 with true rebuilds the stage; the counts below must match the save, so
        // nothing old is left in the lists.
        Run("call OnHookController.Init_Part2 true");
        Run("wait 0.1");
        // 旧的产业与计算器已销毁, 列表里只剩新建的, 一一对应
        int count = OnHook.curCheckPoint.saveData.listItemSaveData.Count;
        Assert.Equal(count, OnHook.curCheckPoint.listItems.Count);
        Assert.Equal(count, OnHook.listCalculator.Count);
        Assert.True(Item(0).calculator != null && Item(0).calculator.item == Item(0));
        // 新的计算器开始计算收益
        double income = Income;
        Run("wait 1.5");
        Assert.True(Income > income);
    }

    [Fact]
    public void UpgradeByOneTenHundredAndMaxSpeedsTheCycleByTier()
    {
        Open();
        OnHookItem item = Item(0);
        Run("call OnHookItem.Unlock");
        // A million covers the upgrades below; stepping is then cycled back to x1.
        Income = 1e6;
        while (OnHook.curUpgradeStepping != 1) Run("call OnHookController.ChangeUpgradeStepping");
        // Each upgrade also advances the stepping: x1 takes level 1 to 2, x10 takes it to 12 and
        // x100 to 112; the step after x100 is Max.
        int[] levels = { 2, 12, 112 };
        foreach (int lv in levels)
        {
            Run("call OnHookItem.Upgrade");
            Assert.Equal(lv, item.saveData.curLv);
            Run("call OnHookController.ChangeUpgradeStepping");
        }
        // By level 112 the cycle is 1/8 s, eight times faster, and the hint reports the factor 8.
        Assert.Equal(1f / 8, item.GetCountDown());
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_OnHookHintSpeed"), item.oriData.name, 8), Run("show OnHookHint"));

        // Max buys levels until the money no longer covers the next one, which the price check
        // below confirms.
        Run("call OnHookItem.Upgrade");
        Assert.True(item.saveData.curLv > 113);
        Assert.True(Income < item.oriData.unlockMoney * System.Math.Pow(item.oriData.Qn, item.saveData.curLv));
        Run("call OnHookController.ChangeUpgradeStepping");

        // 离最高级只差 5 级时, x10 只升 5 级, 也只付 5 级的钱
        item.saveData.curLv = 995;
        Income = 1e40;
        Run("call OnHookController.ChangeUpgradeStepping");
        Assert.Equal(string.Format(LanguageController.GetText("tx_code_OnHookUpgradeWord"), 5), item.txUpGrade.text);
        double qn = (double)item.oriData.Qn;
        // The price of level L is unlockMoney × Qn^L, so levels 995 to 999 form a geometric sum,
        // floored as the game charges it.
        double cost = System.Math.Floor(item.oriData.unlockMoney * System.Math.Pow(qn, 995) * (1 - System.Math.Pow(qn, 5)) / (1 - qn));
        Run("call OnHookItem.Upgrade");
        Assert.Equal(1000, item.saveData.curLv);
        Assert.Equal(1e40 - cost, Income);
        while (OnHook.curUpgradeStepping != 1) Run("call OnHookController.ChangeUpgradeStepping");
    }

    [Fact]
    public void ManagerOfEachRankWithinTheRanksEarned()
    {
        // One manager of each kind, so each top rank can be held by a single item only.
        Open(1);
        OnHookManagerSelect select = OnHook.m_OnHookManagerSelect;
        for (int rank = 0; rank < 4; rank++)
        {
            Run("call OnHookItem.ShowManagerSelectTable 0");
            select.listManagerItem[rank].Select();
            Assert.Equal(select.GetManagerType(rank), Item(0).saveData.manager1.type);
            // Rank r gives a manager bonus of r + 1: Ordinary 1 up to the top rank's 4.
            Assert.Equal(rank + 1, Item(0).allFamilyAddition);
        }
        // 唯一的亿万经理人已在第一个产业
        Item(1).ShowManagerSelectTable(0);
        // The top rank is already on item 0, so its row shows 0 left; choosing it does nothing,
        // while Ordinary still works.
        Assert.Equal(0, select.listManagerItem[3].surplus);
        select.listManagerItem[3].Select();
        Assert.Equal(OnHookManager_Type.None, Item(1).saveData.manager1.type);
        select.listManagerItem[0].Select();
        Assert.Equal(OnHookManager_Type.Ordinary, Item(1).saveData.manager1.type);
    }

    [Fact]
    public void BoostTriplesIncomeForTwoHoursByAdOrDiamondsUpToEightHours()
    {
        Open();
        OnHookMulTime boost = OnHook.m_OnHookMulTime;
        // Boost time is cleared and the base addition recorded, so the tripling can be measured.
        boost.MulTimeSurplus = 0;
        OnHook.CalExAddition();
        double addition = OnHook.allExAddition;
        // One ad adds 7,200 s, two hours; the window allows a second's drift.
        Run("call ADManager.GetOnHookMulTime");
        Run("wait 0.1");
        Assert.Equal(3 * addition, OnHook.allExAddition);
        Assert.InRange(boost.MulTimeSurplus, 7199, 7200);

        Data.diamond = 15;
        // With 15 diamonds the first purchase costs 10 and adds two hours. The second, with 5
        // left, fails with the not-enough-diamond tip.
        Run("call OnHookMulTime.AddMulTime_Diamond");
        Run("call OnHookMulTime.AddMulTime_Diamond");
        Assert.Equal(5, Data.diamond);
        Assert.InRange(boost.MulTimeSurplus, 14399, 14400);
        Assert.Contains(LanguageController.GetText("tx_code_heirloomNotEnoughDiamond"), Run("show MainHintController"));
        // Three more ads would make 14,400 + 3 × 7,200 = 36,000 s, but the time stops at the
        // eight-hour cap of 28,800.
        for (int i = 0; i < 3; i++)
        {
            Run("call ADManager.GetOnHookMulTime");
            Run("wait 0.05");
        }
        Assert.InRange(boost.MulTimeSurplus, 8 * 3600 - 1, 8 * 3600);
    }

    [Fact]
    public void TargetTimePaysHalfAnHourOfManagersThenCoolsDownWithTwoSpeedUpsADay()
    {
        Open();
        OnHookTargetTimeIncome target = OnHook.m_OnHookTargetTimeIncome;
        // No cooldown and no speed-ups used today, so the first claim reaches the manager check.
        target.TimeSurplus = 0;
        Data.OnHookSpeedUpTime = 0;
        Run("call OnHookTargetTimeIncome.ShowTab");
        Run("call ADManager.GetOnHookTargetTimeIncome");
        Run("wait 0.1");
        // Without a manager the claim pays nothing and no cooldown starts.
        Assert.Contains(LanguageController.GetText("tx_code_onHookNeedManager"), Run("show MainHintController"));
        Assert.Equal(0, target.TimeSurplus);

        Run("call OnHookItem.Unlock");
        Run("call OnHookItem.ShowManagerSelectTable 0");
        Run("call OnHookManagerItem.Select");
        for (int speedUps = 1; speedUps <= 2; speedUps++)
        {
            // Pay per cycle is taken before the claim; the claim must give 1,800 cycles, with a
            // few seconds of normal earning as slack.
            double income = Income, pay = Item(0).saveData.income * OnHook.allExAddition;
            Run("call ADManager.GetOnHookTargetTimeIncome");
            Run("wait 0.05");
            Assert.InRange(Income - income, 1800 * pay, 1810 * pay);
            // Each claim starts a 900-second cooldown.
            Assert.InRange(target.TimeSurplus, 898, 900);
            Run("call OnHookTargetTimeIncome.ShowTab");
            Assert.True(target.btnSpeedUp.gameObject.activeSelf);
            // A speed-up clears the cooldown and counts toward the two allowed per day.
            Run("call ADManager.GetOnHookTargetTimeIncomeSpeedUp");
            Run("wait 0.05");
            Assert.Equal(0, target.TimeSurplus);
            Assert.Equal(speedUps, Data.OnHookSpeedUpTime);
        }
        // After two speed-ups, the next cooldown offers no speed-up button and the title says so.
        Run("call ADManager.GetOnHookTargetTimeIncome");
        Run("wait 0.05");
        Run("call OnHookTargetTimeIncome.ShowTab");
        Assert.False(target.btnSpeedUp.gameObject.activeSelf);
        Assert.Equal(LanguageController.GetText("tx_code_onHookNoSpeedUp"), target.txTitle.text);
        // 驾校的周期 96 秒: 半小时只完成 18 个周期 (18.75 不进位)
        Assert.Equal(18, target.CalItemIncome(Item(5), 1800) / Pay(Item(5)), 6);
    }

    [Fact]
    public void SoloShopBuysAnItemsTripleAtARisingPrice()
    {
        Open();
        OnHookSoloAddition shop = OnHook.m_OnHookSoloAddition;
        // 100,000 covers the first two offers, 40,000 and 10,000.
        Income = 1e5;
        // 单项加成按钮打开商店, 打开时每0.5秒刷新能否购买
        Run("click btnSoloAddition");
        Run("wait 0.6");
        // Slot 1 costs 40,000 and triples item 1.
        shop.listSoloItems[1].Upgrade();
        Assert.Equal(1e5 - 4e4, Income);
        Assert.Equal(3, Item(1).saveData.soloAdditionMul);
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_OnHookHintEffect"), Item(1).oriData.name, 3), Run("show OnHookHint"));

        OnHookSoloAdditionItem slot = shop.listSoloItems[0];
        slot.Upgrade();
        Assert.Equal(1e5 - 5e4, Income);
        Assert.Equal(3, Item(0).saveData.soloAdditionMul);
        // 空出的位置换上奶茶店的下一个 x3
        Assert.Equal(1, slot.m_OnHookSoloAdditionItemData.num);
        // The next offer costs 1e4 × 4^11, about 4.19e10. The 50,000 left cannot pay it, so the
        // upgrade after the refresh changes nothing.
        Assert.Equal(MoneyFormat.Default(1e4 * System.Math.Pow(4, 11)), slot.txCost.text);
        Run("wait 0.6");
        slot.Upgrade();
        Assert.Equal(1e5 - 5e4, Income);
        // The button toggles the shop, so a second click closes it.
        Run("click btnSoloAddition");
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void PauseOfFortySecondsOffersTheIncomeAwayAndAClaimPaysIt()
    {
        OnHookItem item = Managed(0);
        double pay = Pay(item);
        // With no time recorded outside, the one-second pause alone is too short for an offer, and
        // the counter is back at 0.
        GameDataController.time_outside = 0;
        Run("pause 1");
        Assert.Equal(0, GameDataController.time_outside);
        Assert.False(Offline.gameObject.activeSelf);

        Away(40);
        Assert.True(Offline.gameObject.activeSelf);
        // Forty seconds under a manager offers about 40 cycles of pay, with a few cycles of slack.
        Assert.InRange(Offline.offlineIncome, 39 * pay, 43 * pay);
        double income = Income, offer = Offline.offlineIncome;
        // The plain claim adds the offer once, closes the panel and shows the amount in a hint.
        Run("call OnHookOfflineIncome.OK_GetDafalutOfflineIncome");
        Assert.Equal(income + offer, Income);
        Assert.False(Offline.gameObject.activeSelf);
        Assert.Contains(MoneyFormat.Default(offer), Hints());
    }

    // 离开 30 小时后, 存档记着版本 version, 重新启动并执行 commands; 返回它显示的
    static string Restart(string version, string commands)
    {
        // Last seen 30 hours ago. The save's version, and a boost of 0 so nothing is tripled,
        // decide what the restart shows.
        Data.onHookFormerTime = System.DateTime.Now.AddHours(-30).ToString();
        Data.gameVersion = version;
        Data.onHookMulTimeSurplus = 0;
        PlayerPrfsTools.Instance.WriteOnHookCheckPointData(null);
        // Launches a new game process on the saved data, runs the command script and returns its
        // output.
        return Game.Launch(SceneFixture.SaveDir, commands);
    }

    [Fact]
    public void RestartOffersTheIncomeAwayCappedAtADay()
    {
        OnHookItem item = Managed(0);
        // The offered time reads as 24 hours, and the doubled-income text is based on a full day
        // of pay.
        string output = Restart(AnnouncementManager.Net_version, "wait 10\nshow OnHookOfflineIncome\ncall OnHookOfflineIncome.OK_GetDafalutOfflineIncome\nshow MainHintController\nquit\n");
        Assert.Contains("txOfflineTime: " + string.Format(LanguageController.GetText("tx_code_OnHookOfflineTime"), TimeTool.TranslateTimeFormat(24 * 3600)), output);
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_OnHookDoubleOfflineIncome"), MoneyFormat.Default(24 * 3600 * Pay(item))), output);
    }

    [Fact]
    public void ANewVersionsNoticeShowsFirstAndClosingItOffersTheIncomeAway()
    {
        Managed(0);
        // An empty version differs from the current one, so the new-version notice appears before
        // the offline offer.
        string output = Restart("", "wait 10\nshow OnHookOfflineIncome\nshow AnnouncementManager\ncall AnnouncementManager.CloseAnnouncement\nshow OnHookOfflineIncome\nquit\n");
        // Puts the current version back so later restarts see no notice.
        Data.gameVersion = AnnouncementManager.Net_version;
        int notice = output.IndexOf("AnnouncementManager/txNoticeContent: 欢迎来到本地服务器。");
        Assert.True(notice >= 0);
        Assert.True(output.IndexOf("txOfflineTime") > notice);
    }

    [Fact]
    public void LongPauseIsCappedAtADayAndDoubledByAdOrTenDiamonds()
    {
        OnHookItem item = Managed(0);
        // A day's worth: 86,400 cycles of pay.
        double pay = Pay(item), day = 24 * 3600 * pay;
        // 当前周期还剩 0.25 秒: 一天里完成 86400 个周期, 最后不足一个周期的 0.75 秒不算
        item.surplusSec = item.saveData.surplusSec = 0.25f;
        // Thirty hours away is capped at one day; the ratio to a day must be 1 to nine places.
        Away(30 * 3600);
        Assert.Equal(1, Offline.offlineIncome / day, 9);
        double income = Income, offer = Offline.offlineIncome;
        // The ad claim adds twice the offer.
        Run("call ADManager.GetDoubleOfflineIncome");
        Run("wait 0.05");
        Assert.Equal(income + 2 * offer, Income);

        Away(40);
        // Five diamonds are too few: money stays the same and the panel stays open. With 15, the
        // claim pays double and leaves 5.
        Data.diamond = 5;
        income = Income;
        offer = Offline.offlineIncome;
        Run("call OnHookOfflineIncome.OK_GetMulOfflineIncome_Diamond");
        Assert.Equal(income, Income);
        Assert.True(Offline.gameObject.activeSelf);
        Data.diamond = 15;
        Run("call OnHookOfflineIncome.OK_GetMulOfflineIncome_Diamond");
        Assert.Equal(income + 2 * offer, Income);
        Assert.Equal(5, Data.diamond);
    }

    [Fact]
    public void BoostEndingWhileAwayTriplesOnlyItsOwnSeconds()
    {
        OnHookItem item = Managed(1);
        double pay = Pay(item);
        // An hour of boost covers all 40 s, so every cycle is tripled.
        OnHook.m_OnHookMulTime.MulTimeSurplus = 3600;
        OnHook.CalExAddition();
        Away(40);
        Assert.InRange(Offline.offlineIncome, 3 * 39 * pay, 3 * 43 * pay);
        Run("call OnHookOfflineIncome.OK_GetDafalutOfflineIncome");

        OnHook.m_OnHookMulTime.MulTimeSurplus = 1800;
        OnHook.CalExAddition();
        // Half an hour of boost ends inside the hour away: 1,800 tripled cycles plus 1,800 plain
        // ones, 7,200 pays in all, and the boost is used up.
        Away(3600);
        Assert.InRange(Offline.offlineIncome, (3 * 1800 + 1800 - 2) * pay, (3 * 1800 + 1800 + 8) * pay);
        Assert.Equal(0, OnHook.m_OnHookMulTime.MulTimeSurplus);
        Run("call OnHookOfflineIncome.OK_GetDafalutOfflineIncome");
    }

    [Fact]
    public void StageUnlocksAtThePreviousStagesGoalSwitchesAndRestartsWithItsPartner()
    {
        Open();
        OnHookMap map = OnHook.m_OnHookMap;
        Run("call OnHookMap.ShowMap");
        // One below stage 1's goal of 1e10 is refused with the lock hint and no question.
        Income = 1e10 - 1;
        Stage(1).OnHookMapItem.AskUnlock();
        Assert.Contains(LanguageController.GetText("tx_code_OnHookCheckPointLock"), Hints());
        Assert.False(map.objUnlockAsk.activeSelf);

        // 第一点位买下的 x3, 离开后连同记录一起重置
        Income = 1e10;
        // The x3 bought here on stage 0 (40,000) must be reset when stage 0 is left; money is then
        // raised back to exactly the goal.
        Run("call OnHookSoloAddition.UpdateUI");
        OnHook.m_OnHookSoloAddition.listSoloItems[1].Upgrade();
        Income = 1e10;
        Stage(1).OnHookMapItem.AskUnlock();
        // Unlocking moves to stage 1 and marks stage 0 for restart: 100 money, multiplier back to
        // 1 and the offer back at 40,000.
        Run("call OnHookMap.ActUnlock");
        Assert.Same(Stage(1), OnHook.curCheckPoint);
        Assert.Equal(OnHookCheckPoint_State.Restart, Stage(0).saveData.checkPointState);
        Assert.Equal(100, Stage(0).saveData.income);
        Assert.Equal(1, Item(1).saveData.soloAdditionMul);
        Assert.False(OnHook.m_OnHookSoloAddition.listSoloDatas[1].tag_used);
        Assert.Equal(MoneyFormat.Default(4e4), OnHook.m_OnHookSoloAddition.listSoloItems[1].txCost.text);

        // Stage 2 opens at 1e12; its partner says the unlock words, and tapping locked stage 3
        // gives the lock words.
        Income = 1e12;
        Stage(2).OnHookMapItem.AskUnlock();
        Run("call OnHookMap.ActUnlock");
        Assert.Same(Stage(2), OnHook.curCheckPoint);
        Assert.Contains("txFereHint: " + Stage(2).fere.onHookUnlockWord, Hints());
        Stage(3).OnHookMapItem.SayFereWord();
        Assert.Contains("txFereHint: " + Stage(3).fere.onHookLockWord, Hints());

        Run("call OnHookMap.ShowMap");
        // Restart only asks first; the turn command then moves to stage 0 and marks stage 2 for
        // restart.
        Stage(0).OnHookMapItem.Restart();
        Assert.True(map.objRestartAsk.activeSelf);
        Run("call OnHookMap.TurnToTargetCheckPoint");
        Assert.Same(Stage(0), OnHook.curCheckPoint);
        Assert.Equal(OnHookCheckPoint_State.Restart, Stage(2).saveData.checkPointState);
        Assert.False(map.gameObject.activeSelf);
    }

    [Fact]
    public void EntrustRestartsTheStageForALastingBonusAndTheAdKeepsTheLevels()
    {
        OnHookItem item = Managed(0);
        OnHookCheckPoint cp = OnHook.curCheckPoint;
        item.saveData.curLv = 5;
        // Four quadrillion in total income is worth 300 light.
        cp.saveData.AllIncome = 4e15;
        Income = 4e15;
        Run("call OnHookEntrustIn.ShowTab");
        Assert.Contains("txLight: " + MoneyFormat.Default(300.0), Run("show OnHookEntrustIn"));
        Run("call OnHookEntrustIn.EntrustIn");
        Assert.Equal(300, cp.saveData.formerLight);
        // Entrust restarts the stage: 100 money, and the item back at level 1 but still unlocked.
        Assert.Equal(100, Income);
        Assert.Equal(1, item.saveData.curLv);
        Assert.True(item.saveData.tag_unlock);
        // With 300 light, the addition becomes 7 times the qualifying and achievement bonuses; the
        // success hint names the same 7.
        Assert.Equal(7 * OnHook.qualifyingAddition * OnHook.achievementAddition, OnHook.allExAddition, 6);
        Assert.False(OnHook.m_OnHookEntrustIn.objEntrustAni.activeSelf);
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_OnHookCheckEntrustSuccessful"), MoneyFormat.Default(7.0)), Hints());

        item.saveData.curLv = 5;
        cp.saveData.AllIncome = 1e15;
        // The ad version adds 150 more light at 1e15 total (300 to 450) and keeps the item at
        // level 5.
        Run("call ADManager.GetOnHookEntrustKeepLv");
        Run("wait 0.05");
        Assert.Equal(450, cp.saveData.formerLight);
        Assert.Equal(5, item.saveData.curLv);
        // Clears the light and recomputes, so later tests start without the bonus.
        cp.saveData.formerLight = 0;
        OnHook.CalExAddition();
    }

    [Fact]
    public void EntrustButtonShowsFromATrillionTotalIncome()
    {
        Open();
        OnHookCheckPoint cp = OnHook.curCheckPoint;
        cp.saveData.tag_showEntrustBtn = false;
        OnHook.ShowOrHideEntrustBtn();
        // Just under a trillion, the button stays hidden after the periodic check.
        cp.saveData.AllIncome = 1e12 - 1;
        Run("wait 0.2");
        Assert.False(OnHook.btn_entrust.gameObject.activeSelf);
        // At exactly a trillion it shows, and the shown flag is saved.
        cp.saveData.AllIncome = 1e12;
        Run("wait 0.2");
        Assert.True(OnHook.btn_entrust.gameObject.activeSelf);
        Assert.True(cp.saveData.tag_showEntrustBtn);
    }
}
