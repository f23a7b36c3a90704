// Stand-in for the game server, NetManager's peer. Frames: [int32 length, little-endian, counting the 5-byte header][byte type]
// [UTF-8 JSON]; a message is ["name", body], a reply ["name_rsp", "<body as a JSON string>"], one frame a write. It answers from
// what it has been sent: the players' reports make the rank list, the research requests move the projects' progress.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace Servers
{
    public class GameServer
    {
        // the research projects it runs: id -> the price of one research (as the game's table asks)
        static readonly Dictionary<int, long> prices = new Dictionary<int, long> { { 1, 1000000000 }, { 2, 5000000000 }, { 3, 20000000000 } };
        // progress (percent) that one research adds
        const float Step = 10;

        class Project
        {
            public float progress;
            public string researcherName = "";
            public int researchCount;
            public long totalMoney;
            public long researchData;
            public Dictionary<string, long> donors = new Dictionary<string, long>();
        }

        readonly TcpListener listener;
        // each player's best report (by openid), and the name each last reported
        readonly Dictionary<string, JsonData> reports = new Dictionary<string, JsonData>();
        readonly Dictionary<string, string> names = new Dictionary<string, string>();
        readonly Dictionary<int, Project> projects = prices.Keys.ToDictionary(id => id, id => new Project());

        public GameServer(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // reads frames, however the writes split or join them; a frame of a wrong length closes the connection
        void Serve(TcpClient client)
        {
            client.NoDelay = true;
            NetworkStream stream = client.GetStream();
            byte[] buffer = new byte[30720];
            int count = 0, n;
            try
            {
                while ((n = stream.Read(buffer, count, buffer.Length - count)) > 0)
                {
                    count += n;
                    while (count >= 4)
                    {
                        int length = buffer[0] | buffer[1] << 8 | buffer[2] << 16 | buffer[3] << 24;
                        if (length < 5 || length > buffer.Length)
                            throw new InvalidDataException("frame length " + length);
                        if (count < length)
                            break;
                        string reply = Answer(Encoding.UTF8.GetString(buffer, 5, length - 5));
                        Array.Copy(buffer, length, buffer, 0, count - length);
                        count -= length;
                        if (reply != null)
                        {
                            byte[] frame = Frame(reply);
                            stream.Write(frame, 0, frame.Length);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("game server: " + e.Message);
            }
            client.Close();
        }

        public static byte[] Frame(string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            int length = bytes.Length + 5;
            byte[] frame = new byte[length];
            frame[0] = (byte)length;
            frame[1] = (byte)(length >> 8);
            frame[2] = (byte)(length >> 16);
            frame[3] = (byte)(length >> 24);
            frame[4] = 2;
            bytes.CopyTo(frame, 5);
            return frame;
        }

        // the reply to one message, or null
        string Answer(string json)
        {
            Console.WriteLine("game server got: " + json);
            JsonData message = JsonMapper.ToObject(json);
            string name = (string)message[0];
            JsonData body = message.Count > 1 ? message[1] : null;
            lock (this)
            {
                switch (name)
                {
                    case "heart_beat":
                        return Reply("heart_beat_rsp", Ok());
                    case "report_user_data":
                    case "report_user_data_qualifying_plat":
                        if (body != null)
                            Keep(body);
                        return null;
                    case "get_user_ranklist":
                        return Reply("get_user_ranklist_rsp", RankList());
                    case "get_current_progress":
                        return Reply("project_rsp", Progress());
                    case "research_project":
                        return Reply("project_rsp", Research((string)body["openid"], Int(body["projectId"])));
                    case "research_project_donation":
                        return Reply("project_rsp", Donation(Int(body["projectId"])));
                    default:
                        return null;
                }
            }
        }

        static int Int(JsonData value)
        {
            return int.Parse(value.ToString());
        }

        static long Money(JsonData report)
        {
            return long.Parse(report["money"].ToString());
        }

        static JsonData Ok()
        {
            JsonData body = new JsonData();
            body["err"] = "ok";
            return body;
        }

        static string Reply(string name, JsonData body)
        {
            JsonData message = new JsonData();
            message.Add(name);
            message.Add(body.ToJson());
            return message.ToJson();
        }

        void Keep(JsonData report)
        {
            string openid = (string)report["openid"];
            names[openid] = (string)report["name"];
            if (!reports.ContainsKey(openid) || Money(reports[openid]) < Money(report))
                reports[openid] = report;
        }

        // the players by their best money, highest first
        JsonData RankList()
        {
            JsonData list = new JsonData();
            list.SetJsonType(JsonType.Array);
            int rank = 0;
            foreach (JsonData report in reports.Values.OrderByDescending(Money))
            {
                JsonData row = new JsonData();
                row["rankNo"] = ++rank;
                row["name"] = report["name"];
                row["money"] = Money(report);
                row["province"] = report["province"];
                list.Add(row);
            }
            JsonData body = Ok();
            body["listRanklistPlayer"] = list;
            return body;
        }

        JsonData Progress()
        {
            JsonData list = new JsonData();
            list.SetJsonType(JsonType.Array);
            foreach (KeyValuePair<int, Project> p in projects)
                list.Add(Msg(new JsonData(), p.Key));
            JsonData body = Ok();
            body["type"] = "selectProgress";
            body["projectList"] = list;
            return body;
        }

        JsonData Msg(JsonData msg, int id)
        {
            Project p = projects[id];
            msg["projectId"] = id;
            msg["progress"] = p.progress;
            msg["researcherName"] = p.researcherName;
            msg["researchCount"] = p.researchCount;
            msg["totalMoney"] = p.totalMoney;
            msg["researchData"] = p.researchData;
            return msg;
        }

        // state 1: the research moved the progress; 0: the project was already complete
        JsonData Research(string openid, int id)
        {
            if (!projects.ContainsKey(id))
                return Refuse("research", id);
            Project p = projects[id];
            JsonData body = Ok();
            body["type"] = "research";
            body["state"] = p.progress >= 100 ? 0 : 1;
            if (p.progress < 100)
            {
                p.progress = Math.Min(100, p.progress + Step);
                p.researcherName = names.ContainsKey(openid) ? names[openid] : openid;
                p.researchCount++;
                p.totalMoney += prices[id];
                p.researchData = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                p.donors[openid] = (p.donors.ContainsKey(openid) ? p.donors[openid] : 0) + prices[id];
            }
            return Msg(body, id);
        }

        // the one who has given the most to the project
        JsonData Donation(int id)
        {
            if (!projects.ContainsKey(id))
                return Refuse("donation", id);
            JsonData body = Ok();
            body["type"] = "donation";
            KeyValuePair<string, long> top = projects[id].donors.OrderByDescending(d => d.Value).FirstOrDefault();
            body["name"] = top.Key == null ? "" : names.ContainsKey(top.Key) ? names[top.Key] : top.Key;
            body["money"] = top.Value;
            return body;
        }

        static JsonData Refuse(string type, int id)
        {
            JsonData body = new JsonData();
            body["err"] = "no project " + id;
            body["type"] = type;
            return body;
        }
    }
}
