// Stand-in for the game's web endpoints, reached as the HTTP proxy (http_proxy) of the game's fixed URLs: version.txt, about.txt
// and notice_Info.txt (the files in www/ beside it), the IP lookup (answers the caller's address) and the location lookup (a
// province for an address, from a small table, in the shape of the map service's IP location reply).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace Servers
{
    public class WebServer
    {
        // address -> province
        static readonly Dictionary<string, string> provinces = new Dictionary<string, string>
        {
            { "127.0.0.1", "广东省" }, { "::1", "广东省" }, { "192.168.0.180", "北京市" }, { "10.0.0.1", "上海市" }
        };

        static readonly string files = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www");

        readonly TcpListener listener;

        public WebServer(IPAddress address, int port)
        {
            listener = new TcpListener(address, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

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

        // one GET a connection; the request line names the whole URL (as to a proxy) or only its path
        void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = reader.ReadLine().Split(' ');
                while (reader.ReadLine() != "") { }
                Uri url = new Uri(new Uri("http://localhost"), request[1]);
                string caller = ((IPEndPoint)client.Client.RemoteEndPoint).Address.ToString();
                Console.WriteLine("web server got: " + url);
                byte[] body = Answer(url, caller);
                string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: "
                    + (body == null ? 0 : body.Length) + "\r\nConnection: close\r\n\r\n";
                stream.Write(Encoding.ASCII.GetBytes(head), 0, head.Length);
                if (body != null)
                    stream.Write(body, 0, body.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("web server: " + e.Message);
            }
            client.Close();
        }

        static byte[] Answer(Uri url, string caller)
        {
            if (url.AbsolutePath.EndsWith("/getip"))
                return Encoding.UTF8.GetBytes(caller + "\n");
            if (url.AbsolutePath.EndsWith("/location/ip"))
                return Encoding.UTF8.GetBytes(Location(Query(url.Query, "ip")));
            string file = Path.Combine(files, Path.GetFileName(url.AbsolutePath));
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        static string Query(string query, string key)
        {
            foreach (string pair in query.TrimStart('?').Split('&'))
                if (pair.StartsWith(key + "="))
                    return Uri.UnescapeDataString(pair.Substring(key.Length + 1));
            return "";
        }

        // status 0 with the address's province, or status 1 (the address is not in the table)
        static string Location(string ip)
        {
            JsonData reply = new JsonData();
            if (!provinces.ContainsKey(ip))
            {
                reply["status"] = 1;
                reply["message"] = "ip[" + ip + "] loc failed";
                return reply.ToJson();
            }
            JsonData detail = new JsonData();
            detail["city"] = "";
            detail["city_code"] = 0;
            detail["district"] = "";
            detail["province"] = provinces[ip];
            detail["street"] = "";
            detail["street_number"] = "";
            JsonData content = new JsonData();
            content["address"] = provinces[ip];
            content["address_detail"] = detail;
            reply["address"] = "CN|" + provinces[ip];
            reply["content"] = content;
            reply["status"] = 0;
            return reply.ToJson();
        }
    }
}
