// Stand-in for the Unity engine's PlayerPrefs and Resources: settings kept in a file, assets read from the output's Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Kept in a file so that values last from one run to the next; every change is written at once.
    /// The folder comes from PLAYERPREFS_DIR when it is set, else the user's local application data.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string FOLDER_VARIABLE = "PLAYERPREFS_DIR";
        private static Dictionary<string, string> s_values;

        private static string FilePath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(FOLDER_VARIABLE);
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "basketball-game");
                return Path.Combine(folder, "playerprefs.txt");
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            string[] pair = line.Split('\t');
                            if (pair.Length == 2)
                                s_values[pair[0]] = pair[1];
                        }
                }
                return s_values;
            }
        }

        private static string Get(string p_key)
        {
            string value;
            return Values.TryGetValue(p_key, out value) ? value : null;
        }

        private static void Set(string p_key, string p_value)
        {
            Values[p_key] = p_value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
                lines.Add(pair.Key + "\t" + pair.Value);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }

        public static int GetInt(string p_key, int p_default = 0)
        {
            int value;
            return int.TryParse(Get(p_key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : p_default;
        }

        public static void SetInt(string p_key, int p_value)
        {
            Set(p_key, p_value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string p_key, float p_default = 0)
        {
            float value;
            return float.TryParse(Get(p_key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : p_default;
        }

        public static void SetFloat(string p_key, float p_value)
        {
            Set(p_key, p_value.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string p_key, string p_default = "")
        {
            // A value stored by SetInt or SetFloat comes back here as its text, and GetFloat reads
            // an integer's text too. Unity keeps each type apart and gives the default on a
            // mismatch.
            return Get(p_key) ?? p_default;
        }

        public static void SetString(string p_key, string p_value)
        {
            Set(p_key, p_value);
        }
    }

    /// <summary>
    /// Finds a file under the output's Resources folder by its path without extension, ignoring case;
    /// the extension gives the kind of asset and the file's name its name. No file: null.
    /// </summary>
    public static class Resources
    {
        private static Dictionary<string, string> s_files;

        public static Object Load(string p_path)
        {
            return Load(p_path, typeof(Object));
        }

        public static Object Load(string p_path, Type p_type)
        {
            if (s_files == null)
            {
                s_files = new Dictionary<string, string>();
                string root = Path.Combine(AppContext.BaseDirectory, "Resources");
                if (Directory.Exists(root))
                    foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
                    {
                        string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                        s_files[relative.Substring(0, relative.Length - Path.GetExtension(relative).Length).ToLowerInvariant()] = file;
                    }
            }
            string path;
            if (!s_files.TryGetValue(p_path.ToLowerInvariant(), out path))
                return null;
            Object asset;
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".txt":
                case ".bytes":
                    asset = new TextAsset { bytes = File.ReadAllBytes(path) };
                    break;
                case ".png":
                    // The .png, .wav, .prefab and .ttf assets carry no content. They give an empty
                    // texture, clip or font, or an object outside the scene with only a Transform,
                    // whereas Unity loads the file's data.
                    asset = new Texture2D();
                    break;
                case ".wav":
                    asset = new AudioClip();
                    break;
                case ".prefab":
                    asset = new GameObject(null, false);
                    break;
                case ".ttf":
                    asset = new Font();
                    break;
                default:
                    return null;
            }
            asset.name = Path.GetFileNameWithoutExtension(path);
            return p_type.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
