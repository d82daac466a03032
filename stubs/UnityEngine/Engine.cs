// Stands in for the Unity player loop. The host (the start, or a test) drives it: it registers a builder for
// each scene, loads a scene and runs frames. Life-cycle messages (Awake, OnEnable, Start, Update, FixedUpdate,
// LateUpdate, OnDisable, OnDestroy) are found by name at any access level, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<GameObject> batchPending = new List<GameObject>();
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int batchDepth;
        static float fixedAccumulator;
        static PendingLoad pendingLoad;

        /// <summary>True while a loaded prefab is being made: its objects stay outside the scene.</summary>
        internal static bool BuildingAsset;

        static Engine()
        {
            // as the Unity player does, an exception that a script leaves unhandled on another thread (a socket's
            // callback) is logged, and the player goes on
            System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(e => { Debug.Output.WriteLine("Exception: " + e); return true; });
        }

        /// <summary>Each error that Debug.LogError or an exception in a script logged.</summary>
        public static readonly List<string> Errors = new List<string>();

        /// <summary>The Assets folder that Resources, streamingAssetsPath and dataPath read.</summary>
        public static string AssetsPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Assets");
        /// <summary>The folder that PlayerPrefs and persistentDataPath use.</summary>
        public static string PersistentPath { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Persistent");

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; }
        class PendingLoad { public string name; public bool additive; public AsyncOperation op; }

        // ---- host ----

        public static void RegisterScene(string name, Action builder)
        {
            sceneBuilders[name] = builder;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
        }
        public static IList<string> Scenes { get { return sceneOrder; } }

        /// <summary>Loads a scene now (as the host loads the first one).</summary>
        public static void LoadScene(string name) { DoLoad(new PendingLoad { name = name }); }

        /// <summary>Destroys every object and forgets all state but the registered scenes: a fresh player.</summary>
        public static void Reset()
        {
            // a manager that an OnDestroy makes again while the scene goes is destroyed too, else it outlives the reset
            for (int pass = 0; pass < 3 && roots.Count > 0; pass++)
                foreach (GameObject go in new List<GameObject>(roots)) DestroyNow(go);
            roots.Clear(); coroutines.Clear(); invokes.Clear(); timedDestroys.Clear(); destroyQueue.Clear();
            batchPending.Clear(); batchDepth = 0; pendingLoad = null; Errors.Clear();
            Time.Reset();
            Resources.ClearCache();
            Application.loadedLevelName = ""; Application.loadedLevel = -1;
        }

        /// <summary>Runs one frame of deltaTime seconds (before timeScale).</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            // one walk of the scene a frame: what appears later in the frame starts next frame anyway
            List<Behaviour> live = Behaviours();
            foreach (Behaviour b in live)
            {
                if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                object r = Call(b, "Start", null, out bool found);
                if (r is IEnumerator e && b.isActiveAndEnabled && b is MonoBehaviour mb) StartCoroutine(mb, e, "Start");
            }
            fixedAccumulator += Time.deltaTime;
            int steps = 0;
            while (fixedAccumulator >= Time.fixedDeltaTime && steps < 5)
            {
                fixedAccumulator -= Time.fixedDeltaTime; steps++;
                foreach (Behaviour b in live) if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            }
            // At most five fixed steps run in one frame, and any time left over is dropped. Unity
            // instead limits catch-up through Time.maximumDeltaTime. For example, a 0.2 s frame
            // with a 0.02 s fixed step runs 5 FixedUpdate passes here, not 10.
            if (steps == 5) fixedAccumulator = 0f;
            foreach (Behaviour b in live) if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Behaviour b in live) if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, "LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (pendingLoad != null && (pendingLoad.op == null || pendingLoad.op.allowSceneActivation))
            {
                PendingLoad p = pendingLoad;
                pendingLoad = null;
                DoLoad(p);
            }
        }

        /// <summary>Runs frames of the given step until the given time (in unscaled seconds) has passed.</summary>
        public static void Run(float seconds, float step = 1f / 30f)
        {
            for (float t = 0f; t < seconds - 1e-5f; t += step) Frame(step);
        }

        // ---- scene objects ----

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return new List<GameObject>(roots); }

        /// <summary>Every scene object, depth first, in creation order.</summary>
        public static List<GameObject> AllGameObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in roots) Walk(r, all);
            return all;
        }
        static void Walk(GameObject go, List<GameObject> all)
        {
            if (go.destroyed) return;
            all.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Walk(c.gameObject, all);
        }
        static List<Behaviour> Behaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Behaviour m && !m.destroyed) list.Add(m);
            return list;
        }
        internal static IEnumerable<Object> LiveObjects(Type type)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) yield return c;
            }
        }

        internal static void SetAsset(GameObject go, bool asset)
        {
            go.isAsset = asset;
            foreach (Transform c in go.transform.children) SetAsset(c.gameObject, asset);
        }

        // ---- components and activity ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform)) return go.transform;
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    // a required component is added plain, as Unity adds it (a placeholder's handout would fill it)
                    if (t != null && go.GetComponents(t).Length == 0 && !t.IsAbstract) AddComponent(go, t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (!go.isAsset)
            {
                if (batchDepth > 0) batchPending.Add(go);
                else Sync(c);
            }
            return c;
        }

        public static void BeginBatch() { batchDepth++; }
        public static void EndBatch()
        {
            if (--batchDepth > 0) return;
            List<GameObject> pending = new List<GameObject>(batchPending);
            batchPending.Clear();
            HashSet<GameObject> done = new HashSet<GameObject>();
            foreach (GameObject go in pending) if (done.Add(go)) SyncTree(go.transform.root.gameObject, done);
        }

        static void SyncTree(GameObject go, HashSet<GameObject> done)
        {
            done.Add(go);
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Sync(c);
            foreach (Transform t in go.transform.children.ToArray()) SyncTree(t.gameObject, done);
        }

        static void Sync(Component c)
        {
            if (c.destroyed || c.go == null || c.go.isAsset) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            if (c is Behaviour b)
            {
                bool want = active && b.enabledFlag && c.awoken && !c.destroyed;
                if (want && !b.enabledState) { b.enabledState = true; Send(b, "OnEnable"); }
                else if (!want && b.enabledState)
                {
                    b.enabledState = false;
                    Send(b, "OnDisable");
                    if (b is MonoBehaviour m && !c.go.activeInHierarchy) StopCoroutines(m, x => true);
                }
            }
        }

        internal static void ActivityChanged(GameObject go, bool before)
        {
            if (go.isAsset || before == go.activeInHierarchy) return;
            if (batchDepth > 0) { batchPending.Add(go); return; }
            SyncTree(go, new HashSet<GameObject>());
            if (!go.activeInHierarchy) DisableTree(go);
        }
        static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Sync(c);
            foreach (Transform t in go.transform.children.ToArray()) DisableTree(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || b.go.isAsset || batchDepth > 0) return;
            Sync(b);
        }

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + "|" + name + "|" + argCount;
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == argCount || (argCount == 1 && n == 0)) { found = m; if (n == argCount) break; }
                }
            }
            methodCache[key] = found;
            return found;
        }

        static void Send(Component c, string message) { Call(c, message, null, out bool found, false); }

        /// <summary>Calls the named method (with the argument if it takes one); exceptions are logged as Unity does.</summary>
        public static object Call(object target, string name, object arg, out bool found) { return Call(target, name, arg, out found, true); }
        static object Call(object target, string name, object arg, out bool found, bool withArg)
        {
            MethodInfo m = FindMethod(target.GetType(), name, withArg ? 1 : 0);
            if (m == null && withArg) m = FindMethod(target.GetType(), name, 0);
            found = m != null;
            if (m == null) return null;
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                // a text argument (the host's send command) is read as the number or name the method takes
                if (ps.Length == 1 && arg is string text && !ps[0].ParameterType.IsAssignableFrom(typeof(string)))
                    arg = ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, text) : Convert.ChangeType(text, ps[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
                return m.Invoke(target, ps.Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        internal static bool SendMessage(GameObject go, string method, object value)
        {
            bool any = false;
            if (go.destroyed) return false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                Call(c, method, value, out bool found);
                any |= found;
            }
            return any;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            if (Advance(co)) coroutines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                if (co.done) return false;
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return false; }
                if (co.done) return false;
                if (!moved) { co.stack.Pop(); continue; }
                object cur = top.Current;
                if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingOn = cur;
                co.sinceFrame = Time.frameCount;
                if (cur is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return true;
            }
            co.done = true;
            return false;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.waitingOn;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.resumeAt;
            if (w is Coroutine c) return c.done;
            if (w is AsyncOperation op) return op.isDone;
            if (w is WWW www) return www.isDone;
            if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
            // Any other yielded value resumes in the next frame's pass after Update. This includes
            // null and WaitForFixedUpdate.
            return Time.frameCount > co.sinceFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
                if (!Ready(co, endOfFrame)) continue;
                if (!Advance(co)) coroutines.Remove(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == owner && which(co)) { co.done = true; coroutines.Remove(co); }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => i.owner == owner && (method == null || i.method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.at) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner.isActiveAndEnabled || i.repeat <= 0f) Call(i.owner, i.method, null, out bool found, false);
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (t > 0f) timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in timedDestroys.ToArray())
                if (Time.time >= p.Value) { timedDestroys.Remove(p); if (!destroyQueue.Contains(p.Key)) destroyQueue.Add(p.Key); }
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                for (int i = go.components.Count - 1; i >= 0; i--) DestroyComponent(go.components[i]);
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                roots.Remove(go);
                go.OnDestroyed();
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else obj.OnDestroyed();
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b && b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
            if (c.awoken) Send(c, "OnDestroy");
            if (c is MonoBehaviour m) { StopCoroutines(m, x => true); CancelInvoke(m, null); }
            c.OnDestroyed();
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null) return CloneAsset(original);
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            BeginBatch();
            bool wasAsset = BuildingAsset;
            BuildingAsset = false;
            try
            {
                GameObject copy = CloneTree(srcGo, null, map);
                copy.name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
                    if (p.Key is Component sc && !(sc is Transform)) Serialization.CopyFields(sc, (Component)p.Value, map);
                copy.transform.position = position ?? srcGo.transform.position;
                copy.transform.rotation = rotation ?? srcGo.transform.rotation;
                batchPending.Add(copy);
                return map[original];
            }
            finally
            {
                BuildingAsset = wasAsset;
                EndBatch();
            }
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, false);
            if (parent != null) dst.transform.SetParent(parent, false);
            dst.activeSelfFlag = src.activeSelfFlag;
            dst.layer = src.layer; dst.tag = src.tag; dst.isPlaceholder = src.isPlaceholder; dst.placeholderLengths = src.placeholderLengths;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            map[src] = dst;
            map[src.transform] = dst.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = dst;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        static Object CloneAsset(Object original)
        {
            Object copy = NewObject(original.GetType());
            Serialization.CopyFields(original, copy, new Dictionary<Object, Object>());
            copy.name = original.name + "(Clone)";
            return copy;
        }

        /// <summary>A new object of a non-component type (ScriptableObject, asset), with its OnEnable/Awake sent.</summary>
        internal static Object NewObject(Type type)
        {
            Object o = (Object)Activator.CreateInstance(type, true);
            if (o is ScriptableObject)
            {
                Call(o, "Awake", null, out bool a, false);
                Call(o, "OnEnable", null, out bool b, false);
            }
            return o;
        }

        // ---- scenes ----

        internal static AsyncOperation RequestLoad(string name, bool additive, bool async)
        {
            PendingLoad p = new PendingLoad { name = name, additive = additive, op = async ? new AsyncOperation() : null };
            pendingLoad = p;
            Application.isLoadingLevel = true;
            return p.op;
        }

        static void DoLoad(PendingLoad p)
        {
            if (!sceneBuilders.TryGetValue(p.name, out Action builder))
            {
                Debug.LogError("Level '" + p.name + "' couldn't be loaded because it has not been added to the build settings.");
                Application.isLoadingLevel = false;
                return;
            }
            if (!p.additive)
            {
                foreach (GameObject go in new List<GameObject>(roots)) if (!go.keepOnLoad) DestroyNow(go);
                foreach (Coroutine co in coroutines.ToArray()) if (co.owner.destroyed) coroutines.Remove(co);
                Application.loadedLevelName = p.name;
                Application.loadedLevel = sceneOrder.IndexOf(p.name);
                Time.LevelLoaded();
            }
            BuildScene(builder);
            Application.isLoadingLevel = false;
            if (p.op != null) { p.op.progress = 1f; p.op.isDone = true; }
            foreach (Behaviour b in Behaviours()) Call(b, "OnLevelWasLoaded", Application.loadedLevel, out bool found);
        }

        /// <summary>Runs a builder the way a scene is made: its objects' fields filled, then Awake and OnEnable.</summary>
        public static void BuildScene(Action builder)
        {
            int before = roots.Count;
            HashSet<GameObject> old = new HashSet<GameObject>(roots);
            BeginBatch();
            try
            {
                builder();
                foreach (GameObject go in new List<GameObject>(roots))
                    if (!old.Contains(go)) { Serialization.FillFields(go, null); batchPending.Add(go); }
            }
            finally { EndBatch(); }
        }

        // ---- types ----

        /// <summary>The type of this name in any loaded assembly.</summary>
        public static Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (typeCache.TryGetValue(name, out Type cached)) return cached;
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                found = a.GetType(name, false);
                if (found != null) break;
            }
            if (found == null)
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                    foreach (Type t in types) if (t != null && t.Name == name) { found = t; break; }
                    if (found != null) break;
                }
            typeCache[name] = found;
            return found;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal int sinceFrame;
        internal float resumeAt;
        internal bool done;
        internal bool Runs(IEnumerator e) { return stack.Contains(e); }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready has no case for this type, so a routine that yields it resumes in the next frame's
    /// pass after Update. Unity resumes it right after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    /// <summary>
    /// progress stays 0 until the load runs and then jumps straight to 1. The load runs at the end
    /// of the first frame in which allowSceneActivation is true. Unity's progress climbs during the
    /// load and holds at 0.9 while activation is held back. priority is stored here, but no code
    /// reads it.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}
