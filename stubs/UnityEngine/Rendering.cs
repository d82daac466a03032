// Stands in for Unity's rendering, audio, physics and animation types: they hold their state (clip, volume,
// material colour, playing or not) and report it; they draw and play nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader carrying the given name, whereas Unity's Shader.Find returns
        /// null when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 2;
        public int height { get; set; } = 2;
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture2D : Texture
    {
        byte[] image = new byte[0];
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>Keeps the bytes; reads the size from a PNG header when there is one.</summary>
        public bool LoadImage(byte[] data)
        {
            image = data ?? new byte[0];
            // Only a PNG header is read, and only for the size, and any non-empty data returns
            // true; Unity decodes PNG or JPG pixels and returns false when the data cannot be
            // decoded.
            if (image.Length >= 24 && image[1] == 'P' && image[2] == 'N' && image[3] == 'G')
            {
                width = (image[16] << 24) | (image[17] << 16) | (image[18] << 8) | image[19];
                height = (image[20] << 24) | (image[21] << 16) | (image[22] << 8) | image[23];
            }
            return image.Length > 0;
        }
        /// <summary>
        /// Returns the bytes last given to LoadImage rather than an encoding of the pixels, which
        /// SetPixel never stores; GetPixel always gives Color.clear, unlike Unity.
        /// </summary>
        public byte[] EncodeToPNG() { return image; }
        public void Apply() { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) { return Color.clear; }
    }

    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }
    public class RenderTexture : Texture
    {
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public bool Create() { return true; }
        public void Release() { }
        public bool IsCreated() { return true; }
        public void DiscardContents() { }
        public static RenderTexture active { get; set; }
        public static RenderTexture GetTemporary(int width, int height, int depth) { return new RenderTexture(width, height, depth); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public int renderQueue { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        Material() { } // a blank material asset, for a placeholder
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue;
            foreach (KeyValuePair<string, object> p in source.properties) properties[p.Key] = p.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public void SetColor(string name, Color value) { properties[name] = value; }
        public Color GetColor(string name) { return properties.TryGetValue(name, out object v) && v is Color c ? c : Color.white; }
        public void SetFloat(string name, float value) { properties[name] = value; }
        public float GetFloat(string name) { return properties.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void SetTexture(string name, Texture value) { properties[name] = value; }
        public Texture GetTexture(string name) { return properties.TryGetValue(name, out object v) ? v as Texture : null; }
        public void SetVector(string name, Vector4 value) { properties[name] = value; }
        /// <summary>
        /// Always true here, whereas Unity answers whether the material's shader has that property.
        /// </summary>
        public bool HasProperty(string name) { return true; }
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material((Shader)null) };
        public bool enabled { get; set; } = true;
        /// <summary>
        /// True whenever the renderer is enabled and active, whereas Unity reports whether any
        /// camera sees it; bounds below is likewise a zero-size box at the position, not the mesh's
        /// extents.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
        /// <summary>
        /// The getter returns the shared array entry itself, whereas Unity's Renderer.material
        /// gives each renderer its own copy, so here edits also reach sharedMaterial.
        /// </summary>
        public Material material { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return mats; } set { mats = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return mats; } set { materials = value; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool castShadows { get; set; }
        public bool receiveShadows { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        public readonly List<Vector3> positions = new List<Vector3>();
        public bool useWorldSpace { get; set; } = true;
        public void SetVertexCount(int count)
        {
            while (positions.Count < count) positions.Add(Vector3.zero);
            if (positions.Count > count) positions.RemoveRange(count, positions.Count - count);
        }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }
    public class TrailRenderer : Renderer { public float time { get; set; } }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isStopped { get { return !isPlaying; } }
        public bool loop { get; set; }
        public float duration { get; set; } = 1f;
        public float startDelay { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float startLifetime { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { isPlaying = false; }
        /// <summary>
        /// Pausing also makes isStopped true, and IsAlive follows isPlaying alone; in Unity a
        /// paused system is not stopped, and IsAlive stays true while particles remain.
        /// </summary>
        public void Pause() { isPlaying = false; }
        public void Pause(bool withChildren) { isPlaying = false; }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public bool IsAlive() { return isPlaying; }
        public bool IsAlive(bool withChildren) { return isPlaying; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first MainCamera-tagged object that has a Camera, whether the camera is
        /// enabled or not; Unity's Camera.main considers only enabled cameras.
        /// </summary>
        public static Camera main { get { foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera")) { Camera c = g.GetComponent<Camera>(); if (c != null) return c; } return null; } }
        public static Camera current { get { return main; } }
        public static Camera[] allCameras { get { return Object.FindObjectsOfType<Camera>(); } }
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 1f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        float? aspectSet;
        public float aspect { get { return aspectSet ?? (float)Screen.width / Screen.height; } set { aspectSet = value; } }
        public void ResetAspect() { aspectSet = null; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }
        public Rect pixelRect { get { return new Rect(0, 0, pixelWidth, pixelHeight); } }

        // A camera looking along its forward axis: a point in front maps to the screen by the field of view
        // (or the orthographic size); screen z is the distance along the view direction.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Mathf.Max(p.z, 1e-5f);
            float w = h * aspect;
            return new Vector3(0.5f + p.x / (2f * w), 0.5f + p.y / (2f * h), p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
            float w = h * aspect;
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z));
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { Vector3 v = WorldToViewportPoint(position); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z); }
        public Vector3 ViewportToScreenPoint(Vector3 p) { return new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            Vector3 origin = orthographic ? ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)) : transform.position;
            return new Ray(origin, orthographic ? transform.forward : far - origin);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        public void Render() { }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }

    public class Projector : Behaviour { public Material material { get; set; } }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color ambientLight { get; set; }
    }
    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }
    public sealed class LightProbes : Object { }
    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
        public static LightProbes lightProbes { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        /// <summary>
        /// Leaves colors as they were, whereas Unity's Mesh.Clear removes all vertex data, colours
        /// included; RecalculateBounds and RecalculateNormals below do nothing.
        /// </summary>
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }
    /// <summary>
    /// Here mesh and sharedMesh are one object, whereas Unity's MeshFilter.mesh duplicates the
    /// shared mesh for this filter on first access.
    /// </summary>
    public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); public Mesh sharedMesh { get { return mesh; } set { mesh = value; } } }

    // ---- audio ----

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples { get; set; }
        public int channels { get; set; } = 2;
        public int frequency { get; set; } = 44100;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float time { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>The clip a PlayOneShot last asked for.</summary>
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause because playback time never advances, whereas
        /// in Unity it turns false when a non-looping clip ends; the delay overload below also
        /// starts at once.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { lastOneShot = clip; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    // ---- physics ----

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// Colliders that do not override this (capsule, mesh and character controller) are
        /// zero-size boxes, so a ray can only meet them at that single point, unlike Unity.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        /// <summary>Where the ray meets this collider's box, if it does.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Bounds b = bounds;
            // A ray starting inside the box hits it at distance 0, and the hit's normal stays
            // zero; Unity ignores a collider the ray starts inside and reports the surface normal.
            if (!Physics.IntersectBox(ray, b, out float t) || t > distance) return false;
            hitInfo = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this };
            return true;
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        /// <summary>
        /// The box stays axis-aligned in world space and ignores rotation, unlike Unity's oriented
        /// box collider.
        /// </summary>
        public override Bounds bounds { get { Vector3 s = transform.lossyScale; return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)))); } }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// The sphere is tested as its bounding cube, and its radius ignores transform scale; Unity
        /// tests the true sphere, scaled by the largest axis of scale.
        /// </summary>
        public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.one * radius * 2f); } }
    }
    public class CapsuleCollider : Collider { public float radius { get; set; } = 0.5f; public float height { get; set; } = 2f; public Vector3 center { get; set; } }
    public class MeshCollider : Collider { }
    public class CharacterController : Collider { }
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int mask;
        public int value { get { return mask; } set { mask = value; } }
        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        /// <summary>The layer of this name; a new name gets the next free layer, as the project's layer list would hold it.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // An unknown name is added as a new layer in the shared list and its index is
            // returned, so GetMask sets a bit for it too; Unity returns -1, and its GetMask skips
            // such names.
            if (i < 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    /// <summary>Unity's Physics: rays against the boxes of the enabled colliders in the scene.</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        internal static bool IntersectBox(Ray ray, Bounds b, out float t)
        {
            float tmin = 0f, tmax = float.MaxValue;
            t = 0f;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i], mn = b.min[i], mx = b.max[i];
                if (Math.Abs(d) < 1e-8f) { if (o < mn || o > mx) return false; continue; }
                float t1 = (mn - o) / d, t2 = (mx - o) / d;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray, distance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.Raycast(ray, out RaycastHit h, distance)) hits.Add(h);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, distance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(new Ray(origin, direction), out RaycastHit h, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(new Ray(origin, direction), out hitInfo, distance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
    }

    // ---- animation ----

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    /// <summary>A clip's event: at its time the function of that name is sent to the scripts beside the playing Animation.</summary>
    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return clip == null ? 1f : clip.length; } }
        public float normalizedTime { get { return time / length; } set { time = value * length; } }
        public WrapMode wrapMode { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
    }

    /// <summary>Unity's legacy Animation: keeps its states and which are playing; time advances with the frames.</summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool animatePhysics { get; set; }

        public AnimationState this[string name] { get { return State(name, false); } }
        AnimationState State(string name, bool make)
        {
            foreach (AnimationState s in states) if (s.name == name) return s;
            if (!make) return null;
            AnimationState n = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
            states.Add(n);
            return n;
        }
        public void AddClip(AnimationClip clip, string newName) { State(newName, true).clip = clip; }
        public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
        public AnimationClip GetClip(string name) { AnimationState s = State(name, false); return s == null ? null : s.clip; }
        public int GetClipCount() { return states.Count; }
        public bool isPlaying { get { return states.Exists(s => s.enabled); } }
        public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && s.enabled; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// The mode is ignored and every state is stopped whatever its layer, and an unknown name
        /// gets a new empty clip and returns true; Unity returns false for a clip it does not have.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            foreach (AnimationState s in states) s.enabled = false;
            AnimationState st = State(animation, true);
            st.enabled = true; st.time = 0f; st.weight = 1f;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        /// <summary>
        /// Plays at once instead of after the current animation and returns the named state itself,
        /// whereas Unity queues a new copy of the state; CrossFade above likewise switches with no
        /// fade.
        /// </summary>
        public AnimationState CrossFadeQueued(string animation) { Play(animation); return State(animation, false); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return State(animation, false); }
        public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, false); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation, false); }
        /// <summary>
        /// Enables the state without changing its weight and ignores the target weight and fade
        /// length, whereas Unity fades the weight toward the target.
        /// </summary>
        public void Blend(string animation) { State(animation, true).enabled = true; }
        public void Blend(string animation, float targetWeight) { Blend(animation); }
        public void Blend(string animation, float targetWeight, float fadeLength) { Blend(animation); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { AnimationState s = State(name, false); if (s != null) { s.enabled = false; s.time = 0f; } }
        public void Sample() { }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.time = 0f; }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        void Update()
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += Time.deltaTime * s.speed;
                WrapMode m = s.wrapMode == WrapMode.Default ? (s.clip != null ? s.clip.wrapMode : WrapMode.Default) : s.wrapMode;
                bool loops = m == WrapMode.Loop || m == WrapMode.PingPong;
                if (s.time >= s.length && !loops && m != WrapMode.ClampForever) s.enabled = false;
                if (s.clip != null) FireEvents(s.clip, from, s.time, s.length, loops);
            }
        }

        /// <summary>Sends the clip's events whose time the play passed this frame (from its start on the first frame), as Unity does.</summary>
        void FireEvents(AnimationClip c, float from, float to, float length, bool loops)
        {
            foreach (AnimationEvent e in c.events)
            {
                if (e == null || string.IsNullOrEmpty(e.functionName)) continue;
                bool passed = loops && length > 0f
                    ? Mathf.Floor((to - e.time) / length) > Mathf.Floor((from - e.time) / length) || (from == 0f && e.time == 0f)
                    : (e.time > from || (from == 0f && e.time == 0f)) && e.time <= to;
                if (!passed || !this || !gameObject) continue;
                gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Every Animator method here does nothing and keeps no state, whereas Unity's Animator
        /// drives its controller's states and parameters.
        /// </summary>
        public void Play(string stateName) { }
        public void SetTrigger(string name) { }
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { }
        public void SetInteger(string name, int value) { }
    }
}
