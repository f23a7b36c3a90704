// Stand-in for Unity's UnityEngine.PlayerPrefs: ints and strings kept in <Application.persistentDataPath>/PlayerPrefs.json,
// written on every Set and on Save, so they outlive a restart.
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    /// <summary>
    /// Keeps all keys in one dictionary, loaded from the JSON file on first use, with each access
    /// under one lock; each Set rewrites the whole file through a temporary file, whereas Unity
    /// writes preferences to disk only on Save and when the application quits.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly object sync = new object();
        private static Dictionary<string, object> values;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
                        foreach (string key in data.Keys)
                        {
                            if (data[key].IsString)
                                values[key] = (string)data[key];
                            else
                                values[key] = (int)data[key];
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            lock (sync)
                return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue)
        {
            lock (sync)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
            }
        }

        public static string GetString(string key)
        {
            lock (sync)
            {
                object v;
                return Values.TryGetValue(key, out v) && v is string ? (string)v : "";
            }
        }

        public static void SetInt(string key, int value)
        {
            lock (sync)
            {
                Values[key] = value;
                Save();
            }
        }

        public static void SetString(string key, string value)
        {
            lock (sync)
            {
                Values[key] = value;
                Save();
            }
        }

        public static void Save()
        {
            lock (sync)
            {
                JsonWriter writer = new JsonWriter();
                writer.WriteObjectStart();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    writer.WritePropertyName(kv.Key);
                    if (kv.Value is string)
                        writer.Write((string)kv.Value);
                    else
                        writer.Write((int)kv.Value);
                }
                writer.WriteObjectEnd();
                Directory.CreateDirectory(Application.persistentDataPath);
                string tmp = FilePath + ".tmp";
                File.WriteAllText(tmp, writer.ToString());
                if (File.Exists(FilePath))
                    File.Delete(FilePath);
                File.Move(tmp, FilePath);
            }
        }
    }
}
