// Starts the stand-ins for the servers beside the game: the game server on 127.0.0.1:2001 (NetManager's port) and the web
// stand-in on 127.0.0.1:8001 (the game reaches it with http_proxy=http://127.0.0.1:8001). Runs until stopped (Ctrl-C).
using System;
using System.Net;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        public static void Main()
        {
            new GameServer(IPAddress.Loopback, 2001).Start();
            new WebServer(IPAddress.Loopback, 8001).Start();
            Console.WriteLine("game server on 127.0.0.1:2001, web on 127.0.0.1:8001");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
