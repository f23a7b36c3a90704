// Stand-in for Unity's UnityEngine.Resources: a Sprite is a blank sprite named after the path's last part;
// a TextAsset is read from <exe folder>/data/Resources/<path>.txt|.csv|.json (null if there is none).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
            {
                Sprite sp = new Sprite();
                sp.name = path.Substring(path.LastIndexOf('/') + 1);
                return sp as T;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string basePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "Resources");
                foreach (string ext in new[] { ".txt", ".csv", ".json" })
                {
                    string file = Path.Combine(basePath, path + ext);
                    if (File.Exists(file))
                    {
                        TextAsset ta = new TextAsset(File.ReadAllText(file));
                        ta.name = Path.GetFileNameWithoutExtension(file);
                        return ta as T;
                    }
                }
            }
            return null;
        }
    }
}
