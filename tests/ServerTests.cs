/*
 * Drives the running game through EngineHost commands and checks how it deals with the game
 * server: research payments and progress, the world rank list, the start-up notice and about text,
 * and how socket replies are split into frames. Most tests use the server and scene shared by the
 * "Scene" collection. The notice test launches separate game processes under mono, each with its
 * own save, proxy and host. The last test binds its own TcpListener, points NetManager at it,
 * reads the game's requests and writes hand-built frames back. Real switches to wall-clock time
 * only while waiting for replies, and tests put back the shared state they change.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// 服务器的替身由 SceneFixture 启动; 网络的回复要真实的时间
[Collection("Scene")]
public class ServerTests
{
    /// <summary>
    /// Sends one console-style command to EngineHost and returns its text output, which the tests
    /// search with Assert.Contains.
    /// </summary>
    static string Run(string command) { return EngineHost.Execute(command); }

    /// <summary>
    /// FastTime is off only for this wait, so socket replies, which come in wall-clock time, can
    /// arrive. It is set back to true afterwards so the other steps keep running in fast time.
    /// </summary>
    static void Real(float seconds)
    {
        EngineHost.FastTime = false;
        EngineHost.Wait(seconds);
        EngineHost.FastTime = true;
    }

    /// <summary>
    /// Looked up by tag on every access, so it always returns the Player of the scene as it is now.
    /// </summary>
    static Player Player { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<Player>(); } }

    /// <summary>
    /// The research flow against the fixture's server: paying with too little money sends nothing,
    /// a successful payment charges exactly once and raises progress, and reopening the panel shows
    /// the progress the server stored.
    /// </summary>
    [Fact]
    public void ResearchIsChargedWhenTheServerAnswersAndItsProgressIsKept()
    {
        Payment_EasterEgg panel = GameDataController._instance.m_UIController.payment_EasterEgg;
        // 游戏只等服务器 1 秒; 机器忙时会超时 (超时不收钱), 所以打开与研究各试几次
        Open(panel);
        // Selects the first project of the list, which must be the one whose name is checked
        // below.
        Run("click objEasterEgg_parent 1");
        Payment_EasterEgg_Data project = panel.curEasterEgg;
        Assert.Equal("癌症疫苗研究", project.name);
        // The progress text ends in a space and a percent sign, so "50 %" is trimmed to "50" and
        // parsed as 50.
        int before = int.Parse(project.txProgress.text.TrimEnd(' ', '%'));

        // 钱不够: 不发送, 不收钱
        Player.money = project.money - 1;
        // With one unit too little, Pay must show objNotEnough and leave the money as it was.
        Run("call Payment_EasterEgg.Pay");
        Assert.True(panel.objNotEnough.activeSelf);
        Assert.Equal(project.money - 1, Player.money);

        // Price plus 5 means one charge leaves exactly 5, so the check below also proves that
        // retries did not charge twice.
        Player.money = project.money + 5;
        // The text is emptied so the loop only stops on a success shown by this attempt.
        panel.txFeedback.text = "";
        // At most three attempts. Each one reselects the project and waits 1.5 real seconds,
        // longer than the game's one-second wait for the server.
        for (int i = 0; i < 3 && panel.txFeedback.text != "研究成功"; i++)
        {
            Run("click objEasterEgg_parent 1");
            Run("call Payment_EasterEgg.Pay");
            Real(1.5f);
        }
        Assert.Equal("研究成功", panel.txFeedback.text);
        Assert.Equal(5, Player.money);
        string after = project.txProgress.text;
        Assert.True(int.Parse(after.TrimEnd(' ', '%')) > before);

        // 再打开时进度来自服务器
        Run("click btnCloseResearch");
        // The text is blanked before reopening, so an equal value afterwards must have been filled
        // in again from the server's reply.
        project.txProgress.text = "";
        Open(panel);
        Assert.Equal(after, project.txProgress.text);
        Run("click btnCloseResearch");
    }

    /// <summary>
    /// Opens the research panel with up to three tries. After 1.5 real seconds, an empty feedback
    /// text means no error was shown, and the panel is left open. Otherwise it is closed and tried
    /// again. After three failures it returns anyway, and the caller's assertions then fail.
    /// </summary>
    static void Open(Payment_EasterEgg panel)
    {
        for (int i = 0; i < 3; i++)
        {
            panel.txFeedback.text = "";
            Run("click btnResearch");
            Real(1.5f);
            if (panel.txFeedback.text == "") return;
            Run("click btnCloseResearch");
        }
    }

    /// <summary>
    /// Ends a run with a huge fortune so the game-over report reaches the server, then expects the
    /// world tab's first row to show rank 1, the save's name and the money.
    /// </summary>
    [Fact]
    public void WorldListShowsTheRankListOfTheGameOverReports()
    {
        // One real second lets the IP location answer arrive before currentLocation is read.
        Real(1);
        Assert.Equal("广东省", LocationByIP.currentLocation);
        // 一局结束时上报成绩
        if (PlayerPrfsTools.PlayData.name == string.Empty)
        {
            Run("type infSetName 首富");
            Run("call GameStrartController.InputFieldEnterEvent");
        }
        Run("call GameStrartController.StartNormalGame");
        Run("wait 1");
        // 900000000000000 is shown with thousands separators, so the row's money text starts with
        // "900,000,".
        Player.money = 900000000000000;
        Run("call UIController.AheadRetired");
        Run("wait 10");
        Run("click Ok_Button");
        Run("click Tab_WorldTop");
        // Two real seconds let the rank list request get its answer.
        Real(2);
        // Carriage returns are removed so the expected text, joined with \n, matches whatever line
        // endings the output uses. Child0, Child1 and Child2 are the rank, the name and the money
        // of the first row.
        Assert.Contains("topItemPre(Clone)/Child0: 1\nTopController/tfContent/topItemPre(Clone)/Child1: " + PlayerPrfsTools.PlayData.name + "\nTopController/tfContent/topItemPre(Clone)/Child2: 900,000,",
            Run("show TopController").Replace("\r", ""));
    }

    // 一次启动 (新的存档), 读完后的公告, 关于与版本
    static string Start(string save, string proxy, string host)
    {
        // Runs Start.exe from the test's base directory as a separate game process. Its save path,
        // HTTP proxy and game server host come from environment variables.
        ProcessStartInfo info = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Start.exe"))
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        info.EnvironmentVariables["PERSISTENT_DATA_PATH"] = save;
        info.EnvironmentVariables["http_proxy"] = proxy;
        info.EnvironmentVariables["GAME_SERVER_HOST"] = host;
        using (Process p = Process.Start(info))
        {
            // Waits 8 seconds of game time, then prints the enter-game and notice flags, the about
            // text and the announcement panel, and quits.
            p.StandardInput.Write("wait 8\nget GameDataController.tag_enterGame\nget GameDataController.tag_hasAnounce\nget ExchangeManager.strAbout\nshow AnnouncementManager\nquit\n");
            // Closing stdin ends the script input. The output is read to the end before
            // WaitForExit, so the child never blocks on a full output pipe.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    /// <summary>
    /// Three launches share one save, so the second and third see what the earlier ones stored.
    /// Afterwards the in-process scene checks that the settings button can show a closed notice
    /// again.
    /// </summary>
    [Fact]
    public void NoticeShowsOncePerNewVersionAndTheGameGoesOnWithTheServersDown()
    {
        string save = Path.Combine(SceneFixture.SaveDir, "notice");
        // These are the working proxy and server host of the test environment, passed on to the
        // launches that need the servers reachable.
        string proxy = Environment.GetEnvironmentVariable("http_proxy"), host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");

        // Proxy and game server point at loopback addresses, which stands for the servers being
        // down. The game must still enter, show no notice and keep its built-in about text.
        string down = Start(save, "http://127.0.0.1:9", "127.0.0.2");
        Assert.Contains("tag_enterGame = True", down);
        Assert.Contains("tag_hasAnounce = False", down);
        Assert.Contains("strAbout = 微信公众号", down);

        // With the servers reachable, the first launch shows the server's notice and the server's
        // about text.
        string first = Start(save, proxy, host);
        Assert.Contains("tag_hasAnounce = True", first);
        Assert.Contains("strAbout = 本地服务器", first);
        Assert.Contains("AnnouncementManager/txNoticeContent: 欢迎来到本地服务器。", first);

        // Same save, same servers: the notice already seen is not shown again.
        string second = Start(save, proxy, host);
        Assert.Contains("tag_hasAnounce = False", second);
        Assert.DoesNotContain("txNoticeContent", second);

        // 关上的公告由设置里的公告按钮再次显示
        Run("call AnnouncementManager.CloseAnnouncement");
        // This part runs in the shared scene, not in the launched processes.
        Run("call GameSettingManager.ShowAnnouncement");
        Real(1);
        Assert.Contains("AnnouncementManager/txNoticeContent: 欢迎来到本地服务器。", Run("show AnnouncementManager"));
        Run("call AnnouncementManager.CloseAnnouncement");
        // The flag is cleared so later tests in the shared scene do not find a pending notice.
        GameDataController.tag_hasAnounce = false;
    }

    // 游戏服务器的一帧: [长度 (含 5 字节的头)][类型][[name, "回复 (' 写作 ")"]]
    static byte[] Frame(string body, string name = "project_rsp")
    {
        // The frame body is a two-element JSON array of the reply name and the reply text. Single
        // quotes in the test's literals become double quotes, so the literals need no escaping.
        LitJson.JsonData message = new LitJson.JsonData();
        message.Add(name);
        message.Add(body.Replace('\'', '"'));
        byte[] json = Encoding.UTF8.GetBytes(message.ToJson());
        // The 4-byte length counts the 5 header bytes too. For example, 20 bytes of JSON give a
        // 25-byte frame with 25 in bytes 0 to 3, written in the machine's byte order by
        // BitConverter.
        byte[] frame = new byte[json.Length + 5];
        BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
        frame[4] = 2;
        json.CopyTo(frame, 5);
        return frame;
    }

    /// <summary>
    /// Makes a single Read with no loop, so it returns whatever has arrived, up to 30720 bytes. The
    /// caller's ReadTimeout makes it throw if nothing comes.
    /// </summary>
    static string Read(NetworkStream stream)
    {
        byte[] buffer = new byte[30720];
        return Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
    }

    // 收下 test_rsp 的回复
    class Replies : IRecieveFromServer
    {
        /// <summary>
        /// Bodies are kept in arrival order, and the tests compare them with Assert.Equal to check
        /// both count and order.
        /// </summary>
        public readonly List<string> bodies = new List<string>();
        public void OnRecieve(string body) { bodies.Add(body); }
    }

    // 依次写出各段 (段间稍停, 各成一次读)
    static void Write(NetworkStream stream, params byte[][] parts)
    {
        // The 100 ms pause after each part makes each part likely arrive as its own read on the
        // game's side, so the tests control where frames are cut.
        foreach (byte[] part in parts)
        {
            stream.Write(part, 0, part.Length);
            System.Threading.Thread.Sleep(100);
        }
    }

    /// <summary>
    /// from is inclusive and to is exclusive. Bytes(f, 0, 8) is the 5 header bytes plus the first 3
    /// JSON bytes.
    /// </summary>
    static byte[] Bytes(byte[] frame, int from, int to) { return frame.Skip(from).Take(to - from).ToArray(); }

    // 选第一个项目研究, 服务器回 state; 返回反馈的文字
    static string Research(NetworkStream stream, Payment_EasterEgg panel, int state)
    {
        // Expects a connected stream. It selects the first project, pays, checks that a
        // research_project request was sent, answers with the given state and progress 60, and
        // returns the feedback text the game shows.
        Run("click objEasterEgg_parent 1");
        Run("call Payment_EasterEgg.Pay");
        Real(0.2f);
        Assert.Contains("research_project", Read(stream));
        Write(stream, Frame("{'err':'ok','type':'research','projectId':1,'state':" + state + ",'progress':60}"));
        Real(0.2f);
        return panel.txFeedback.text;
    }

    /// <summary>
    /// The game is expected to take the new host from GAME_SERVER_HOST when InitNet runs.
    /// SocketQuit first drops the current connection, and half a real second allows the new one to
    /// be made.
    /// </summary>
    static void Connect(string host)
    {
        Environment.SetEnvironmentVariable("GAME_SERVER_HOST", host);
        Run("call NetManager.SocketQuit");
        Run("call NetManager.InitNet");
        Real(0.5f);
    }

    /// <summary>
    /// Uses its own listener in place of the server to check frame reassembly, order under load,
    /// late replies, how a research result is charged and reconnection after a reset. The finally
    /// block reconnects the game to the fixture's server.
    /// </summary>
    [Fact]
    public void RepliesSplitOrJoinedArriveAndOnlyAResearchDoneIsChargedAtItsPrice()
    {
        Payment_EasterEgg panel = GameDataController._instance.m_UIController.payment_EasterEgg;
        string host = Environment.GetEnvironmentVariable("GAME_SERVER_HOST");
        System.Random random = new System.Random();
        // Binds port 2001 on a random 127.0.x.y address, with x and y from 1 to 254. Only the
        // address is passed to Connect, so the game must choose port 2001 itself.
        TcpListener peer = new TcpListener(new IPAddress(new byte[] { 127, 0, (byte)random.Next(1, 255), (byte)random.Next(1, 255) }), 2001);
        peer.Start();
        try
        {
            // LocalEndpoint prints as "address:2001", and the part before the colon is the host.
            Connect(peer.LocalEndpoint.ToString().Split(':')[0]);
            // Blocks until the game connects to this listener.
            TcpClient client = peer.AcceptTcpClient();
            NetworkStream stream = client.GetStream();
            // Five seconds, so a request the game never sends fails the test instead of hanging
            // it.
            stream.ReadTimeout = 5000;
            Run("click btnResearch");
            Real(0.2f);
            Assert.Contains("get_current_progress", Read(stream));
            // 第一帧分两次到达, 第二次连着下一帧
            byte[] first = Frame("{'err':'ok','type':'selectProgress','projectList':[{'projectId':1,'progress':50}]}");
            byte[] second = Frame("{'err':'ok','type':'selectProgress','projectList':[{'projectId':2,'progress':70}]}");
            // The first 8 bytes hold the whole header and 3 JSON bytes. The rest then goes out
            // back to back with the second frame, so the game must join one frame and split the
            // next.
            stream.Write(first, 0, 8);
            System.Threading.Thread.Sleep(100);
            stream.Write(first, 8, first.Length - 8);
            stream.Write(second, 0, second.Length);
            Real(0.5f);
            Assert.Contains("Child0: 癌症疫苗研究\nPayment_EasterEgg/objEasterEgg_parent/objBtn_Pre(Clone)/Child2: 50 %\nPayment_EasterEgg/objEasterEgg_parent/objBtn_Pre(Clone)/Child0: 可控核聚变\nPayment_EasterEgg/objEasterEgg_parent/objBtn_Pre(Clone)/Child2: 70 %",
                Run("show objEasterEgg_parent").Replace("\r", ""));

            // 几帧在一次读里; 拼好的一帧后跟着几帧; 一帧后只剩长帧 (300 多字节) 头的 1 字节: 每个回复都按顺序到
            Replies replies = new Replies();
            NetManager.instance.RegisterFromServer(replies, "test_rsp");
            // Bodies "1" to "7" are one character each. Body 8 is 300 eights, so its frame needs
            // more than a few reads' worth of bytes.
            string[] bodies = Enumerable.Range(1, 8).Select(n => new string((char)('0' + n), n == 8 ? 300 : 1)).ToArray();
            byte[][] f = bodies.Select(b => Frame(b, "test_rsp")).ToArray();
            // Cases in order: three whole frames in one write; frame 3 cut after 8 bytes, with its
            // tail joined to frames 4 and 5; frame 6 cut the same way, with its tail followed by
            // only the first byte of frame 7's length; then the rest of frame 7.
            Write(stream, f[0].Concat(f[1]).Concat(f[2]).ToArray(),
                Bytes(f[3], 0, 8), Bytes(f[3], 8, f[3].Length).Concat(f[4]).Concat(f[5]).ToArray(),
                Bytes(f[6], 0, 8), Bytes(f[6], 8, f[6].Length).Concat(Bytes(f[7], 0, 1)).ToArray(), Bytes(f[7], 1, f[7].Length));
            Real(0.5f);
            Assert.Equal(bodies, replies.bodies);

            // 两万个回复接连到 (收的线程存入时主线程正取出): 一个不少, 顺序不变
            replies.bodies.Clear();
            // Bodies "0" to "19999" are written from a background task with no pauses, while the
            // main thread keeps the game running.
            string[] many = Enumerable.Range(0, 20000).Select(n => n.ToString()).ToArray();
            System.Threading.Tasks.Task.Run(() =>
            {
                foreach (string b in many)
                {
                    byte[] frame = Frame(b, "test_rsp");
                    stream.Write(frame, 0, frame.Length);
                }
            });
            // Polls for up to 200 × 0.1 = 20 real seconds and stops as soon as all replies are in.
            for (int i = 0; i < 200 && replies.bodies.Count < many.Length; i++)
                Real(0.1f);
            // Unregistered before the assertion, so a failing check does not leave the handler
            // receiving later frames.
            NetManager.instance.UnRegisterFromServer(replies, "test_rsp");
            Assert.Equal(many, replies.bodies);

            // 等回复时关上再打开: 回复到了以后不再报超时
            for (int i = 0; i < 2; i++)
            {
                // Each close and reopen sends a fresh progress request, but only one reply is
                // written below.
                Run("click btnCloseResearch");
                Run("click btnResearch");
                Real(0.2f);
                Assert.Contains("get_current_progress", Read(stream));
            }
            // Hidden first, so a timeout message after the reply would show it again. 1.5 seconds
            // is past the one-second timeout.
            panel.objFeedback.SetActive(false);
            Write(stream, first);
            Real(1.5f);
            Assert.False(panel.objFeedback.activeSelf);

            // 项目已完成 (state 0): 不收钱; 打折时研究成功: 收折后的价
            Run("click objEasterEgg_parent 1");
            // The money equals the price, so any charge at all would show.
            long money = Player.money = panel.curEasterEgg.money;
            Assert.Equal("该研究已完成", Research(stream, panel, 0));
            Assert.Equal(money, Player.money);
            // With discount 0.5 the charge is money / 2 in long division. A price of 1001 leaves
            // 1001 - 500 = 501.
            panel.discount = 0.5;
            Assert.Equal("研究成功", Research(stream, panel, 1));
            Assert.Equal(money - money / 2, Player.money);

            // 服务器拒绝了研究: 不收钱
            Run("click objEasterEgg_parent 1");
            Player.money = money;
            panel.objFeedback.SetActive(false);
            Run("call Payment_EasterEgg.Pay");
            Real(0.2f);
            Assert.Contains("research_project", Read(stream));
            // An error reply with no type. Before the one-second timeout, the game must show the
            // feedback, hide the loading view and charge nothing.
            byte[] refused = Frame("{'err':'busy'}");
            stream.Write(refused, 0, refused.Length);
            // 研究的超时 (1 秒) 之前
            Real(0.4f);
            Assert.True(panel.objFeedback.activeSelf);
            Assert.False(panel.objLoading.activeSelf);
            Assert.Equal(money, Player.money);

            // 对方重置了连接: 游戏再连上, 新连接的回复照样到
            client.Client.LingerState = new LingerOption(true, 0);
            client.Client.Close();
            System.Threading.Tasks.Task<TcpClient> again = peer.AcceptTcpClientAsync();
            // The game has three seconds to connect again to the same listener.
            Assert.True(again.Wait(3000));
            replies.bodies.Clear();
            NetManager.instance.RegisterFromServer(replies, "test_rsp");
            Write(again.Result.GetStream(), Frame("9", "test_rsp"));
            Real(0.3f);
            NetManager.instance.UnRegisterFromServer(replies, "test_rsp");
            Assert.Equal(new[] { "9" }, replies.bodies);
        }
        finally
        {
            // Puts back the discount and the panel, reconnects to the fixture's host and stops the
            // listener, so later tests in the collection use the normal server.
            panel.discount = 1;
            Run("click btnCloseResearch");
            Connect(host);
            peer.Stop();
        }
    }
}
