// Replaces the iTween plug-in: MoveTo/LookTo/RotateTo/ScaleTo/Stop/Hash. Each tween is an iTween component added to
// its target that animates the target's transform in Update with Time.deltaTime, eased, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// iTween's own EaseType starts with easeInQuad, puts linear among its other members, and also
    /// has spring and punch. Its numeric values therefore differ from these; names parsed with
    /// Enum.Parse still match.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, easeInBounce, easeOutBounce, easeInOutBounce,
        easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic, easeInOutElastic
    }
    public enum LoopType { none, loop, pingPong }
    public enum TweenKind { Move, Rotate, Look, Scale }

    // The tween's settings and progress are public fields so that an Instantiate copy carries on.
    public TweenKind kind;
    public float time = 1f, delay;
    public EaseType easeType = EaseType.easeOutExpo;
    public LoopType loopType = LoopType.none;
    public bool isLocal, ignoreTimeScale, orientToPath;
    public Vector3 to;
    public int toMask;                 // which of to.x/y/z were given (bits 1, 2, 4)
    public Transform toTransform;      // a Transform given instead of a Vector3
    public Vector3[] path;
    public string onComplete;
    public GameObject onCompleteTarget;
    public object onCompleteParams;
    /// <summary>Multiplies this tween's clock; SWP_TimediTween sets it (0 pauses).</summary>
    public float timeScale = 1f;
    public bool running, reverse;
    public float elapsed;
    public Vector3 from, target;
    public Vector3[] nodes;

    // ---- static API ----

    /// <summary>A Hashtable of alternating keys and values (keys are matched without regard to case).</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        // iTween's Hash logs an error and returns null for an odd count. Here the pairs before the
        // last key are kept and that key is dropped.
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments");
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i].ToString().ToLowerInvariant()] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, TweenKind.Move, args); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { RotateTo(target, Hash("rotation", rotation, "time", time)); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, TweenKind.Rotate, args); }
    public static void LookTo(GameObject target, Vector3 looktarget, float time) { LookTo(target, Hash("looktarget", looktarget, "time", time)); }
    public static void LookTo(GameObject target, Hashtable args) { Launch(target, TweenKind.Look, args); }
    public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, TweenKind.Scale, args); }

    /// <summary>Stops and removes every tween running on the object.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
    }

    static void Launch(GameObject go, TweenKind kind, Hashtable args)
    {
        if (go == null) { Debug.LogError("iTween: the target is null"); return; }
        args = Lower(args);
        // A new tween replaces any running one that drives the same property.
        foreach (iTween old in go.GetComponents<iTween>())
            if (old.kind == kind || (old.kind == TweenKind.Look && kind == TweenKind.Rotate) || (old.kind == TweenKind.Rotate && kind == TweenKind.Look)) old.Kill();
        iTween t = go.AddComponent<iTween>();
        t.kind = kind;
        t.time = Float(args, "time", 1f);
        t.delay = Float(args, "delay", 0f);
        if (args.ContainsKey("easetype")) t.easeType = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString(), true);
        if (args.ContainsKey("looptype")) t.loopType = args["looptype"] is LoopType l ? l : (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true);
        t.isLocal = Bool(args, "islocal");
        t.ignoreTimeScale = Bool(args, "ignoretimescale");
        t.orientToPath = Bool(args, "orienttopath");
        object v = args[kind == TweenKind.Move ? "position" : kind == TweenKind.Scale ? "scale" : kind == TweenKind.Rotate ? "rotation" : "looktarget"];
        if (v is Transform tr) t.toTransform = tr;
        else if (v is Vector3 vec) { t.to = vec; t.toMask = 7; }
        string[] axes = { "x", "y", "z" };
        for (int i = 0; i < 3 && kind != TweenKind.Look; i++)
            if (args.ContainsKey(axes[i])) { t.to[i] = Float(args, axes[i], 0f); t.toMask |= 1 << i; }
        if (kind == TweenKind.Move && args["path"] is Vector3[] p && p.Length > 0) t.path = (Vector3[])p.Clone();
        else if (kind == TweenKind.Move && args["path"] is Transform[] pt && pt.Length > 0)
            t.path = Array.ConvertAll(pt, x => t.isLocal ? x.localPosition : x.position);
        // Only oncomplete is read. The onstart and onupdate callbacks that iTween also sends are
        // ignored here, as are its other arguments such as speed.
        t.onComplete = args["oncomplete"] as string;
        t.onCompleteTarget = args["oncompletetarget"] as GameObject;
        t.onCompleteParams = args["oncompleteparams"];
    }

    static Hashtable Lower(Hashtable args)
    {
        Hashtable h = new Hashtable();
        if (args != null) foreach (DictionaryEntry d in args) h[d.Key.ToString().ToLowerInvariant()] = d.Value;
        return h;
    }
    static float Float(Hashtable a, string k, float def) { return a.ContainsKey(k) && a[k] != null ? Convert.ToSingle(a[k]) : def; }
    static bool Bool(Hashtable a, string k) { return a.ContainsKey(k) && a[k] != null && Convert.ToBoolean(a[k]); }

    // ---- the running tween ----

    void Kill() { enabled = false; Destroy(this); }

    void Update()
    {
        float dt = (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) * timeScale;
        if (!running)
        {
            delay -= dt;
            if (delay > 0f) return;
            running = true;
            Begin();
            dt = -delay;
        }
        elapsed += dt;
        if (time <= 0f || elapsed >= time)
        {
            if (loopType == LoopType.none) { Apply(reverse ? 0f : 1f); Complete(); return; }
            elapsed = time <= 0f ? 0f : elapsed % time;
            if (loopType == LoopType.pingPong) reverse = !reverse;
        }
        float p = time <= 0f ? 1f : elapsed / time;
        Apply(Ease(easeType, reverse ? 1f - p : p));
    }

    /// <summary>Takes the start values when the tween begins (after its delay), as the target is then.</summary>
    void Begin()
    {
        Transform tr = transform;
        switch (kind)
        {
            case TweenKind.Move:
                from = isLocal ? tr.localPosition : tr.position;
                target = Target(from, toTransform == null ? from : isLocal ? toTransform.localPosition : toTransform.position);
                if (path != null)
                {
                    bool atStart = path[0] == from;
                    nodes = new Vector3[path.Length + (atStart ? 0 : 1)];
                    nodes[0] = from;
                    Array.Copy(path, 0, nodes, atStart ? 0 : 1, path.Length);
                }
                break;
            case TweenKind.Scale:
                from = tr.localScale;
                target = Target(from, toTransform == null ? from : toTransform.localScale);
                break;
            case TweenKind.Rotate:
                from = isLocal ? tr.localEulerAngles : tr.eulerAngles;
                target = Shortest(from, Target(from, toTransform == null ? from : isLocal ? toTransform.localEulerAngles : toTransform.eulerAngles));
                break;
            case TweenKind.Look:
                from = tr.eulerAngles;
                Vector3 dir = (toTransform != null ? toTransform.position : to) - tr.position;
                target = dir.sqrMagnitude < 1e-8f ? from : Shortest(from, Quaternion.LookRotation(dir).eulerAngles);
                break;
        }
    }

    Vector3 Target(Vector3 current, Vector3 whole)
    {
        if (toTransform != null) return whole;
        for (int i = 0; i < 3; i++) if ((toMask & (1 << i)) != 0) current[i] = to[i];
        return current;
    }

    static Vector3 Shortest(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + Mathf.DeltaAngle(a.x, b.x), a.y + Mathf.DeltaAngle(a.y, b.y), a.z + Mathf.DeltaAngle(a.z, b.z));
    }

    void Apply(float e)
    {
        Transform tr = transform;
        switch (kind)
        {
            case TweenKind.Move:
                Vector3 pos = nodes != null ? PathPoint(nodes, e) : Vector3.LerpUnclamped(from, target, e);
                if (isLocal) tr.localPosition = pos; else tr.position = pos;
                if (orientToPath && nodes != null)
                {
                    Vector3 ahead = PathPoint(nodes, Mathf.Min(1f, e + 0.01f));
                    if (isLocal && tr.parent != null) ahead = tr.parent.TransformPoint(ahead);
                    if ((ahead - tr.position).sqrMagnitude > 1e-8f) tr.LookAt(ahead);
                }
                break;
            case TweenKind.Scale:
                tr.localScale = Vector3.LerpUnclamped(from, target, e);
                break;
            default:
                Vector3 angles = Vector3.LerpUnclamped(from, target, e);
                if (isLocal && kind == TweenKind.Rotate) tr.localEulerAngles = angles; else tr.eulerAngles = angles;
                break;
        }
    }

    /// <summary>A point on the Catmull-Rom curve through the nodes; t runs 0..1 over the whole path.</summary>
    static Vector3 PathPoint(Vector3[] n, float t)
    {
        int segs = n.Length - 1;
        if (segs < 1) return n[0];
        t = Mathf.Clamp01(t) * segs;
        int i = Math.Min((int)t, segs - 1);
        float u = t - i;
        Vector3 p0 = n[Math.Max(i - 1, 0)], p1 = n[i], p2 = n[i + 1], p3 = n[Math.Min(i + 2, segs)];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    void Complete()
    {
        Kill();
        if (string.IsNullOrEmpty(onComplete)) return;
        GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
        receiver.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
    }

    // ---- easing (t in 0..1 -> eased 0..1; Back, Elastic and Bounce overshoot or rebound) ----

    static float Ease(EaseType type, float t)
    {
        if (type == EaseType.linear) return t;
        int index = (int)type - 1, family = index / 3, mode = index % 3;
        if (mode == 0) return EaseIn(family, t);
        if (mode == 1) return 1f - EaseIn(family, 1f - t);
        return t < 0.5f ? EaseIn(family, 2f * t) * 0.5f : 1f - EaseIn(family, 2f - 2f * t) * 0.5f;
    }

    static float EaseIn(int family, float t)
    {
        switch (family)
        {
            case 0: return t * t;
            case 1: return t * t * t;
            case 2: return t * t * t * t;
            case 3: return t * t * t * t * t;
            case 4: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
            case 5: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
            case 6: return 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
            case 7: return 1f - BounceOut(1f - t);
            case 8: return t * t * (2.70158f * t - 1.70158f);
            default:
                if (t <= 0f || t >= 1f) return Mathf.Clamp01(t);
                return -Mathf.Pow(2f, 10f * (t - 1f)) * Mathf.Sin((t - 1.075f) * 2f * Mathf.PI / 0.3f);
        }
    }

    static float BounceOut(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }
}
