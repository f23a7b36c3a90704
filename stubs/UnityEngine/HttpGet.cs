// Part of the stand-in for Unity's networking (WWW, UnityWebRequest): a plain HTTP GET with .NET on a background
// thread. The proxy named by the http_proxy env setting is used when it is set.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine
{
    /// <summary>
    /// Runs one GET per instance on a background thread, setting isDone only after bytes or error
    /// are final; an HTTP error status keeps its response body in bytes.
    /// </summary>
    internal class HttpGet
    {
        public volatile bool isDone;
        public byte[] bytes = new byte[0];
        public string error;

        static HttpGet()
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (!string.IsNullOrEmpty(proxy))
                WebRequest.DefaultWebProxy = new WebProxy(proxy);
        }

        public HttpGet(string url)
        {
            new Thread(() => Run(url)) { IsBackground = true }.Start();
        }

        private void Run(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Proxy = WebRequest.DefaultWebProxy;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    bytes = ReadAll(response);
            }
            catch (WebException e)
            {
                error = e.Message;
                if (e.Response != null)
                {
                    using (WebResponse response = e.Response)
                        bytes = ReadAll(response);
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
