// Stand-in for the Unity engine (UnityEngine): Resources, TextAsset and Sprite. Assets come from the
// Resources folder the host names (a file of the path with any extension; images become sprites)
// and from the prefabs the host registered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        public TextAsset(string name, byte[] bytes)
        {
            this.name = name;
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
    }

    public class Sprite : Object
    {
        private Rect m_Rect;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            m_Rect = new Rect(0f, 0f, width, height);
        }

        public Rect rect { get { return m_Rect; } }
    }

    public static class Resources
    {
        internal static string s_Folder;
        internal static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        internal static string Folder
        {
            get { return s_Folder ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static Object Load(string path)
        {
            GameObject prefab;
            if (s_Prefabs.TryGetValue(path, out prefab)) return prefab;
            Object asset;
            if (s_Loaded.TryGetValue(path, out asset)) return asset;
            string full = Path.Combine(Folder, path);
            string dir = Path.GetDirectoryName(full);
            string file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string candidate in Directory.GetFiles(dir, file + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(candidate) != file) continue;
                byte[] bytes = File.ReadAllBytes(candidate);
                string ext = Path.GetExtension(candidate).ToLowerInvariant();
                if (ext == ".png")
                {
                    // PNG header: width and height, big-endian, at bytes 16 and 20.
                    asset = new Sprite(file, ReadInt(bytes, 16), ReadInt(bytes, 20));
                }
                else
                {
                    asset = new TextAsset(file, bytes);
                }
                s_Loaded[path] = asset;
                return asset;
            }
            return null;
        }

        private static int ReadInt(byte[] b, int at)
        {
            return b.Length < at + 4 ? 0 : (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        /// <summary>
        /// Unity's Load&lt;T&gt; looks for an asset of type T among those sharing the path; this
        /// stub takes the first prefab or file found and casts it, so an asset of another type
        /// gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        /// <summary>
        /// Unity unloads over later frames, while the operation returned here is done at once;
        /// clearing the cache also makes the next Load read the file again.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            s_Loaded.Clear();
            return new AsyncOperation { m_Progress = 1f, m_IsDone = true };
        }

        internal static void Reset()
        {
            s_Folder = null;
            s_Prefabs.Clear();
            s_Loaded.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { m_Scene = sceneName };
            Engine.s_SceneLoads.Add(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }
    }
}
