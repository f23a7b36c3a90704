/*
 * Drives the ranked mode end to end: the unlock level, the entry deduction, the seven rivals, the
 * run that ends only when every rival has retired, settlement with its reward and its upload to
 * the game server, the season reset, the province label and the place-to-points table. Most tests
 * change the points through SetIntegral. They save the previous value first and restore it at the
 * end, because the scene and its save persist across the whole collection. StartRanked and
 * CloseRanked wrap one short ranked run for the tests that only need its start or its end.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// 全网血脉: 解锁, 开局扣分, 七名对手, 全部退休才结束, 结算
[Collection("Scene")]
public class QualifyingTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static QualifyingController Q { get { return GameDataController._instance.m_QualifyingController; } }
    static LocalSelfJsonData Data { get { return PlayerPrfsTools.PlayData; } }

    static void Real(float seconds)
    {
        // Turns fast time off only for the given seconds, so network traffic runs in real time,
        // then turns it back on.
        EngineHost.FastTime = false;
        EngineHost.Wait(seconds);
        EngineHost.FastTime = true;
    }

    static void SetIntegral(int integral)
    {
        Q.curIntegral = integral;
        // Refreshes the locally stored rank message, so the tier and the stored points follow the
        // new value.
        Q.m_QualifyingSettlementController.UpdateLocalQualifyingMsg();
    }

    [Fact]
    public void ARankedRunTakesTheEntryPointsRanksSevenRivalsAndSettlesWhenAllRetired()
    {
        // A ranked start without a name only opens the name prompt, as the later test shows, so a
        // name is set first.
        if (Data.name == string.Empty)
        {
            Run("type infSetName 首富");
            Run("call GameStrartController.InputFieldEnterEvent");
        }
        Data.tag_FirstTimeInQuailifying = true;
        Data.curSeason = Q.targetSeason;
        Q.objSelectTab.SetActive(false);
        // Level 19 must show the unlock-limit hint and keep the tab hidden. Level 20 opens it.
        GameDataController.familyLevel = 19;
        Run("call QualifyingController.ShowSelectTab");
        Assert.False(Q.objSelectTab.activeSelf);
        Assert.Contains("MainHintController/objHint/txHint: " + LanguageController.GetText("tx_code_unlockQualifyingLimit"), Run("show MainHintController"));

        GameDataController.familyLevel = 20;
        Run("call QualifyingController.ShowSelectTab");
        Assert.True(Q.objSelectTab.activeSelf);

        // 黄金Ⅲ: 开局先按最后一名扣 20 分
        int integral = Q.curIntegral;
        SetIntegral(690);
        Real(3);
        int points = Data.sciencePoint;
        GameDataController.isGameStart = false;
        GameProcessData.Instance.ResetAllData();
        Run("call GameStrartController.StartQualifying");
        // Starting from 690 at Gold III takes the last-place loss of 20 up front, leaving 670.
        Assert.Equal(670, Data.m_CurQualifyingMsg.curIntegral);
        Run("wait 4");
        QualifyingMsgController msg = Q.m_QualifyingMsgController;
        Assert.Equal(7, msg.GetMsgPersons().Count(p => !p.tag_isPlayer));
        Assert.True(msg.objBtnOk.activeSelf);
        Run("call QualifyingMsgController.HideMsg");
        Assert.False(msg.gameObject.activeSelf);

        // 到了最大年龄仍有对手未退休时继续, 全部退休后结束
        Player player = GameDataController._instance.m_Player;
        // The loop allows up to 80 years. In the year before year_Max, the player gets a huge
        // balance so the run ends with the player in first place, and the loop exits once the game
        // stops.
        for (int i = 0; i < 80 && GameDataController.isGameStart; i++)
        {
            if (GameDataController.year == player.year_Max - 1)
            {
                player.money = 999000000000000;
                // 长时间连续的帧之后先让连接恢复
                Real(3);
            }
            Run("call UIController.OnClickNextYear");
        }
        Assert.False(GameDataController.isGameStart);
        Assert.True(msg.GetMsgPersons().All(p => p.CheckRetire()));

        QualifyingMsgPerson own = msg.GetPlayerPerson();
        QualifyingRankingData rank = GameDataController.dicQualifyingRankingData[own.rankNum];
        Assert.Equal(1, own.rankNum);
        // Settlement adds the first-place changePoint to the original 690, since the entry
        // deduction is not counted again. The result lands in Gold II.
        Assert.Equal(690 + rank.changePoint, Data.m_CurQualifyingMsg.curIntegral);
        Assert.Equal(Qualifying_BigLevel.Huangjin, Data.m_CurQualifyingMsg.bigLv);
        Assert.Equal(Qualifying_SmallLevel.Level2, Data.m_CurQualifyingMsg.smallLv);
        // 段位动画中途换成新段位, 播完
        Assert.Equal("黄金Ⅱ", Q.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.txLv.text);
        Assert.True(Q.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.tag_aniOver);
        Assert.Equal(rank.comment, Q.m_QualifyingSettlementController.txRank.text);
        int reward = int.Parse(Q.m_QualifyingSettlementController.txTalentPoint.text);
        Assert.True(reward > 0);
        Assert.Equal(points + reward, Data.sciencePoint);

        // 成绩报给了游戏服务器: 世界榜上有这局的身家
        Real(1);
        Run("click Tab_WorldTop");
        Real(2);
        Assert.Contains("999,000,", Run("show TopController"));

        // 看广告翻倍一次; 结算的确定显示结束面板, 返回重置本局、回到选择战区, 再开一局; 提前退休结束它
        Run("click objBtnDoubleAd");
        Run("wait 0.1");
        // The second click must not pay again: the total is checked against a single doubling,
        // points + 2 * reward.
        Run("click objBtnDoubleAd");
        Run("wait 0.1");
        Assert.Equal(points + 2 * reward, Data.sciencePoint);
        GameDataController._instance.m_UIController.beforeGameOver_UI.SetActive(false);
        Q.objSelectTab.SetActive(false);
        // Confirming and going back must hide the game-over panel and show the tab again. A second
        // ranked run is then started and ended by early retirement, and the tab is cleaned up.
        Run("click objBtnOk");
        Run("click objBackToQualifying");
        Assert.False(GameDataController._instance.m_GameOverUIController.gameObject.activeSelf);
        Assert.True(Q.objSelectTab.activeSelf);
        Run("call GameStrartController.StartQualifying");
        Run("wait 4");
        Assert.True(GameDataController.isGameStart);
        Run("call QualifyingMsgController.HideMsg");
        Run("call UIController.AheadRetired");
        Run("click objBtnOk");
        Run("click objBackToQualifying");
        Q.objSelectTab.SetActive(false);
        // Puts back the points saved at the start of the test.
        SetIntegral(integral);
    }

    // 没有名字时开全网血脉: 先起名, 不扣分也不开局
    [Fact]
    public void ARankedStartWithoutANameAsksForItAndTakesNoPoints()
    {
        string name = Data.name;
        int integral = Q.curIntegral;
        SetIntegral(690);
        Data.name = string.Empty;
        GameDataController.isGameStart = false;
        try { Run("call GameStrartController.StartQualifying"); Run("wait 1"); }
        finally { Data.name = name; }
        Assert.Equal(690, Q.curIntegral);
        Assert.False(GameDataController.isGameStart);
        GameStrartController menu = GameDataController._instance.m_GameStrartController;
        Assert.True(menu.objSetName.activeSelf);
        menu.objSetName.SetActive(false);
        Run("call QualifyingMsgController.HideMsg");
        SetIntegral(integral);
    }

    [Fact]
    public void ANewSeasonShowsTheRewardForTheLastSeasonsTier()
    {
        Data.tag_FirstTimeInQuailifying = true;
        Data.curSeason = Q.targetSeason - 1;
        GameDataController.familyLevel = 20;
        int integral = Q.curIntegral;
        // With 1250 points, a season behind the target season, the reward panel must show the old
        // and new tiers, reset the points to 900 and move curSeason to the target.
        SetIntegral(1250);
        Run("call QualifyingController.ShowSelectTab");

        Assert.True(Q.m_QualifyingReward.gameObject.activeSelf);
        Assert.Contains("QualifyingReward/txFormerLv: 钻石Ⅲ\nQualifyingReward/txNewLv: 铂金Ⅲ", Run("show QualifyingReward").Replace("\r", ""));
        Assert.Equal(900, Data.m_CurQualifyingMsg.curIntegral);
        Assert.Equal(Q.targetSeason, Data.curSeason);

        // 关闭后选择战区显示新段位, 再进来不再结算
        Run("call QualifyingReward.Close");
        Assert.Equal("铂金Ⅲ", Q.txLv.text);
        Assert.True(Q.objSelectTab.activeSelf);
        Q.objSelectTab.SetActive(false);
        Run("call QualifyingController.ShowSelectTab");
        Assert.False(Q.m_QualifyingReward.gameObject.activeSelf);
        Assert.True(Q.objSelectTab.activeSelf);
        SetIntegral(integral);
    }

    [Fact]
    public void WithNoLocationThePlayersRowSaysTheProvinceIsUnknown()
    {
        string location = LocationByIP.currentLocation;
        LocationByIP.currentLocation = string.Empty;
        Run("call QualifyingController.InitMsg");
        Assert.Equal(LanguageController.GetText("tx_code_QualifyingUnknowProvince"), Q.m_QualifyingMsgController.GetPlayerPerson().txProvince.text);

        LocationByIP.currentLocation = location;
        Run("call QualifyingController.InitMsg");
        // With the location restored, the player's row shows the province resolved for it again.
        Assert.Equal("广东", Q.m_QualifyingMsgController.GetPlayerPerson().txProvince.text);
        Run("call QualifyingMsgController.HideMsg");
    }

    [Fact]
    public void APlaceChangesThePointsByTheTableUnlessTheTierProtectsIt()
    {
        // GetChangePoint is private, so it is called through reflection for ranks 1 to 8.
        MethodInfo change = typeof(QualifyingSettlementController).GetMethod("GetChangePoint", BindingFlags.NonPublic | BindingFlags.Instance);
        int integral = Q.curIntegral;
        // 青铜、白银、黄金: 第1到第8名
        foreach (var tier in new[] { new { integral = 0, points = new[] { 30, 20, 10, 5, 0, 0, 0, 0 } }, new { integral = 300, points = new[] { 30, 20, 10, 5, 0, 0, -10, -20 } }, new { integral = 600, points = new[] { 30, 20, 10, 5, 0, -5, -10, -20 } } })
        {
            SetIntegral(tier.integral);
            Assert.Equal(tier.points, Enumerable.Range(1, 8).Select(rank => (int)change.Invoke(Q.m_QualifyingSettlementController, new object[] { GameDataController.dicQualifyingRankingData[rank] })));
        }
        SetIntegral(integral);
    }

    // 从这个积分开一局全网血脉, 返回原来的积分
    static int StartRanked(int integral)
    {
        // Returns the points that were in place before, so CloseRanked can put them back.
        int kept = Q.curIntegral;
        SetIntegral(integral);
        GameDataController.isGameStart = false;
        GameProcessData.Instance.ResetAllData();
        Run("call GameStrartController.StartQualifying");
        Run("wait 4");
        Run("call QualifyingMsgController.HideMsg");
        return kept;
    }

    // 关掉结算, 重置这一局 (结算后回到全网血脉时那样), 积分放回
    static void CloseRanked(int integral)
    {
        Run("call GameOverUIController.ResetData");
        GameDataController._instance.m_UIController.beforeGameOver_UI.SetActive(false);
        Q.m_QualifyingSettlementController.gameObject.SetActive(false);
        SetIntegral(integral);
    }

    [Fact]
    public void ALastPlaceAtBronzeKeepsItsPoints()
    {
        // Starting at 0 in bronze gives no entry deduction, and last place at bronze changes
        // nothing, so the shown change is +0.
        int integral = StartRanked(0);
        // 提前退休: 按钮先警告没跑完全局, 确定后排在最后
        Run("click btnAheadRetired");
        Assert.Contains(LanguageController.GetText("tx_code_QualifyingAheadOfScheduleWarning"), Run("show objAheadRetired"));
        Run("click btnOkAheadRetired");
        Assert.Equal(8, Q.m_QualifyingMsgController.GetPlayerPerson().rankNum);
        Assert.Equal(0, Data.m_CurQualifyingMsg.curIntegral);
        Assert.Equal("+0", Q.m_QualifyingSettlementController.m_QualifyingSettlementLevelMsg.txChangePoint.text);
        CloseRanked(integral);
    }

    [Fact]
    public void ARunStartedJustAboveGoldsFloorMeetsGoldRivals()
    {
        int integral = StartRanked(605);
        // 605 minus the 20-point entry deduction is 585, yet the rivals are still drawn from gold.
        Assert.Equal(585, Data.m_CurQualifyingMsg.curIntegral);
        // 黄金Ⅲ的对手: 10 到 100 乘 3000, 加黄金的 10000
        Assert.All(Q.m_QualifyingMsgController.GetMsgPersons().Where(p => !p.tag_isPlayer), p => Assert.True(p.asset % 3000 == 10000 % 3000 && p.asset >= 40000 && p.asset <= 310000, p.asset.ToString()));
        Run("call UIController.AheadRetired");
        CloseRanked(integral);
    }
}
