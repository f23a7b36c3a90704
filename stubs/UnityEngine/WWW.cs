// Stand-in for Unity's UnityEngine.WWW: starts a real HTTP GET at once; a coroutine waits for it with `yield return www`.
using System;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly HttpGet get;

        public WWW(string url)
        {
            get = new HttpGet(url);
        }

        public override bool keepWaiting { get { return !get.isDone; } }

        public bool isDone { get { return get.isDone; } }

        public string error { get { return get.error; } }

        public byte[] bytes { get { return get.bytes; } }

        public string text { get { return Encoding.UTF8.GetString(get.bytes); } }

        // Unity frees the download's native memory here; the .NET request holds none.
        public void Dispose()
        {
        }
    }
}
