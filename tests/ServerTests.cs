using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

// 服务器的替身由 SceneFixture 启动; 网络的回复要真实的时间
[Collection("Scene")]
public class ServerTests
{
    static string Run(string command) { return EngineHost.Execute(command); }

    static void Real(float seconds)
    {
        EngineHost.FastTime = false;
        EngineHost.Wait(seconds);
        EngineHost.FastTime = true;
    }

    static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }

    [Fact]
    public void ResearchIsChargedWhenTheServerAnswersAndItsProgressIsKept()
    {
        Payment_EasterEgg panel = GameDataController._instance.m_UIController.payment_EasterEgg;
        Run("click btnResearch");
        Real(1);
        Run("click objEasterEgg_parent 1");
        Payment_EasterEgg_Data project = panel.curEasterEgg;
        Assert.Equal("癌症疫苗研究", project.name);
        int before = int.Parse(project.txProgress.text.TrimEnd(' ', '%'));

        // 钱不够: 不发送, 不收钱
        Player.money = project.money - 1;
        Run("call Payment_EasterEgg.Pay");
        Assert.True(panel.objNotEnough.activeSelf);
        Assert.Equal(project.money - 1, Player.money);

        Run("click objEasterEgg_parent 1");
        Player.money = project.money + 5;
        Run("call Payment_EasterEgg.Pay");
        Real(1);
        Assert.Equal("研究成功", panel.txFeedback.text);
        Assert.Equal(5, Player.money);
        Assert.Equal(before + 10 + " %", project.txProgress.text);

        // 再打开时进度来自服务器
        Run("click btnCloseResearch");
        project.txProgress.text = "";
        Run("click btnResearch");
        Real(1);
        Assert.Equal(before + 10 + " %", project.txProgress.text);
        Run("click btnCloseResearch");
    }

    [Fact]
    public void WorldListShowsTheRankListOfTheGameOverReports()
    {
        Real(1);
        Assert.Equal("广东省", LocationByIP.currentLocation);
        Run("call GameOverUIController.SendMsgToServer 首富 50 900000000000000 0");
        Run("click Tab_WorldTop");
        Real(2);
        Assert.Contains("topItemPre(Clone)/Child0: 1\nTopController/tfContent/topItemPre(Clone)/Child1: 首富\nTopController/tfContent/topItemPre(Clone)/Child2: 900,000,000,000,000",
            Run("show TopController").Replace("\r", ""));
    }

    // 一次启动 (新的存档), 读完后的公告, 关于与版本
    static string Start(string save, string proxy, string host)
    {
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.EnvironmentVariables["PERSISTENT_DATA_PATH"] = save;
        info.EnvironmentVariables["http_proxy"] = proxy;
        info.EnvironmentVariables["GAME_SERVER_HOST"] = host;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write("wait 8\nget GameDataController.tag_enterGame\nget GameDataController.tag_hasAnounce\nget ExchangeManager.strAbout\nshow AnnouncementManager\nquit\n");
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void NoticeShowsOncePerNewVersionAndTheGameGoesOnWithTheServersDown()
    {
        string save = Path.Combine(SceneFixture.SaveDir, "notice");
        string proxy = Environment.GetEnvironmentVariable("http_proxy"), host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");

        string down = Start(save, "http://127.0.0.1:9", "127.0.0.2");
        Assert.Contains("tag_enterGame = True", down);
        Assert.Contains("tag_hasAnounce = False", down);
        Assert.Contains("strAbout = 微信公众号", down);

        string first = Start(save, proxy, host);
        Assert.Contains("tag_hasAnounce = True", first);
        Assert.Contains("strAbout = 本地服务器", first);
        Assert.Contains("AnnouncementManager/txNoticeContent: 欢迎来到本地服务器。", first);

        Assert.Contains("tag_hasAnounce = False", Start(save, proxy, host));
    }
}
