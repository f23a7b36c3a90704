// Stand-in for Unity's UnityEngine.Application: version, save folder, network state, OpenURL (printed) and Quit.
using System;
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        /// <summary>
        /// Fixed here, not the project's set version as in Unity.
        /// </summary>
        public static string version { get { return "1.0.0"; } }

        // Env var PERSISTENT_DATA_PATH, else <exe folder>/save
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "save");
                return path;
            }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            // Only printed; Unity opens the link in a browser.
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            PlayerPrefs.Save();
            Environment.Exit(0);
        }
    }
}
