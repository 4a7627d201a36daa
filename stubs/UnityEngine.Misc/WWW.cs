// Stand-in for the Unity engine (UnityEngine): WWW (file:// and local http only) and AssetBundle (a zip of assets).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    // The download runs on a background task; the WWW turns done at the start of the next frame,
    // which waits for the task (a local answer is quick), so a coroutine that yields it resumes one
    // frame later, every run alike. Only file:// URLs and http://127.0.0.1 or http://localhost (sent
    // to 127.0.0.1) are served; any other URL fails at once without touching the network.
    public class WWW : CustomYieldInstruction
    {
        private static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { UseProxy = false, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(30) };

        private readonly string m_Url;
        private readonly Task<KeyValuePair<byte[], string>> m_Task;
        private volatile float m_Progress;
        private bool m_IsDone;
        private byte[] m_Bytes = new byte[0];
        private string m_Error;
        private AssetBundle m_AssetBundle;

        public WWW(string url)
        {
            m_Url = url;
            Uri uri;
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = Uri.UnescapeDataString(url.Substring("file://".Length));
                m_Task = Task.Run(() => ReadFile(path));
                StandIn.Host.Defer(Complete);
            }
            else if (Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Scheme == Uri.UriSchemeHttp
                && (uri.Host == "127.0.0.1" || uri.Host.Equals("localhost", StringComparison.OrdinalIgnoreCase)))
            {
                m_Task = Task.Run(() => Get(uri));
                StandIn.Host.Defer(Complete);
            }
            else
            {
                m_Error = "Cannot resolve destination host: only file:// and http://127.0.0.1 are served here (" + url + ")";
                m_Progress = 1f;
                m_IsDone = true;
            }
        }

        public bool isDone { get { return m_IsDone; } }

        public float progress { get { return m_Progress; } }

        public override bool keepWaiting { get { return !m_IsDone; } }

        // null when the download went well.
        public string error
        {
            get { return m_Error; }
        }

        public string text
        {
            get
            {
                if (!WaitIfPossible()) return string.Empty;
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        // Made from the bytes on first use, and again after the bundle was unloaded, as Unity's is.
        public AssetBundle assetBundle
        {
            get
            {
                if (m_AssetBundle == null)
                {
                    if (!WaitIfPossible() || m_Error != null) return null;
                    string path = m_Url.Split('?', '#')[0];
                    m_AssetBundle = AssetBundle.FromZip(m_Bytes, Path.GetFileName(Uri.UnescapeDataString(path)));
                }
                return m_AssetBundle;
            }
        }

        private bool WaitIfPossible()
        {
            if (m_IsDone) return true;
            if (m_Url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                Complete();
                return true;
            }
            Debug.LogError("You are trying to load data from a www stream which has not completed the download yet.");
            return false;
        }

        private void Complete()
        {
            if (m_IsDone) return;
            KeyValuePair<byte[], string> result = m_Task.Result;
            m_Bytes = result.Key;
            m_Error = result.Value;
            m_Progress = 1f;
            m_IsDone = true;
        }

        private KeyValuePair<byte[], string> ReadFile(string path)
        {
            try
            {
                if (!File.Exists(path)) return new KeyValuePair<byte[], string>(new byte[0], "404 Not Found: " + path);
                using (FileStream fs = File.OpenRead(path))
                {
                    return new KeyValuePair<byte[], string>(Copy(fs, fs.Length), null);
                }
            }
            catch (Exception e)
            {
                return new KeyValuePair<byte[], string>(new byte[0], e.Message);
            }
        }

        private async Task<KeyValuePair<byte[], string>> Get(Uri uri)
        {
            try
            {
                // localhost is sent to 127.0.0.1 (never ::1), keeping the Host header the caller named.
                UriBuilder target = new UriBuilder(uri) { Host = "127.0.0.1" };
                using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, target.Uri))
                {
                    request.Headers.Host = uri.Authority;
                    using (HttpResponseMessage response = await s_Http.SendAsync(request, HttpCompletionOption.ResponseHeadersRead))
                    using (Stream body = await response.Content.ReadAsStreamAsync())
                    {
                        byte[] data = Copy(body, response.Content.Headers.ContentLength ?? -1);
                        return new KeyValuePair<byte[], string>(data, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
            }
            catch (Exception e)
            {
                return new KeyValuePair<byte[], string>(new byte[0], "Cannot connect to destination host: " + e.Message);
            }
        }

        // Progress stays below 1 until the WWW is done.
        private byte[] Copy(Stream from, long length)
        {
            MemoryStream to = new MemoryStream();
            byte[] buffer = new byte[64 * 1024];
            int n;
            while ((n = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, n);
                if (length > 0) m_Progress = Math.Min(0.99f, (float)to.Length / length);
            }
            return to.ToArray();
        }
    }

    // A bundle is a zip whose entries are the assets; each loads as a TextAsset named after the entry.
    public class AssetBundle : Object
    {
        private readonly List<KeyValuePair<string, byte[]>> m_Entries = new List<KeyValuePair<string, byte[]>>();
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();
        private bool m_Unloaded;

        private AssetBundle()
        {
        }

        // null (and an error logged) when the bytes are not a zip, as Unity gives for a bad bundle.
        internal static AssetBundle FromZip(byte[] data, string name)
        {
            AssetBundle bundle = new AssetBundle();
            bundle.name = name;
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.Name.Length == 0) continue;   // a folder
                        using (Stream s = entry.Open())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            s.CopyTo(ms);
                            bundle.m_Entries.Add(new KeyValuePair<string, byte[]>(entry.Name, ms.ToArray()));
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to decompress data for the AssetBundle '" + name + "'.");
                return null;
            }
            return bundle;
        }

        // The entry whose file name, with or without its extension, equals name (any case).
        public Object LoadAsset(string name)
        {
            if (name == null) throw new NullReferenceException("The input asset name cannot be null.");
            if (name.Length == 0) throw new ArgumentException("The input asset name cannot be empty.");
            if (m_Unloaded) return null;
            foreach (KeyValuePair<string, byte[]> entry in m_Entries)
            {
                string file = entry.Key;
                string bare = Path.GetFileNameWithoutExtension(file);
                if (!file.Equals(name, StringComparison.OrdinalIgnoreCase) && !bare.Equals(name, StringComparison.OrdinalIgnoreCase)) continue;
                Object asset;
                if (!m_Loaded.TryGetValue(file, out asset) || asset == null)
                {
                    asset = new TextAsset(bare, entry.Value);
                    m_Loaded[file] = asset;
                }
                return asset;
            }
            return null;
        }

        // true also destroys the assets loaded from it. The bundle itself is destroyed either way.
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in m_Loaded.Values) Engine.DestroyNow(asset);
            }
            m_Loaded.Clear();
            m_Unloaded = true;
            Engine.DestroyNow(this);
        }
    }
}
