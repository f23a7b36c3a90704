using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Scene")]
public class StartTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static GameStrartController Menu { get { return GameDataController._instance.m_GameStrartController; } }

    static LocalSelfJsonData Saved()
    {
        PlayerPrfsTools.Instance.GetUserData();
        return PlayerPrfsTools.PlayData;
    }

    static void Name(string name)
    {
        Run("type infSetName " + name);
        Run("call GameStrartController.InputFieldEnterEvent");
    }

    [Fact]
    public void StartReachesTheMenuAndASecondStartReadsTheSave()
    {
        Assert.True(GameDataController.tag_enterGame);
        Assert.Equal(Vector3.one, Menu.transform.localScale);
        Assert.Contains("GameStrartController/txPoint: 0", Run("show GameStrartController"));
        Assert.Equal(GameDataController.itemDatas.Count, GameDataController.itemSelectDatas.Count);

        Name("第二次");
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Start.exe"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.EnvironmentVariables["PERSISTENT_DATA_PATH"] = SceneFixture.SaveDir;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write("wait 10\ncall GameStrartController.ShowSummary\nshow SelfSummaryController\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Contains("SelfSummaryController/txName: 第二次", output);
        }
    }

    [Fact]
    public void NameIsAskedForAndRefusedWhenEmptyOrSensitive()
    {
        Run("call GameStrartController.ClearAllLocalData");
        Menu.objSummary.SetActive(false);
        Run("call GameStrartController.ShowSummary");
        Assert.True(Menu.objSetName.activeSelf);
        Assert.False(Menu.objSummary.activeSelf);

        Name(" ");
        Assert.Equal("", PlayerPrfsTools.PlayData.name);
        Assert.Equal(LanguageController.GetText("tx_code_nameNone"), Menu.infSetName.placeholder.GetComponent<UnityEngine.UI.Text>().text);
        Name("傻 逼");
        Assert.Equal("", PlayerPrfsTools.PlayData.name);
        Assert.Equal(LanguageController.GetText("tx_code_nameSensitiveWord"), Menu.infSetName.placeholder.GetComponent<UnityEngine.UI.Text>().text);

        Name("张三");
        Assert.Equal("张三", PlayerPrfsTools.PlayData.name);
        Assert.True(Menu.objSetNameFinish.activeSelf);
        Assert.Equal("张三", Saved().name);

        Run("type infRewriteName  李四 ");
        Run("call GameStrartController.RewriteName");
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

        bool sound = PlayerPrfsTools.PlayData.tag_Sound;
        Run("call GameStrartController.SetSound");
        Assert.Equal(!sound, GameSoundController._instance.ifplaySound);
        Assert.Equal(!sound, Saved().tag_Sound);

        string language = PlayerPrfsTools.PlayData.language;
        Run("call GameStrartController.SetLanguage");
        Assert.NotEqual(language, Saved().language);

        Run("call GameStrartController.ClearAllLocalData");
        Assert.Equal("", Saved().name);
    }
}
