/*
 * Covers the start menu: the state after start-up, the naming rules, the summary, achievement and
 * settings panels, and the first-run intro. Tests either drive the shared scene with EngineHost
 * commands or launch separate processes through Game.Launch on a chosen save directory. The
 * constructor returns to the menu before each test. Saved reloads the save from storage, so
 * assertions check what was written and not only the in-memory copy.
 */
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class StartTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static GameStrartController Menu { get { return GameDataController._instance.m_GameStrartController; } }

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from the menu.
    /// </summary>
    public StartTests() { Game.ToMenu(); }

    /// <summary>
    /// GetUserData reloads the stored save first, so the returned PlayData reflects what was
    /// persisted.
    /// </summary>
    static LocalSelfJsonData Saved()
    {
        PlayerPrfsTools.Instance.GetUserData();
        return PlayerPrfsTools.PlayData;
    }

    /// <summary>
    /// Types the name into infSetName and fires the enter event, as a player confirming the field
    /// does.
    /// </summary>
    static void Name(string name)
    {
        Run("type infSetName " + name);
        Run("call GameStrartController.InputFieldEnterEvent");
    }

    [Fact]
    public void StartReachesTheMenuAndASecondStartReadsTheSave()
    {
        // After start-up the game has entered, the menu is at full scale, no points are shown, and
        // there is one selection entry per item.
        Assert.True(GameDataController.tag_enterGame);
        Assert.Equal(Vector3.one, Menu.transform.localScale);
        Assert.Contains("GameStrartController/txPoint: 0", Run("show GameStrartController"));
        Assert.Equal(GameDataController.itemDatas.Count, GameDataController.itemSelectDatas.Count);

        Name("第二次");
        // A second process launched on the same save directory must show the name stored by this
        // one.
        Assert.Contains("SelfSummaryController/txName: 第二次", Game.Launch(SceneFixture.SaveDir, "wait 10\ncall GameStrartController.ShowSummary\nshow SelfSummaryController\nquit\n"));
    }

    // 新存档的第一局: cover 动画播放介绍, 开始画面随后隐藏; 结束的确定按钮显示它, 天赋树引导之后菜单按钮都可用, 第二局开始
    [Fact]
    public void TheFirstRunPlaysTheIntroHidesTheStartScreenAndOkBringsBackAnEnabledMenu()
    {
        // On a fresh save directory the script names the player, starts a run, shows the intro and
        // the start screen, retires, confirms with Ok, runs the tree guide and the menu buttons,
        // and starts a second run.
        string output = Game.Launch(Path.Combine(SceneFixture.SaveDir, "new"), "wait 8\ntype infSetName 新人\ncall GameStrartController.InputFieldEnterEvent\n" +
            "call GameStrartController.StartNormalGame\nwait 6\nshow introduce_UI\nwait 6\nshow StartScreen\ncall UIController.AheadRetired\nwait 4\nclick Ok_Button\nshow StartScreen\n" +
            "call GameStrartController.ShowScienceTree\nclick btnGuid\nclick btnSummary\nclick btnTop\ncall GameStrartController.StartNormalGame\nwait 1\nget GameDataController.isGameStart\nquit\n");
        Assert.Contains("StartScreen/GameStrartController/introduce_UI/text_Obj: " + LanguagePackage.introduce_text, output);
        // Of the two start screen dumps, only the one after Ok prints txPoint, because the start
        // screen is hidden after the intro.
        Assert.Single(output.Split('\n'), l => l.StartsWith("StartScreen/GameStrartController/txPoint:"));
        Assert.DoesNotContain("error:", output);
        Assert.Contains("GameDataController.isGameStart = True", output);
        // 引导走完之后的下一次启动: 不再播放介绍, 开始画面照样隐藏
        Game.Launch(Path.Combine(SceneFixture.SaveDir, "new"), "wait 8\n" + string.Concat(System.Linq.Enumerable.Repeat("call GuidController.GuidNextEvent\n", 5)) + "quit\n");
        // The following launch shows no start screen at all.
        Assert.DoesNotContain("StartScreen/", Game.Launch(Path.Combine(SceneFixture.SaveDir, "new"), "wait 8\ncall GameStrartController.StartNormalGame\nwait 4\nshow StartScreen\nquit\n"));
    }

    [Fact]
    public void NameIsAskedForAndRefusedWhenEmptyOrSensitive()
    {
        // Clearing local data removes the name, so ShowSummary opens the naming panel instead of
        // the summary.
        Run("call GameStrartController.ClearAllLocalData");
        Menu.objSummary.SetActive(false);
        Run("call GameStrartController.ShowSummary");
        Assert.True(Menu.objSetName.activeSelf);
        Assert.False(Menu.objSummary.activeSelf);

        // A blank name is refused: the stored name stays empty and the placeholder shows the
        // empty-name hint.
        Name(" ");
        Assert.Equal("", PlayerPrfsTools.PlayData.name);
        Assert.Equal(LanguageController.GetText("tx_code_nameNone"), Menu.infSetName.placeholder.GetComponent<UnityEngine.UI.Text>().text);
        // A name with a sensitive word is refused with its own hint.
        Name("傻 逼");
        Assert.Equal("", PlayerPrfsTools.PlayData.name);
        Assert.Equal(LanguageController.GetText("tx_code_nameSensitiveWord"), Menu.infSetName.placeholder.GetComponent<UnityEngine.UI.Text>().text);

        Name("张三");
        Assert.Equal("张三", PlayerPrfsTools.PlayData.name);
        Assert.True(Menu.objSetNameFinish.activeSelf);
        Assert.Equal("张三", Saved().name);

        // The typed name has spaces before and after it, and the saved name is trimmed.
        Run("type infRewriteName  李四 ");
        Run("call GameStrartController.RewriteName");
        Assert.Equal("李四", Saved().name);
    }

    // 清空存档后没有名字: 按开始先起名, 这一局不开始; 起名后再按开始才开局
    [Fact]
    public void AStartWithoutANameAsksForItAndBeginsOnlyAfterNaming()
    {
        Name("张三");
        Run("call GameStrartController.ShowSummary");
        Menu.objSummary.SetActive(false);
        Run("call GameStrartController.ClearAllLocalData");
        // Forced to false so that the true checked later can only come from the second start.
        GameDataController.isGameStart = false;
        Run("call GameStrartController.StartNormalGame");
        Run("wait 1");
        Assert.True(Menu.objSetName.activeSelf);
        Assert.False(GameDataController.isGameStart);

        Name("李四");
        Run("call GameStrartController.StartNormalGame");
        Run("wait 1");
        Assert.True(GameDataController.isGameStart);
        Assert.Equal("李四", Saved().name);
    }

    [Fact]
    public void MenuShowsSummaryAchievementsAndSettings()
    {
        Name("王五");
        Run("call GameStrartController.ShowSummary");
        Assert.Contains("SelfSummaryController/txName: 王五", Run("show SelfSummaryController"));

        Run("call GameStrartController.ShowAchievement");
        Assert.Equal(GameDataController.Achievement_Item_Datas.Count, GameDataController._instance.m_AchievementShow.tfContent.childCount);

        Run("call GameStrartController.ShowSetting");
        Assert.True(Menu.objSetting.activeSelf);

        // SetSound flips the stored flag, and both the sound controller and the save must follow.
        bool sound = PlayerPrfsTools.PlayData.tag_Sound;
        Run("call GameStrartController.SetSound");
        Assert.Equal(!sound, GameSoundController._instance.ifplaySound);
        Assert.Equal(!sound, Saved().tag_Sound);

        string language = PlayerPrfsTools.PlayData.language;
        // Only a change is checked, not which language comes next.
        Run("call GameStrartController.SetLanguage");
        Assert.NotEqual(language, Saved().language);

        // Clearing leaves a save with an empty name.
        Run("call GameStrartController.ClearAllLocalData");
        Assert.Equal("", Saved().name);
    }
}
