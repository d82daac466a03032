// Stands in for Unity's Resources, AssetBundle, WWW and WWWForm.
// Resources reads Assets/Resources: a .txt/.json/.bytes file is a TextAsset; a prefab is a line of
// Assets/Resources/prefabs.txt ("path Component Component ... field=N -name +Child/Path:Component:field=N@x,y,z
// layer=Name"; field=N:
// a list length, or a number field's value; field=text: a string field's value; clip:Name=length,function@time,...: a
// clip of the Animation in the prefab, with its events; -name: the object of that name starts inactive, as a prefab
// saves it; +...: a named child the prefab holds, with its components, field values and place); anything else is a
// blank placeholder.
// An AssetBundle is a zip file of assets (a ScriptableObject asset is JSON: its fields plus "m_Script").
// WWW does real HTTP and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static Dictionary<string, string[]> prefabLines;
        static List<string[]> placeholderKinds;

        internal static void ClearCache() { cache.Clear(); prefabLines = null; placeholderKinds = null; }

        static string Root { get { return Path.Combine(Engine.AssetsPath, "Resources"); } }

        static Dictionary<string, string[]> PrefabLines
        {
            get
            {
                if (prefabLines != null) return prefabLines;
                prefabLines = new Dictionary<string, string[]>();
                string file = Path.Combine(Root, "prefabs.txt");
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string l = line.Trim();
                        if (l.Length == 0 || l.StartsWith("#")) continue;
                        string[] parts = l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        prefabLines[parts[0]] = parts;
                    }
                return prefabLines;
            }
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = path + "|" + systemTypeInstance.Name;
            if (cache.TryGetValue(key, out Object hit) && hit) return hit;
            Object o = Make(path, systemTypeInstance);
            cache[key] = o;
            return o;
        }

        static Object Make(string path, Type type)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string bare = Path.GetFileName(path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, bare + ".*"))
                {
                    if (Path.GetFileNameWithoutExtension(file) != bare) continue;
                    Object o = FromBytes(bare, Path.GetExtension(file), File.ReadAllBytes(file), type);
                    if (o != null) return o;
                }
            if (PrefabLines.TryGetValue(path, out string[] parts))
            {
                GameObject prefab = BuildPrefab(path, parts);
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return prefab;
            }
            if (type == typeof(Object))
                foreach (string[] kind in PlaceholderKinds)
                    if (path.StartsWith(kind[0], StringComparison.Ordinal))
                        return kind[1] == "none" ? null : Placeholder(bare, Engine.FindType(kind[1]) ?? typeof(GameObject));
            // Unity's Resources.Load gives null for a path with no asset. Here such a path gives a
            // blank placeholder of the type asked for, or null when Placeholder returns null.
            return Placeholder(bare, type);
        }

        /// <summary>
        /// Lines of Assets/Resources/placeholders.txt ("pathPrefix TypeName"): what a missing asset under that
        /// folder is when it is loaded without a type ("none": it is absent, and Load gives null).
        /// </summary>
        static List<string[]> PlaceholderKinds
        {
            get
            {
                if (placeholderKinds != null) return placeholderKinds;
                placeholderKinds = new List<string[]>();
                string file = Path.Combine(Root, "placeholders.txt");
                if (File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length == 2 && !parts[0].StartsWith("#")) placeholderKinds.Add(parts);
                    }
                return placeholderKinds;
            }
        }

        /// <summary>
        /// The asset a file holds, by its extension: text files are TextAssets, images Texture2Ds, sounds
        /// AudioClips, .mat files Materials; null when it is not of the type asked for.
        /// </summary>
        internal static Object FromBytes(string name, string extension, byte[] data, Type type)
        {
            Object o;
            switch (extension.ToLowerInvariant())
            {
                case ".txt": case ".json": case ".bytes": case ".xml": case ".csv": case ".html":
                    o = new TextAsset(data); break;
                case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd":
                    Texture2D t = new Texture2D(); t.LoadImage(data); o = t; break;
                case ".wav": case ".mp3": case ".ogg":
                    // A sound file gives an empty AudioClip, and a .mat file gives a Material with
                    // no shader. Unity would load the clip's samples and the material's saved
                    // shader and values.
                    o = new AudioClip(); break;
                case ".mat":
                    o = new Material((Shader)null); break;
                default:
                    return null;
            }
            o.name = name;
            return type.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>A blank asset of the type asked for: a GameObject unless another type is named.</summary>
        internal static Object Placeholder(string name, Type type)
        {
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true) { isPlaceholder = true };
                return typeof(Component).IsAssignableFrom(type) ? (Object)go.GetComponent(type) : go;
            }
            if (type.IsAbstract || type == typeof(TextAsset)) return null;
            Object o = Engine.NewObject(type);
            o.name = name;
            return o;
        }

        static GameObject BuildPrefab(string path, string[] parts)
        {
            bool was = Engine.BuildingAsset;
            Engine.BuildingAsset = true;
            try
            {
                GameObject go = new GameObject(Path.GetFileName(path), true);
                Dictionary<string, int> lengths = new Dictionary<string, int>();
                Dictionary<string, string> texts = new Dictionary<string, string>();
                Serialization.Texts.Add(lengths, texts);
                List<string> inactive = new List<string>();
                for (int i = 1; i < parts.Length; i++)
                {
                    if (parts[i].StartsWith("-")) { inactive.Add(parts[i].Substring(1)); continue; }
                    if (parts[i].StartsWith("+")) { BuildChild(go, parts[i].Substring(1), path); continue; }
                    if (parts[i].StartsWith("layer=")) { go.layer = LayerMask.NameToLayer(parts[i].Substring(6)); continue; }
                    int eq = parts[i].IndexOf('=');
                    if (eq > 0)
                    {
                        string value = parts[i].Substring(eq + 1);
                        if (int.TryParse(value, out int n)) lengths[parts[i].Substring(0, eq)] = n;
                        else texts[parts[i].Substring(0, eq)] = value;
                        continue;
                    }
                    Type t = Engine.FindType(parts[i]);
                    if (t == null) { Debug.LogError("prefabs.txt: no component " + parts[i] + " for " + path); continue; }
                    go.AddComponent(t);
                }
                Serialization.FillFields(go, lengths);
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                {
                    if (inactive.Contains(t.name)) t.gameObject.SetActive(false);
                    if (t.gameObject.placeholderLengths != null) t.gameObject.isPlaceholder = true;
                }
                return go;
            }
            finally { Engine.BuildingAsset = was; }
        }

        /// <summary>
        /// A named child a prefab saves ("+Parent/Child:Component:field=N@x,y,z"): the objects along the path, the
        /// components on the last, its number, enum or string fields' values (field=method: an event list's call of
        /// that method of the prefab's script) and its local position.
        /// </summary>
        static void BuildChild(GameObject root, string spec, string path)
        {
            Vector3 position = Vector3.zero;
            int at = spec.IndexOf('@');
            if (at >= 0)
            {
                string[] xyz = spec.Substring(at + 1).Split(',');
                position = new Vector3(float.Parse(xyz[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[2], System.Globalization.CultureInfo.InvariantCulture));
                spec = spec.Substring(0, at);
            }
            string[] items = spec.Split(':');
            Transform t = root.transform;
            foreach (string name in items[0].Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == name) next = c;
                if (next == null) { next = new GameObject(name, true).transform; next.parent = t; }
                t = next;
            }
            t.localPosition = position;
            for (int i = 1; i < items.Length; i++)
            {
                int eq = items[i].IndexOf('=');
                if (eq < 0)
                {
                    Type ct = Engine.FindType(items[i]);
                    if (ct == null) Debug.LogError("prefabs.txt: no component " + items[i] + " for " + path);
                    else t.gameObject.AddComponent(ct);
                    continue;
                }
                string field = items[i].Substring(0, eq);
                string text = items[i].Substring(eq + 1);
                foreach (Component c in t.gameObject.components)
                {
                    // enabled=0: a script saved switched off (a tween that code starts)
                    if (field == "enabled" && c is Behaviour behaviour) { behaviour.enabled = text != "0"; continue; }
                    System.Reflection.FieldInfo f = c.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                    if (f == null) continue;
                    if (int.TryParse(text, out int value)) f.SetValue(c, f.FieldType.IsEnum ? Enum.ToObject(f.FieldType, value) : Convert.ChangeType(value, f.FieldType));
                    else if (f.FieldType == typeof(string)) f.SetValue(c, text);
                    // an event list (a tween's onFinished) gets a call of that method of the prefab's script that has it
                    else if (f.GetValue(c) is System.Collections.IList calls && f.FieldType.IsGenericType)
                        foreach (Component script in root.components)
                            if (script is MonoBehaviour && script.GetType().GetMethod(text) != null) { calls.Add(Activator.CreateInstance(f.FieldType.GetGenericArguments()[0], script, text)); break; }
                }
            }
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> list = new List<Object>();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                {
                    Object o = Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'), type);
                    if (o != null) list.Add(o);
                }
            return list.ToArray();
        }
        /// <summary>
        /// Nothing is unloaded, and the operation is finished at once. Unity's call unloads unused
        /// assets over the following frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
        /// <summary>
        /// Unity unloads the asset from memory; here the call does nothing, so the object stays as
        /// it is.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        AssetBundle(byte[] zip)
        {
            using (ZipArchive archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry e in archive.Entries)
                {
                    if (e.FullName.EndsWith("/")) continue;
                    using (Stream s = e.Open())
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        entries[e.FullName] = m.ToArray();
                    }
                }
        }

        public static AssetBundle CreateFromFile(string path)
        {
            if (!File.Exists(path)) return null;
            return CreateFromMemoryImmediate(File.ReadAllBytes(path));
        }
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            try { return new AssetBundle(binary); }
            catch (InvalidDataException) { Debug.LogError("The asset bundle can't be loaded: not a bundle"); return null; }
        }
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            // Unity's CreateFromMemory loads over several frames. This request is finished at
            // once, and its assetBundle is null when the bytes are not a zip archive.
            return new AssetBundleCreateRequest { assetBundle = CreateFromMemoryImmediate(binary), isDone = true, progress = 1f };
        }

        string EntryFor(string name)
        {
            foreach (string key in entries.Keys)
            {
                string file = key.Contains("/") ? key.Substring(key.LastIndexOf('/') + 1) : key;
                string bare = file.Contains(".") ? file.Substring(0, file.LastIndexOf('.')) : file;
                if (string.Equals(bare, name, StringComparison.OrdinalIgnoreCase) || string.Equals(key, name, StringComparison.OrdinalIgnoreCase)) return key;
            }
            return null;
        }

        public bool Contains(string name) { return EntryFor(name) != null; }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public T Load<T>(string name) where T : Object { return Load(name, typeof(T)) as T; }
        public Object Load(string name, Type type)
        {
            string key = EntryFor(name);
            if (key == null) return null;
            if (loaded.TryGetValue(key, out Object o) && o) return o;
            byte[] data = entries[key];
            string bare = Path.GetFileNameWithoutExtension(key);
            if (key.EndsWith(".json", StringComparison.OrdinalIgnoreCase) && type != typeof(TextAsset))
            {
                string text = Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
                o = text.Contains("\"m_Script\"") ? Serialization.FromJson(text, bare) : null;
            }
            if (o == null) o = Resources.FromBytes(bare, Path.GetExtension(key), data, type);
            if (o == null) o = Resources.Placeholder(bare, type);
            loaded[key] = o;
            return o;
        }
        public AssetBundleRequest LoadAsync(string name, Type type)
        {
            // Unity's LoadAsync finishes over later frames; this request is finished at once with
            // the asset already loaded.
            return new AssetBundleRequest { asset = Load(name, type), isDone = true, progress = 1f };
        }
        public Object[] LoadAll()
        {
            List<Object> list = new List<Object>();
            foreach (string key in new List<string>(entries.Keys)) list.Add(Load(Path.GetFileNameWithoutExtension(key)));
            return list.ToArray();
        }
        /// <summary>
        /// Unity's mainAsset is the asset marked as main when the bundle was built. Here it is the
        /// asset of whichever key the dictionary enumerates first.
        /// </summary>
        public Object mainAsset { get { foreach (string key in entries.Keys) return Load(Path.GetFileNameWithoutExtension(key)); return null; } }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in loaded.Values) Engine.DestroyNow(o);
            loaded.Clear();
            destroyed = true;
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public readonly Dictionary<string, string> headers = new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] result = new byte[0];
        string err;
        AssetBundle bundle;

        public string url { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            task = Task.Run(() => Fetch(url, postData, headers));
        }

        /// <summary>
        /// The version is ignored and nothing is cached: every call downloads again, unlike Unity,
        /// which reuses a cached bundle of that version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        /// <summary>
        /// Unity's EscapeURL writes a space as "+" and escapes by its own rules, while
        /// Uri.EscapeDataString writes "%20", so escaped strings can differ.
        /// </summary>
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
        public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

        async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                // a package's assets, as the Android player reads them: jar:file://<dataPath>!/assets/ is its StreamingAssets
                int inJar = address.IndexOf("!/assets/", StringComparison.Ordinal);
                if (address.StartsWith("jar:file://", StringComparison.Ordinal) && inJar > 0)
                    address = Path.Combine(address.Substring(11, inJar - 11), "StreamingAssets", address.Substring(inJar + 9));
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || !address.Contains("://"))
                {
                    string path = address.Contains("://") ? new Uri(address).LocalPath : address;
                    if (!File.Exists(path)) { err = "Couldn't open file " + path; return; }
                    result = File.ReadAllBytes(path);
                    return;
                }
                HttpResponseMessage response;
                if (postData != null)
                {
                    ByteArrayContent content = new ByteArrayContent(postData);
                    if (headers != null)
                        foreach (KeyValuePair<string, string> h in headers)
                            if (!content.Headers.TryAddWithoutValidation(h.Key, h.Value)) { }
                    response = await http.PostAsync(address, content);
                }
                else response = await http.GetAsync(address);
                result = await response.Content.ReadAsByteArrayAsync();
                foreach (var h in response.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        /// <summary>
        /// Unity reports partial progress while a download runs. Here progress, uploadProgress and
        /// bytesDownloaded stay at zero until the task completes, then jump to the full value.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return isDone ? result.Length : 0; } }
        public string error { get { task.Wait(); return err; } }
        public byte[] bytes { get { task.Wait(); return result; } }
        public string text { get { task.Wait(); return Encoding.UTF8.GetString(result).TrimStart('\uFEFF'); } }
        public AssetBundle assetBundle
        {
            get
            {
                task.Wait();
                if (bundle == null && err == null) bundle = AssetBundle.CreateFromMemoryImmediate(result);
                return bundle;
            }
        }
        public Texture2D texture { get { task.Wait(); Texture2D t = new Texture2D(2, 2); t.LoadImage(result); return t; } }
        /// <summary>
        /// Dispose does nothing here, so a running download goes on. Unity's Dispose stops the
        /// download and frees its data.
        /// </summary>
        public void Dispose() { }
    }
}
