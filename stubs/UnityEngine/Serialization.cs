// Stands in for Unity's serialization: which fields an object keeps (public or [SerializeField]), copying them on
// Instantiate, filling a made prefab's or scene object's empty object fields with blank placeholders (this is
// what stands in for the prefabs and scenes that are not in the repository), and reading a ScriptableObject
// asset from JSON ({"m_Script": "ClassName", "field": value ...}).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Serialization
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        /// <summary>A prefab line's text values (field=text, clip:Name=...), kept beside its lengths.</summary>
        internal static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IDictionary<string, int>, Dictionary<string, string>> Texts
            = new System.Runtime.CompilerServices.ConditionalWeakTable<IDictionary<string, int>, Dictionary<string, string>>();

        /// <summary>The fields Unity would keep for this type, base classes first.</summary>
        public static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> cached)) return cached;
            List<FieldInfo> list = new List<FieldInfo>();
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType) chain.Insert(0, t);
            foreach (Type t in chain)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    // the engine's own components keep their whole state; a script keeps its public and [SerializeField] fields
                    if (t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
                }
            fieldCache[type] = list;
            return list;
        }

        static bool IsObjectType(Type t) { return typeof(Object).IsAssignableFrom(t); }

        static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }

        static bool IsCopied(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || IsObjectType(t)) return true;
            Type e = ElementType(t);
            if (e != null) return IsCopied(e);
            return t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t);
        }

        /// <summary>Copies the kept fields, pointing references inside the copied tree at their copies.</summary>
        public static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                if (!IsCopied(f.FieldType) && f.DeclaringType.Assembly != engine) continue;
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > 8) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.IsSerializable && !(v is Delegate))
            {
                object r = Activator.CreateInstance(t, true);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(r, CopyValue(f.GetValue(v), map, depth + 1));
                return r;
            }
            return v;
        }

        /// <summary>
        /// Fills each empty object field of the components under root with a blank child that carries that
        /// component (a type already on the path is the ancestor that has it), and each empty array or list with the
        /// length that lengths gives its field name, else none.
        /// </summary>
        public static void FillFields(GameObject root, IDictionary<string, int> lengths)
        {
            List<GameObject> tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.components.ToArray())
                    if (!(c is Transform)) FillComponent(c, lengths, new HashSet<Type> { c.GetType() });
        }

        internal static void FillComponent(Component c, IDictionary<string, int> lengths = null) { FillComponent(c, lengths, new HashSet<Type> { c.GetType() }); }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, tree);
        }

        static void FillComponent(Component c, IDictionary<string, int> lengths, HashSet<Type> path)
        {
            Dictionary<string, string> texts = null;
            if (lengths != null) Texts.TryGetValue(lengths, out texts);
            if (c is Animation anim && texts != null) AddClips(anim, texts);
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.DeclaringType.Assembly == engine) continue;
                // a field hidden from the inspector is set by code, not in the prefab
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                Type ft = f.FieldType;
                object v = f.GetValue(c);
                Type et = ElementType(ft);
                if (IsObjectType(ft))
                {
                    if (v is Object o && o) continue;
                    // field=0 on an object field: the prefab leaves it empty (None in the inspector)
                    if (lengths != null && lengths.TryGetValue(f.Name, out int kept) && kept == 0) continue;
                    object made = MakeBlank(c.gameObject, f.Name, ft, lengths, path);
                    if (made != null) f.SetValue(c, made);
                }
                else if (et != null)
                {
                    if (v != null && ((IList)v).Count > 0) continue;
                    int n = 0;
                    if (lengths != null) lengths.TryGetValue(f.Name, out n);
                    IList list = ft.IsArray ? Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(ft);
                    for (int i = 0; i < n; i++)
                    {
                        object e = IsObjectType(et) ? MakeBlank(c.gameObject, f.Name + i, et, lengths, path)
                                 : et.IsValueType ? Activator.CreateInstance(et) : et == typeof(string) ? "" : null;
                        if (ft.IsArray) list[i] = e; else list.Add(e);
                    }
                    f.SetValue(c, list);
                }
                // field=N on a number field: the value the prefab's inspector gives it
                else if ((ft == typeof(float) || ft == typeof(int)) && lengths != null && lengths.TryGetValue(f.Name, out int value))
                    f.SetValue(c, Convert.ChangeType(value, ft));
                // as Unity serializes a script, a string is never null (nor one inside a serializable class field)
                // field=text on a string field: the value the prefab's inspector gives it
                else if (ft == typeof(string) && texts != null && texts.TryGetValue(f.Name, out string text)) f.SetValue(c, text);
                else if (ft == typeof(string) && v == null) f.SetValue(c, "");
                else if (v != null && ft.IsClass && ft.IsSerializable && ft.Assembly != engine) BlankStrings(v, 0);
            }
        }

        /// <summary>The clips a prefab line gives its model's Animation: "clip:Name=length,function@time,...".</summary>
        static void AddClips(Animation anim, Dictionary<string, string> texts)
        {
            foreach (KeyValuePair<string, string> kv in texts)
            {
                if (!kv.Key.StartsWith("clip:") || anim.GetClip(kv.Key.Substring(5)) != null) continue;
                string[] items = kv.Value.Split(',');
                AnimationClip clip = new AnimationClip { name = kv.Key.Substring(5), length = float.Parse(items[0], System.Globalization.CultureInfo.InvariantCulture) };
                for (int i = 1; i < items.Length; i++)
                {
                    int at = items[i].IndexOf('@');
                    clip.AddEvent(new AnimationEvent { functionName = items[i].Substring(0, at), time = float.Parse(items[i].Substring(at + 1), System.Globalization.CultureInfo.InvariantCulture) });
                }
                anim.AddClip(clip, clip.name);
            }
        }

        static void BlankStrings(object o, int depth)
        {
            if (depth > 4) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                if (f.FieldType == typeof(string)) { if (f.GetValue(o) == null) f.SetValue(o, ""); }
                else if (f.FieldType.IsClass && f.FieldType.IsSerializable && !IsObjectType(f.FieldType) && ElementType(f.FieldType) == null && f.GetValue(o) is object inner) BlankStrings(inner, depth + 1);
            }
        }

        static Transform Named(Transform t, string name)
        {
            foreach (Transform c in t.children)
            {
                if (c.gameObject.isPlaceholder) continue;
                if (c.name == name) return c;
                Transform deeper = Named(c, name);
                if (deeper != null) return deeper;
            }
            return null;
        }

        static object MakeBlank(GameObject parent, string name, Type t, IDictionary<string, int> lengths, HashSet<Type> path)
        {
            bool component = typeof(Component).IsAssignableFrom(t);
            if (t != typeof(GameObject) && !component) return null;
            // a type already on the path is not made again: the field is the ancestor that carries it, as a
            // prefab's back reference would be
            if (component && path.Contains(t)) return parent.GetComponentInParent(t);
            // a child the prefab line names ("+Path/name") is the one the field points at
            Transform named = Named(parent.transform, name);
            if (named != null)
            {
                // one with no component of its own is a nested prefab's saved part: it hands out what is asked of it
                // as a blank child does (BuildPrefab marks it when the prefab is made)
                if (t == typeof(GameObject) && Engine.BuildingAsset && named.gameObject.components.Count == 1) named.gameObject.placeholderLengths = lengths;
                if (t == typeof(GameObject)) return named.gameObject;
                if (t == typeof(Transform)) return named;
                Component[] have = named.gameObject.GetComponents(t);
                if (have.Length > 0) return have[0];
                Component added = named.gameObject.AddComponent(t);
                FillComponent(added, lengths, new HashSet<Type>(path) { t });
                return added;
            }
            if (component && (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour))) return null;
            GameObject child = new GameObject(name, parent.isAsset);
            child.isPlaceholder = t != typeof(Transform);
            child.placeholderLengths = lengths;
            child.transform.SetParent(parent.transform, false);
            if (t == typeof(GameObject)) return child;
            if (t == typeof(Transform)) return child.transform;
            Component c = child.AddComponent(t);
            HashSet<Type> next = new HashSet<Type>(path) { t };
            FillComponent(c, lengths, next);
            return c;
        }

        // ---- ScriptableObject assets as JSON ----

        /// <summary>Makes the ScriptableObject that a JSON asset describes: its class in "m_Script", its fields by name.</summary>
        public static Object FromJson(string json, string assetName)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement rootEl = doc.RootElement;
                Type t = rootEl.TryGetProperty("m_Script", out JsonElement s) ? Engine.FindType(s.GetString()) : null;
                if (t == null) return null;
                Object o = Engine.NewObject(t);
                o.name = assetName;
                foreach (FieldInfo f in SerializedFields(t))
                    if (rootEl.TryGetProperty(f.Name, out JsonElement v)) f.SetValue(o, Read(v, f.FieldType));
                return o;
            }
        }

        static object Read(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
            if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || (v.ValueKind == JsonValueKind.Number && v.GetDouble() != 0);
            if (t.IsPrimitive)
            {
                double d = v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), System.Globalization.CultureInfo.InvariantCulture) : v.GetDouble();
                return Convert.ChangeType(d, t, System.Globalization.CultureInfo.InvariantCulture);
            }
            Type et = ElementType(t);
            if (et != null)
            {
                List<object> items = new List<object>();
                foreach (JsonElement e in v.EnumerateArray()) items.Add(Read(e, et));
                IList list = t.IsArray ? Array.CreateInstance(et, items.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < items.Count; i++) { if (t.IsArray) list[i] = items[i]; else list.Add(items[i]); }
                return list;
            }
            if (IsObjectType(t)) return null;
            object o = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (v.ValueKind == JsonValueKind.Object && v.TryGetProperty(f.Name, out JsonElement fv)) f.SetValue(o, Read(fv, f.FieldType));
                // Unity's serializer leaves no serialized array or list null: one the asset lacks is empty
                else if (ElementType(f.FieldType) != null && f.GetValue(o) == null && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                    f.SetValue(o, f.FieldType.IsArray ? Array.CreateInstance(ElementType(f.FieldType), 0) : Activator.CreateInstance(f.FieldType));
            }
            return o;
        }
    }
}
