/*
 * Drives the business empire screen through EngineHost commands and direct button invokes, then
 * checks money, ownership counts and table values on the shared game singletons. Each playing test
 * starts a fresh run with StartRichRun, which funds the player and opens the screen, so the
 * spawned cards can then be found under parent_Transform. A purchase or sale takes two steps: the
 * card's button opens a deal dialog, and the click on deal_Obj with argument 1 confirms it. Years
 * advance through UIController.OnClickNextYear. Tests that change static data put it back in
 * finally blocks, and the Scene collection keeps these tests from running in parallel with the
 * others that share the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// 商业帝国 (BBC): 球队, 煤矿; 挑战
[Collection("Scene")]
public class BusinessTests
{
    /// <summary>
    /// The text that EngineHost.Execute returns is what the tests search for shown labels and tips.
    /// </summary>
    static string Run(string command) { return EngineHost.Execute(command); }

    /// <summary>
    /// These properties read the singletons on every access, so they always point at whatever the
    /// latest Game.StartRun set up.
    /// </summary>
    static Player P { get { return GameDataController._instance.m_Player; } }
    static LocalSelfJsonData Data { get { return PlayerPrfsTools.PlayData; } }
    static BBC_BallTeamController Teams { get { return GameDataController._instance.m_BBC_BallTeamController; } }
    static BBC_CoalMineController Mines { get { return GameDataController._instance.m_BBC_CoalMineController; } }

    // 开一局, 钱够打开商业帝国 (1亿), 打开它
    static void StartRichRun()
    {
        Game.StartRun();
        Run("wait 2");
        // Two billion is far above the opening threshold, so no buy, upgrade or sale in these
        // tests runs out of money.
        Run("call UIController.TestAddMoney 2000000000");
        Run("click BBC_Button");
    }

    // 开一局, 买下第一支球队
    static BBC_BallTeam StartWithATeam()
    {
        StartRichRun();
        // Cards are instantiated prefabs, so they are found by their clone name among
        // parent_Transform's children; the first one in sibling order is the one bought.
        BBC_BallTeam team = Teams.parent_Transform.Cast<Transform>().First(t => t.name == "team_obj(Clone)").GetComponent<BBC_BallTeam>();
        team.buy_Button.onClick.Invoke();
        Run("click BBC_BallTeamController/deal_Obj 1");
        return team;
    }

    [Fact]
    public void ATeamIsBoughtOnlyOnceUpgradedPlaysItsSeasonAndIsSold()
    {
        StartRichRun();
        // Only card objects are kept, because introduce panels are siblings under the same parent.
        List<BBC_BallTeam> cards = Teams.parent_Transform.Cast<Transform>().Where(t => t.name == "team_obj(Clone)").Select(t => t.GetComponent<BBC_BallTeam>()).ToList();
        // The controller must have spawned one team for each Ball_Team_Data row.
        Assert.Equal(GameDataController.Ball_Team_Data.Count, Teams.GetBallTeamCount());
        BBC_BallTeam team = cards[0];
        // The price is read before buying so the expected balance is money - price, and as the
        // only owned team its price is also the controller's total.
        long price = team.GetData().buyMoney, money = P.money;
        team.buy_Button.onClick.Invoke();
        Run("click BBC_BallTeamController/deal_Obj 1");
        Assert.Equal(money - price, P.money);
        Assert.Equal(1, Teams.GetBoughtTeamCount());
        Assert.Equal(price, Teams.GetTotalMoney());

        // 第二支被拒
        cards[1].buy_Button.onClick.Invoke();
        // The refusal shows up only as tip text, and the bought count stays at 1.
        Assert.Contains(LanguageController.GetText("tx_code_OnlyOne_tip"), Run("show tip_Obj"));
        Assert.Equal(1, Teams.GetBoughtTeamCount());

        // 连续升级: 付升级费直到成功一次
        // 卡片后面紧跟它的介绍面板, 第2行是进攻的加号
        List<Transform> kids = Teams.parent_Transform.Cast<Transform>().ToList();
        // Each card's introduce panel is its next sibling, so index + 1 reaches it;
        // GetChild(2).GetChild(1) is the attack row's add button.
        Transform introduce = kids[kids.IndexOf(team.transform) + 1];
        introduce.GetComponent<BBC_Team_Introduce>().ChangeUpgradeMode();
        Assert.True(team.tag_continuouslyUpGrade);
        float attack = team.GetData().attack_data_02;
        money = P.money;
        // In continuous mode one click keeps paying upMoney until an upgrade lands, so attack
        // rises by exactly 1 while the spend is a whole multiple of upMoney, for example 4 ×
        // upMoney after three misses.
        introduce.GetChild(2).GetChild(1).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(attack + 1, team.GetData().attack_data_02);
        Assert.True(P.money < money && (money - P.money) % team.GetData().upMoney == 0);

        // 赛季: 每队有名次, 所属球队付收入
        money = P.money;
        Run("call UIController.OnClickNextYear");
        // Every team, owned or not, gets a rank between 1 and the number of teams in its league.
        Assert.All(cards, c => Assert.InRange(c.GetChampion_Num(), 1, c.GetData().teamCount));
        Assert.True(P.money > money);

        GameDataController.isill = false; // 这一年随机住院时不能卖
        money = P.money;
        // The sale value is read again after the season, and the sale is expected to pay exactly
        // that buyMoney.
        long value = team.GetData().buyMoney;
        team.sale_Button.onClick.Invoke();
        Run("click BBC_BallTeamController/deal_Obj 1");
        Assert.Equal(0, Teams.GetBoughtTeamCount());
        Assert.Equal(money + value, P.money);
    }

    // 球队表: 第11到30列是第1到20名的估值, 第31列是 ID
    [Fact]
    public void ATeamsValuationsAreItsTwentyRanksWithoutItsID()
    {
        // In the first row the ID column lands in team.ID, and only the 20 rank columns fill
        // result_valuation_list, so its last entry is the rank-20 value -0.1 rather than the ID.
        BallTeamData team = GameDataController.Ball_Team_Data[0];
        Assert.Equal(1001, team.ID);
        Assert.Equal(20, team.result_valuation_list.Count);
        Assert.Equal(-0.1f, team.result_valuation_list.Last());
    }

    // 商业帝国的说明: 苹果设备上显示苹果的说明
    [Fact]
    public void TheExplainShowsTheIOSTextOnAnIOSDevice()
    {
        // Platform is static and shared with the other tests, so it is saved here and restored in
        // finally.
        PlatForm platform = GameDataController.platform;
        GameDataController.platform = PlatForm.iOS;
        // The component is built bare on a new GameObject and given its Text before the wait, so
        // the text is set while frames run during the wait.
        BBC_Explain explain = new GameObject("explain").AddComponent<BBC_Explain>();
        explain.txContent = new GameObject("txContent").AddComponent<UnityEngine.UI.Text>();
        try
        {
            Run("wait 0.1");
            Assert.Equal(LanguagePackage.BBC_strContent_IOS, explain.txContent.text);
        }
        finally
        {
            GameDataController.platform = platform;
            Object.Destroy(explain.gameObject);
        }
    }

    [Fact]
    public void AMineIsBoughtSetToALevelPaysItsOutputOrMeetsARiskAndIsSold()
    {
        StartRichRun();
        // Mines follow the same sibling layout as teams: each card is directly followed by its
        // introduce panel.
        List<Transform> kids = Mines.parent_Transform.Cast<Transform>().ToList();
        BBC_CoalMine mine = kids.First(t => t.name == "coalMine_obj(Clone)").GetComponent<BBC_CoalMine>();
        Transform introduce = kids[kids.IndexOf(mine.transform) + 1];
        CoalMineData data = mine.GetData();
        long money = P.money, value = data.coalMine_value;
        mine.buy_Button.onClick.Invoke();
        Run("click BBC_CoalMineController/deal_Obj 1");
        Assert.Equal(money - value, P.money);
        Assert.Equal(1, Mines.GetOwnCoalCount());

        // 开采等级: 第5个按钮是最高一级; 可采年数向上取整
        introduce.GetChild(7).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Assert.Equal(CoalMineExploitStats.state_05, data.m_CoalMineExploitStats);
        // Yearly output is output_K × reserves rounded to an int; with 0.1 × 500000 = 50000 and
        // 120000 real reserves, costYear is ceil(120000 / 50000) = 3.
        long output = System.Convert.ToInt32(data.current_ExploitState.output_K * data.reserves);
        if (data.reserves_real > output)
            Assert.Equal((int)System.Math.Ceiling((double)data.reserves_real / output), data.costYear);

        // 一年: 采出约一年的产量, 或者遇到风险 (停产或关闭) 而不开采
        long reserves = data.reserves_real;
        Run("call UIController.OnClickNextYear");
        // A normal year removes output within ±11 %; any other state except over leaves reserves
        // untouched; over skips both checks.
        if (data.m_state == CoalMineStats.normal)
            Assert.InRange(reserves - data.reserves_real, output * 0.89, output * 1.11);
        else if (data.m_state != CoalMineStats.over)
            Assert.Equal(reserves, data.reserves_real);

        // A closed mine has nothing left to sell, so the sale is checked only for the other
        // states.
        if (data.m_state != CoalMineStats.close)
        {
            GameDataController.isill = false; // 这一年随机住院时不能卖
            money = P.money;
            value = data.coalMine_value;
            mine.sale_Button.onClick.Invoke();
            Run("click BBC_CoalMineController/deal_Obj 1");
            Assert.Equal(money + value, P.money);
            Assert.Equal(0, Mines.GetOwnCoalCount());
        }
    }

    [Fact]
    public void TheChallengeRanksTheOwnedTeamAndALowerRankWins()
    {
        BBC_BallTeam team = StartWithATeam();
        Run("call UIController.OnClickNextYear");
        int rank = team.GetChampion_Num();

        ChallengeController challenge = GameDataController._instance.m_UIController.m_ChallengeController;
        challenge.gameObject.SetActive(true);
        // Init runs only when tag_init is still false, so a challenge left over from an earlier
        // test is not set up twice.
        if (!challenge.tag_init) Run("call ChallengeController.Init");
        // tag_testWin is cleared so that the win shown below follows the ranks compared in the
        // assertion.
        challenge.tag_testWin = false;
        long money = P.money;
        Run("call ChallengeController.ShowOpenMsg");
        // Opening the challenge costs 1,000,000.
        Assert.Equal(money - 1000000, P.money);
        GameDataController.Challenge_Item_Datas.First(i => i.sortEnum == ChallengeSort.BallTeamRank).btn.onClick.Invoke();
        ChallengeResult result = challenge.m_ChallengeResult;
        Assert.Equal(rank.ToString("N0"), result.txPlayerValue.text);
        // The rival value is shown with thousands separators, so it is parsed with AllowThousands;
        // a lower or equal rank wins, e.g. rank 3 against 5 shows objWin.
        Assert.Equal(rank <= long.Parse(result.txRivalValue.text, System.Globalization.NumberStyles.AllowThousands), result.objWin.activeSelf);
        result.gameObject.SetActive(false);
    }

    // 总资产两亿后的一年挑战按钮 (动画事件显示) 出现, 打开挑战; 输一项后 (结果动画之后关闭) 其余都不能再比, 下一年重开; 全胜写入记录
    [Fact]
    public void ALostItemBlocksTheRestAndWinningAllWritesTheRecord()
    {
        StartRichRun();
        ChallengeController challenge = GameDataController._instance.m_UIController.m_ChallengeController;
        Run("call UIController.OnClickNextYear");
        // The challenge button appears only through an animation event behind queued hints, so up
        // to 20 hints are shown until it is active.
        for (int i = 0; i < 20 && !GameDataController._instance.m_UIController.objChallengeButton.activeSelf; i++)
            Run("call GameHintController.ShowHintText");
        Assert.True(GameDataController._instance.m_UIController.objChallengeButton.activeSelf);
        Run("click objChallengeButton");
        Run("click btnOpenChallenge");
        // Reputation is set to 0 so that item 6 is lost.
        P.ChangeReputation(-P.GetReputation());
        Run("click ChallengeController/tfContent 6");
        Run("click objBtnClose");
        Assert.True(challenge.tag_fail);
        Run("click ChallengeController/tfContent 1");
        // After the loss, clicking item 1 opens no result and the hint shows the failure text.
        Assert.False(challenge.m_ChallengeResult.gameObject.activeSelf);
        Assert.Equal(LanguageController.GetText("tx_code_ChallengeFail"), challenge.txHint.text);

        Run("call UIController.OnClickNextYear");
        Run("call ChallengeController.MustWin");
        Run("click btnOpenChallenge");
        // Every item from 1 to Count is clicked in turn, and its result is closed before the next
        // one.
        for (int i = 1; i <= GameDataController.Challenge_Item_Datas.Count; i++)
        {
            Run("click ChallengeController/tfContent " + i);
            Run("click objBtnClose");
        }
        Run("call ChallengeController.MustWin");
        Assert.True(challenge.objAllWin.activeSelf);
        // The record entry is the localized template with the current year filled in.
        Assert.Contains(string.Format(LanguageController.GetText("tx_code_ChallengeRecord"), GameDataController.year), P.GetPlayerRecord());
        Run("click btnClose");
        Assert.False(challenge.gameObject.activeSelf);
    }

    [Fact]
    public void HoldingAnAddButtonRepeatsTheUpgradeEveryHalfSecondOnceNotAsked()
    {
        BBC_BallTeam team = StartWithATeam();
        long upMoney = team.GetData().upMoney, money = P.money;

        // 还要确认时, 长按不升级
        Run("hold add_coach 1.7");
        Assert.Equal(money, P.money);

        // 勾选"不再提示"升级一次后, 按住1.7秒升级3次, 松开即停
        Run("click add_coach");
        Run("click needTipToggle");
        // Confirming with needTipToggle unchecked clears ifNeedTip_UP, which lets later holds
        // upgrade without asking.
        Run("click upButton");
        Assert.False(Teams.ifNeedTip_UP);
        money = P.money;
        Run("hold add_coach 1.7");
        Run("wait 1");
        // The hold fires at 0.5, 1.0 and 1.5 s of the 1.7 s, giving 3 upgrades; the extra 1 s
        // after release must add none.
        Assert.Equal(money - 3 * upMoney, P.money);
    }

    // 拥有的球队夺得联赛冠军: 卡片还在, 冠军文字在徽章上, 仍可卖出; 卖出后详情面板显示进攻值
    [Fact]
    public void AChampionsCardStaysWithItsBadgeAndIsSold()
    {
        BBC_BallTeam team = StartWithATeam();
        BallTeamData data = team.GetData();
        // All five stats are raised to 10 so that the team can take first place within the 20
        // simulated years.
        data.coach_data_01 = data.attack_data_02 = data.midfield_data_03 = data.defense_data_04 = data.environment_data_05 = 10;
        for (int i = 0; i < 20 && team.GetChampion_Num() != 1; i++)
            Run("call UIController.OnClickNextYear");
        Assert.True(team.gameObject.activeInHierarchy);
        // The show output lists child paths with their text, so the badge's text is matched under
        // champion_Obj.
        Assert.Contains("champion_Obj/champion_Text: " + string.Format(LanguageController.GetText("tx_code_champion_Buy"), data.league_Name), Run("show team_obj(Clone)"));

        GameDataController.isill = false; // 这一年随机住院时不能卖
        Run("click sale_Button");
        Run("click BBC_BallTeamController/deal_Obj 1");
        Assert.Equal(0, Teams.GetBoughtTeamCount());
        Assert.Contains("/attack/attack_Text: ", Run("show introduce_obj(Clone)"));
    }

    [Fact]
    public void ForeignTradeMovesEachYearWithinItsRatesAndGoesBackToTheTableAtGameOver()
    {
        StartRichRun();
        BBC_FTradeController trade = GameDataController._instance.m_BBC_FTradeController;
        List<BBC_FTradeAreaData> areas = GameDataController.BBC_FTradeAreaData_data.Values.ToList();
        Assert.Equal(areas.Count, trade.listAreaData.Count);
        Dictionary<AreaType, long> before = new Dictionary<AreaType, long>(trade.dicMarket);

        // 每年: 增长率在表的上下限之间, 市场按它增长; 流转只在区域之间搬, 总量不变
        Run("call UIController.OnClickNextYear");
        Assert.All(areas, a => Assert.InRange(trade.dicUpRate[a.areaType], a.upRate_min, a.upRate_max));
        // Each area grows by market × rate / 100 truncated to long, e.g. 1000 at 5.5 adds 55; the
        // sums are compared because flows only move share between areas.
        Assert.Equal(areas.Sum(a => before[a.areaType] + (long)(before[a.areaType] * trade.dicUpRate[a.areaType] / 100f)), areas.Sum(a => trade.dicMarket[a.areaType]));

        // Retiring early, waiting for the game-over screen and pressing Ok resets every area to
        // its table defaults.
        Run("call UIController.AheadRetired");
        Run("wait 10");
        Run("click Ok_Button");
        Assert.All(areas, a => Assert.Equal(a.upRate_default, trade.dicUpRate[a.areaType]));
        Assert.All(areas, a => Assert.Equal(a.marketShare_default * a.marketShare_coefficient, trade.dicMarket[a.areaType]));
    }

    [Fact]
    public void AMineClosedForGoodIsRecordedAsClosed()
    {
        StartRichRun();
        BBC_CoalMine mine = Mines.parent_Transform.Cast<Transform>().First(t => t.name == "coalMine_obj(Clone)").GetComponent<BBC_CoalMine>();
        mine.buy_Button.onClick.Invoke();
        Run("click BBC_CoalMineController/deal_Obj 1");
        // 风险必定发生, 且是永久关闭的矿难 (事件表的最后一行)
        CoalMineData data = mine.GetData();
        data.risk = 100;
        // With risk 100 and the private rate list weighted entirely to the last event, the year
        // always ends in permanent closure; the list is set through reflection.
        typeof(CoalMineData).GetField("riskEvent_Rate_List", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(data, new List<int> { 0, 0, 0, 0, 100 });
        Run("call UIController.OnClickNextYear");
        Assert.Equal(CoalMineStats.close, data.m_state);
        Assert.Contains(P.GetPlayerRecord(), r => r.Contains(data.name + "被永久关闭"));
    }
}
