/*
 * Plays whole runs through text commands: naming, starting, advancing years, illness, retirement,
 * game over and restart, achievements and the local rank list kept in PlayerPrefs. StartRun resets
 * save flags and process data, then polls until isGameStart turns true, so each run begins at age
 * 20 with known money. Hints closes the queued hint boxes one by one and collects their text; that
 * is how year-end messages are read. Tests that change the rank list, language or achievement
 * counters put the saved values back at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// 一局: 开局, 下一年, 退休, 游戏结束与重来, 成就
[Collection("Scene")]
public class NormalRunTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static Player P { get { return GameDataController._instance.m_Player; } }
    static UIController UI { get { return GameDataController._instance.m_UIController; } }
    static GameOverUIController Over { get { return GameDataController._instance.m_GameOverUIController; } }
    static GameHintController Hint { get { return GameHintController._instance; } }
    /// <summary>
    /// The save object whose flags and counters persist across runs within the shared scene.
    /// </summary>
    static LocalSelfJsonData Data { get { return PlayerPrfsTools.PlayData; } }

    // 取名后开一局; firstRun: 第一局 (取名后的那一局), unlockRoll: 身份随机已解锁
    static void StartRun(bool firstRun = false, bool unlockRoll = false)
    {
        // A name is entered only when the save has none; later runs reuse it.
        if (Data.name == string.Empty)
        {
            Run("type infSetName 常规");
            Run("call GameStrartController.InputFieldEnterEvent");
        }
        // These flags decide whether the identity is rolled and which button the retire panel
        // offers.
        Data.tag_FirstTimeIn = firstRun;
        Data.tag_unlockRollIdentity = unlockRoll;
        Data.tag_deleteAD = false;
        PlayerPrefs.SetInt("IsFirst_Record", 1);
        GameDataController.isGameStart = false;
        GameDataController.isill = false;
        // Clears per-run counts such as goToHospitalTimes, which tests assert from a zero start.
        GameProcessData.Instance.ResetAllData();
        Run("call GameStrartController.StartNormalGame");
        // Polls for at most 50 × 0.1 s = 5 s; if the start never happens, the assert below fails
        // instead of hanging.
        for (int i = 0; i < 50 && !GameDataController.isGameStart; i++)
            Run("wait 0.1");
        Assert.True(GameDataController.isGameStart);
        Run("wait 0.3");
    }

    static void NextYear() { Run("call UIController.OnClickNextYear"); }

    // 点掉今年的提示, 逐条
    static List<string> Hints()
    {
        List<string> shown = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            // Picks the first active box in this fixed order. The loop caps at 20 clicks, so a box
            // that never closes cannot loop forever.
            GameObject box = new[] { Hint.hint_UI, Hint.objGoodsMsg, Hint.needWait_Obj, Hint.objBBCHint }.FirstOrDefault(b => b.activeSelf);
            if (box == null) break;
            shown.Add(box.GetComponentInChildren<UnityEngine.UI.Text>().text);
            // Clicking a box by its object name dismisses it and lets the next queued hint appear.
            Run("click " + box.name);
        }
        return shown;
    }

    [Fact]
    public void AnUnnamedPlayerIsSentToTheNameAndTheFirstRunStartsSimple()
    {
        // Wiping local data and the init flag makes the game behave like a first install, so
        // starting must stop at the name entry.
        Game.ToMenu();
        Run("call GameStrartController.ClearAllLocalData");
        GameDataController.tag_LocalSelfDataInit = false;
        GameDataController.isGameStart = false;
        Run("call GameStrartController.StartNormalGame");
        Run("wait 1");
        Assert.True(GameDataController._instance.m_GameStrartController.objSetName.activeSelf);
        Assert.False(GameDataController.isGameStart);

        Run("type infSetName 开局");
        Run("call GameStrartController.InputFieldEnterEvent");
        // Entering the first name marks the save as a first run.
        Assert.True(Data.tag_FirstTimeIn);
        StartRun(firstRun: true);
        Assert.Equal(Identity.simple, P.GetIdentity());
        Assert.Equal(100000, P.money);
        // The first run's hospital fee is 1,000,000; later unrolled runs use 200,000.
        Assert.Equal(1000000, P.ill_Money);
        Assert.False(Data.tag_FirstTimeIn);
        Assert.Equal(20, GameDataController.year);
        // The money label uses thousands separators.
        Assert.Contains("UIController/money_UI: 100,000", Run("show UIController"));
        Assert.Equal(LanguageController.GetText("tx_code_indentityTip_03"), Hint.hint_Text.text);
        // The shop offers between one and five goods, each with a positive price.
        List<Item_Shop> goods = GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>().GetMShopItems();
        Assert.InRange(goods.Count, 1, 5);
        Assert.All(goods, g => Assert.True(g.price > 0));
    }

    [Fact]
    public void LaterRunsRollTheIdentityOnlyOnceUnlocked()
    {
        // Without the roll unlocked, every run is the simple identity.
        for (int i = 0; i < 3; i++)
        {
            StartRun();
            Assert.Equal(Identity.simple, P.GetIdentity());
            Assert.Equal(100000, P.money);
            Assert.Equal(200000, P.ill_Money);
        }
        HashSet<Identity> seen = new HashSet<Identity>();
        // Rolls up to 30 runs and stops once a Normal identity appears; each roll must match its
        // own starting money.
        for (int i = 0; i < 30 && !seen.Contains(Identity.Normal); i++)
        {
            StartRun(unlockRoll: true);
            seen.Add(P.GetIdentity());
            // Expected money per identity: Difficult 5,000, Normal 10,000, anything else 100,000.
            // The record's second line and the start hint must agree with it.
            long money = P.GetIdentity() == Identity.Difficult ? 5000 : P.GetIdentity() == Identity.Normal ? 10000 : 100000;
            Assert.Equal(money, P.money);
            Assert.Contains(money.ToString("N0"), P.GetPlayerRecord()[1]);
            Assert.Contains(money == 5000 ? "白手起家" : money == 10000 ? "普通人" : "富二代", Hint.hint_Text.text);
        }
        Assert.Contains(Identity.Normal, seen);
    }

    [Fact]
    public void NextYearAgesPaysTheCompanyAndShowsTheHintsOneByOne()
    {
        StartRun();
        // Clears the start hints first, so the later Hints call sees only this year's messages.
        Hints();
        // Freeze time 0 makes the new industry pay in the coming year, so its income can be
        // checked exactly.
        P.BuyIndustry(0, 1000, 20, IndustryState.open);
        P.GetIndustryBuyData(0).currentFreezeTime = 0;
        long money = P.money, income = P.GetIndustryBuyData(0).CalculateIncome();
        Assert.True(income > 0);
        List<long> prices = GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>().GetMShopItems().Select(g => g.price).ToList();

        NextYear();
        Assert.Equal(21, GameDataController.year);
        Assert.Equal("21", UI.yera_UI.text);
        // Money rises by exactly the industry income, so nothing else is charged in this year.
        Assert.Equal(money + income, P.money);
        Assert.True(P.GetReputation() > 0);
        // One year costs one health point: 100 becomes 99.
        Assert.Equal(99, P.GetHealth());
        List<long> newPrices = GameObject.FindGameObjectWithTag("shop").GetComponent<ShopController>().GetMShopItems().Select(g => g.price).ToList();
        // Shop prices are rerolled each year.
        Assert.NotEqual(prices, newPrices);

        // At least two hints must queue, one naming the industry together with its formatted
        // income.
        List<string> shown = Hints();
        Assert.True(shown.Count >= 2);
        Assert.Contains(shown, s => s.Contains(P.GetIndustryBuyData(0).m_Data.name) && s.Contains(income.ToString("N0")));
        Assert.False(Hint.hint_UI.activeSelf);
    }

    [Fact]
    public void NoHealthMeansHospitalTheNurseAndRecoveryTwoYearsLater()
    {
        StartRun();
        // Person 2004 stays hidden until the first hospital stay.
        Appointment_Person nurse = GameDataController.Appointment_Persons_Datas[2004];
        Assert.False(nurse.objBtn.activeSelf);
        // A change of -150 takes health to zero or below whatever it was.
        P.ChangeHealth(-150);

        NextYear();
        // Falling ill counts one hospital trip, reveals the nurse and keeps her out of the random
        // roll pool.
        Assert.True(GameDataController.isill);
        Assert.Equal(1, GameProcessData.Instance.goToHospitalTimes);
        Assert.True(nurse.objBtn.activeSelf);
        Assert.DoesNotContain(nurse, GameDataController.Appointment_FactRollPersons_Datas);
        List<string> shown = Hints();
        // The illness tip is formatted with 2, the years of the stay.
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_isIllTip"), 2), shown);
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_HidePersonAppear"), nurse.name), shown);

        // Still ill after one more year; recovered after the second, with health back to 100 and
        // no further trip counted.
        NextYear();
        Assert.True(GameDataController.isill);
        NextYear();
        Assert.False(GameDataController.isill);
        Assert.Equal(100, P.GetHealth());
        Assert.Equal(1, GameProcessData.Instance.goToHospitalTimes);
    }

    // 住院概率表的第一行也掷骰: 表从健康0那行起时, 健康10按那行的概率住院
    [Fact]
    public void TheFirstRowOfTheHospitalTableAlsoRolls()
    {
        StartRun();
        List<InHospitalRate> table = GameDataController.InHospitalRate_Datas;
        // A two-row table: health 0 rolls at 100%, health 20 at 0%. Health 10 falls in the first
        // row and must be hospitalised.
        GameDataController.InHospitalRate_Datas = new List<InHospitalRate> { new InHospitalRate { hp = 0, rate = 100 }, new InHospitalRate { hp = 20, rate = 0 } };
        P.ChangeHealth(10 - P.GetHealth());
        P.UpdateillTime();
        // The original table is put back before the asserts, so a failure cannot leave the stub in
        // place.
        GameDataController.InHospitalRate_Datas = table;
        Assert.True(GameDataController.isill);
        Assert.Equal(1, GameProcessData.Instance.goToHospitalTimes);
        Hints();
        // Clears the illness so the shared scene does not carry it into the next run.
        GameDataController.isill = false;
    }

    [Fact]
    public void TheMaterialGirlAppearsOnceTheTotalReachesTenMillion()
    {
        StartRun();
        Appointment_Person girl = GameDataController.Appointment_Persons_Datas[2002];
        // 9,000,000 is below the ten-million total, so a year passes without her appearing.
        P.money = 9000000;
        NextYear();
        Assert.False(girl.objBtn.activeSelf);
        P.money = 10000000;
        NextYear();
        Assert.True(girl.objBtn.activeSelf);
        // She must be listed once only, not added again each year.
        Assert.Equal(1, UIController.appointmentController.listDefaultIsShow.Count(p => p == girl));
    }

    [Fact]
    public void AtTheLastAgeTheRetirePanelOpensAndADelayAddsFiveYears()
    {
        StartRun();
        // With ads removed, the retire panel offers the delay button instead of the ad.
        Data.tag_deleteAD = true;
        GameDataController.year = 69;
        // From 69, one year reaches 70, the last age, without the panel yet.
        NextYear();
        Assert.Equal(70, GameDataController.year);
        Assert.False(UI.beforeGameOver_UI.activeSelf);

        // At 70 the step does not age the player; it opens the retire panel instead.
        NextYear();
        Assert.Equal(70, GameDataController.year);
        Assert.True(UI.beforeGameOver_UI.activeSelf);
        Assert.True(UI.btn_DelayRetired.gameObject.activeSelf);
        Assert.False(UI.btn_RetiredAD.gameObject.activeSelf);

        // A delay raises the maximum from 70 to 75 and plays the pending year, giving 71.
        Run("call UIController.DelayRetired");
        Assert.Equal(75, P.year_Max);
        Assert.Equal(71, GameDataController.year);
        Assert.Equal("75", UI.maxYera_UI.text);
        Assert.True(GameDataController.isGameStart);

        // At the new maximum, the next step ends the run and opens the game-over screen.
        GameDataController.year = 75;
        NextYear();
        Assert.False(GameDataController.isGameStart);
        Assert.Equal(75, GameDataController.year);
        Assert.True(Over.gameObject.activeSelf);
    }

    [Fact]
    public void WithoutAdRemovalTheRetirePanelOffersTheAd()
    {
        StartRun();
        // Starting at 70 opens the panel on the first step; with ads not removed, only the ad
        // button shows.
        GameDataController.year = 70;
        NextYear();
        Assert.True(UI.beforeGameOver_UI.activeSelf);
        Assert.True(UI.btn_RetiredAD.gameObject.activeSelf);
        Assert.False(UI.btn_DelayRetired.gameObject.activeSelf);
        // Stepping again ends the run, and it counts as a full game.
        NextYear();
        Assert.False(GameDataController.isGameStart);
        Assert.True(GameDataController._instance.m_QualifyingController.m_QualifyingSettlementController.tag_PlayFullGame);
    }

    [Fact]
    public void GameOverTypesTheRecordsAddsPointsAndOkStartsAgainClean()
    {
        StartRun();
        // Two years make the final age 22, which the first record line shows.
        NextYear();
        NextYear();
        // 2,000,000 must appear formatted in the first record line, and the evaluation must be one
        // whose remark starts with 小有积蓄.
        P.money = 2000000;
        P.ChangeReputation(50);
        int points = Data.sciencePoint, rounds = Data.allRound;
        Run("call UIController.AheadRetired");
        Assert.False(GameDataController.isGameStart);
        Assert.True(Over.gameObject.activeSelf);
        // The long wait lets the game-over screen finish showing its records before it is read and
        // the Ok button appears.
        Run("wait 10");
        string screen = Run("show GameOverUIController");
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_PlayerNameRecord"), Data.name), screen);
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_gameOverLine01"), 22, "2,000,000"), screen);
        Assert.Contains(GameDataController.Remark_Content_Datas.Values, r => r.StartsWith("小有积蓄") && screen.Contains("evaluation_UI: " + r));
        Assert.True(Over.Ok_Button.activeSelf);
        // This run earns 3 science points and one more completed round.
        Assert.Equal(points + 3, Data.sciencePoint);
        Assert.Equal(rounds + 1, Data.allRound);

        // Ok closes the game-over screen and returns to the start button with the hospital count
        // reset to 0.
        Run("click Ok_Button");
        Assert.False(Over.gameObject.activeSelf);
        Assert.True(GameDataController._instance.m_GameStrartController.btnStart.gameObject.activeSelf);
        Assert.Equal(0, GameProcessData.Instance.goToHospitalTimes);

        StartRun();
        Assert.Equal(20, GameDataController.year);
        Assert.Equal("20", UI.yera_UI.text);
        Assert.Equal(100000, P.money);
        Assert.Equal(0, P.GetReputation());
        Assert.Equal(100, P.GetHealth());
        // A fresh run starts with only the two base record lines.
        Assert.Equal(2, P.GetPlayerRecord().Count);
    }

    // 家族统计按最后的声望记: 一千以上是显赫之名, 一到五十九是无名之辈
    [Fact]
    public void TheFamilyCountsAHighReputationAsIllustriousAndALowOneAsNobody()
    {
        foreach (int reputation in new[] { 1200, 30 })
        {
            // The counters are read before each run, because the save keeps them across runs.
            int legends = Data.LegendsTime, unknown = Data.unknownTime;
            StartRun();
            P.ChangeReputation(reputation);
            Run("call UIController.AheadRetired");
            Run("wait 10");
            Run("click Ok_Button");
            Assert.Equal(legends + (reputation >= 1000 ? 1 : 0), Data.LegendsTime);
            Assert.Equal(unknown + (reputation >= 1000 ? 0 : 1), Data.unknownTime);
        }
    }

    // 提前退休的按钮先问一声: 取消接着玩, 确定结束本局; 回到开始画面后不再显示那句问话
    [Fact]
    public void TheEarlyRetireButtonAsksFirstAndOkEndsTheRun()
    {
        StartRun();
        // The question text is kept so the start screen can be checked for it after the run ends.
        string ask = LanguageController.GetText("tx_ui_earlyOver");
        Run("click btnAheadRetired");
        Assert.Contains("objAheadRetired/txAheadRetired: " + ask, Run("show objAheadRetired"));
        // Cancel closes the question and the run goes on.
        Run("click btnCancelAheadRetired");
        Assert.True(GameDataController.isGameStart);
        Run("click btnAheadRetired");
        Run("click btnOkAheadRetired");
        Assert.False(GameDataController.isGameStart);
        Assert.True(Over.gameObject.activeSelf);
        Run("wait 10");
        Run("click Ok_Button");
        Assert.DoesNotContain(ask, Run("show StartScreen"));
    }

    [Fact]
    public void TheLocalRankListKeepsTheBestSeven()
    {
        // Seven opponents with 1M to 7M; rankNo 8 - i gives the 7M player rank 1.
        RanklistJsonData list = new RanklistJsonData { listRanklistPlayer = new List<RanklistPlayer>() };
        for (int i = 1; i <= 7; i++)
            list.listRanklistPlayer.Add(new RanklistPlayer { rankNo = 8 - i, name = "对手" + i, money = i * 1000000L });
        // The rank list is read from and written to PlayerPrefs as JSON under this key.
        PlayerPrefs.SetString("RanklistData", JsonUtility.ToJson(list));
        StartRun();
        P.money = 5500000;
        Run("call UIController.AheadRetired");

        List<RanklistPlayer> top = JsonUtility.FromJson<RanklistJsonData>(PlayerPrefs.GetString("RanklistData")).listRanklistPlayer;
        Assert.Equal(7, top.Count);
        // 5.5M slots in third, the 1M entry drops off to keep seven, and the ranks are renumbered
        // 1 to 7.
        Assert.Equal(new long[] { 7000000, 6000000, 5500000, 5000000, 4000000, 3000000, 2000000 }, top.Select(r => r.money));
        Assert.Equal(Data.name, top[2].name);
        Assert.Equal(Enumerable.Range(1, 7), top.Select(r => r.rankNo));
        Run("wait 10");
        Run("click Ok_Button");
    }

    [Fact]
    public void AHospitalStayShowsUnlockedOnTheAchievementWall()
    {
        // Zeroing the counter makes the hospital stay in this run the first one.
        Data.heartBoom = 0;
        StartRun();
        Run("call GameStrartController.ShowAchievement");
        // A non-null material marks a locked cell here; a null one marks it lit.
        Assert.NotNull(GameDataController.Achievement_Item_Datas[1003].imgIcon.material);
        Run("click btnCloseAchievement");
        P.ChangeHealth(-150);
        NextYear();
        // The year in hospital adds one to heartBoom. Cell 1003 must be lit after the run ends,
        // while 1018 stays locked.
        Assert.Equal(1, Data.heartBoom);
        Run("call UIController.AheadRetired");
        Run("wait 10");
        Run("click Ok_Button");

        Run("call GameStrartController.ShowAchievement");
        Assert.Null(GameDataController.Achievement_Item_Datas[1003].imgIcon.material);
        Assert.NotNull(GameDataController.Achievement_Item_Datas[1018].imgIcon.material);
        Run("click btnCloseAchievement");
    }

    [Fact]
    public void AnUnmarriedRunPastAHundredMillionLightsTheCellsNamedForWhatItReached()
    {
        // 别的测试的局也计了成就: 存档里的成就计数先清零, 测完放回
        FieldInfo[] counters = typeof(LocalSelfJsonData).GetFields().SkipWhile(f => f.Name != "entrepreneur").TakeWhile(f => f.Name != "heirloomState").Append(typeof(LocalSelfJsonData).GetField("oneHundredMillion")).ToArray();
        object[] kept = counters.Select(f => f.GetValue(Data)).ToArray();
        // ChangeType converts 0 to each field's own type, so int and long counters can both be
        // zeroed.
        foreach (FieldInfo f in counters) f.SetValue(Data, System.Convert.ChangeType(0, f.FieldType));
        StartRun(firstRun: true);
        // With no marriage and 150,000,000, exactly the three cells named below must be lit, in
        // the wall's order.
        P.marriredTime = 0; // 游戏结束时清零 (别的测试没有结束)
        P.money = 150000000;
        Run("call UIController.AheadRetired");
        Run("wait 10");
        Run("click Ok_Button");

        GameDataController._instance.m_GameStrartController.objAchievement.SetActive(false);
        Run("call GameStrartController.ShowAchievement");
        Assert.Equal(new[] { "亿万富翁", "孤独终老", "单身贵族" }, GameDataController.Achievement_Item_Datas.Values.Where(a => a.imgIcon.material == null).Select(a => a.name));
        GameDataController._instance.m_GameStrartController.objAchievement.SetActive(false);
        // Writes back each counter's value kept before the run.
        for (int i = 0; i < counters.Length; i++) counters[i].SetValue(Data, kept[i]);
    }

    [Fact]
    public void InTheOtherLanguageTheWallShowsEveryCell()
    {
        StartRun();
        string language = Data.language;
        // The language is switched, then blFirstIn makes the wall rebuild its cells.
        Data.language = "ch_sp";
        Run("call GameStrartController.SetLanguage");
        AchievementShow wall = GameDataController._instance.m_AchievementShow;
        wall.gameObject.SetActive(false);
        wall.blFirstIn = true;
        Run("call GameStrartController.ShowAchievement");
        Run("wait 0.1");
        // Every cell's third child shows its achievement name, in data order, so no cell is left
        // out.
        Assert.Equal(GameDataController.Achievement_Item_Datas.Values.Select(a => a.name), wall.tfContent.Cast<Transform>().Select(t => t.GetChild(2).GetComponent<UnityEngine.UI.Text>().text));
        wall.gameObject.SetActive(false);
        Data.language = language;
    }

    [Fact]
    public void AfterTwoRunsTheMenusLocalListHoldsEachOnce()
    {
        // The current list is kept and replaced with an empty one, so only these two runs are on
        // it.
        string saved = PlayerPrefs.GetString("RanklistData");
        PlayerPrefs.SetString("RanklistData", JsonUtility.ToJson(new RanklistJsonData { listRanklistPlayer = new List<RanklistPlayer>() }));
        foreach (long money in new[] { 3000000L, 5000000L })
        {
            StartRun();
            P.money = money;
            Run("call UIController.AheadRetired");
            Run("wait 10");
            Run("click Ok_Button");
        }
        Run("click Tab_LocalTop");
        Run("wait 0.1");
        // Counts lines of the top list whose first child shows the player's name; two runs must
        // give two lines, not one merged or doubled entry.
        Assert.Equal(2, Run("show TopController").Split('\n').Count(l => l.Contains("Child1: " + Data.name)));
        // Restores the rank list that was there before.
        PlayerPrefs.SetString("RanklistData", saved);
    }
}
