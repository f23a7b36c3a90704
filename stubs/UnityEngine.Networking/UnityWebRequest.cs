// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: a real HTTP GET, waited on with `yield return request.SendWebRequest()`.
namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal HttpGet get;

        public string text { get { return System.Text.Encoding.UTF8.GetString(get.bytes); } }
    }

    public class UnityWebRequestAsyncOperation : CustomYieldInstruction
    {
        internal HttpGet get;

        public override bool keepWaiting { get { return !get.isDone; } }
    }

    public class UnityWebRequest
    {
        private readonly string url;
        private HttpGet get;

        public UnityWebRequest(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Set for every request here; Unity's constructor leaves downloadHandler null and only Get
        /// attaches one.
        /// </summary>
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            get = new HttpGet(url);
            downloadHandler.get = get;
            return new UnityWebRequestAsyncOperation { get = get };
        }

        public bool isDone { get { return get != null && get.isDone; } }

        public string error { get { return get == null ? null : get.error; } }
    }
}
