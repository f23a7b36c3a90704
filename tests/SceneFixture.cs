/*
 * Builds the game scene once for the whole test run and shares it through the Scene collection,
 * with parallel tests disabled because the game keeps static state. Before the scene is made, the
 * fixture points saves at a fresh temporary folder, starts a local game server and web server, and
 * passes their addresses through environment variables. Game starts normal runs, returns to the
 * menu, and launches the program as a separate process with scripted input.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Servers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 整个测试运行只建一次场景 (游戏有静态状态)
public class SceneFixture
{
    public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public SceneFixture()
    {
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
        EngineHost.FastTime = true;
        // 服务器的替身: 游戏服务器在一个随机的本机地址 (端口是 NetManager 的 2001), 网页经 http_proxy
        System.Random random = new System.Random();
        // The game server listens on a random loopback address, and the game finds it through
        // GAME_SERVER_HOST.
        IPAddress host = new IPAddress(new byte[] { 127, (byte)random.Next(1, 255), (byte)random.Next(1, 255), (byte)random.Next(1, 255) });
        new GameServer(host, 2001).Start();
        // Port 0 lets the web server take a free port. http_proxy then sends the game's web
        // requests to that port.
        WebServer web = new WebServer(IPAddress.Loopback, 0);
        web.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", host.ToString());
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + web.Port);
        Scene.Make();
        EngineHost.Wait(5);
        // 版本号从网页读来 (开始菜单的协程): 等它读到, 开一局隐藏菜单会停下这个协程
        for (int i = 0; i < 100 && AnnouncementManager.Net_version == "0.0.0"; i++)
        {
            System.Threading.Thread.Sleep(50);
            EngineHost.Wait(0.1f);
        }
    }
}

[CollectionDefinition("Scene")]
public class SceneCollection : ICollectionFixture<SceneFixture> { }

// 开一局常规游戏 (还没有名字时先起名), 等它开始
public static class Game
{
    public static void StartRun()
    {
        if (PlayerPrfsTools.PlayData.name == string.Empty)
        {
            EngineHost.Execute("type infSetName 众人");
            EngineHost.Execute("call GameStrartController.InputFieldEnterEvent");
        }
        PlayerPrfsTools.PlayData.tag_FirstTimeIn = false;
        PlayerPrefs.SetInt("IsFirst_Record", 1);
        GameDataController.isGameStart = false;
        GameDataController.isill = false;
        GameProcessData.Instance.ResetAllData();
        EngineHost.Execute("call GameStrartController.StartNormalGame");
        // Waits up to 50 steps of 0.1 for the run to begin, then fails if it has not.
        for (int i = 0; i < 50 && !GameDataController.isGameStart; i++)
            EngineHost.Execute("wait 0.1");
        Assert.True(GameDataController.isGameStart);
        EngineHost.Execute("wait 0.3");
    }

    // 回到开始画面: 一局的介绍播完后它隐藏, 游戏结束的确定按钮才再显示它
    public static void ToMenu()
    {
        GameDataController._instance.m_GameStrartController.transform.parent.gameObject.SetActive(true);
    }

    // 启动程序 (存档在 save), 输入命令, 返回它打印的
    public static string Launch(string save, string commands)
    {
        // Runs Start.exe under mono with its saves in the given folder. Stdin is closed after the
        // commands are written so the program sees the end of input, and all output is read before
        // WaitForExit.
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Start.exe"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.EnvironmentVariables["PERSISTENT_DATA_PATH"] = save;
        using (Process p = Process.Start(info))
        {
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }
}
