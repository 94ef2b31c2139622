// Stand-in for Unity's built-in components and assets that only hold state: audio, animation,
// particles, rigidbody, colliders, lights, cameras, render settings, textures, sprites, materials,
// meshes and renderers, plus Physics (rays against the colliders' boxes), RaycastHit, Collision,
// Input and LayerMask. A plain stand-in: nothing is rendered, heard or simulated; each member keeps
// what is set on it so the game's code runs and a job's result can be read back.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- Audio

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_Playing;
        AudioClip m_LastOneShot;

        public bool isPlaying { get { return m_Playing; } }
        /// <summary>The clip last given to PlayOneShot (stand-in only, for reading back).</summary>
        public AudioClip lastOneShot { get { return m_LastOneShot; } }

        // As in the engine, a disabled or inactive source does not start.
        public void Play() { if (isActiveAndEnabled) m_Playing = true; }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (isActiveAndEnabled) m_LastOneShot = clip; }
    }

    // ---- Animation

    public class Animator : Behaviour
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<string, bool> m_Triggers = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public void SetInteger(string name, int value) { m_Ints[name] = value; }
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public void SetTrigger(string name) { m_Triggers[name] = true; }
        public void ResetTrigger(string name) { m_Triggers[name] = false; }

        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public int GetInteger(string name) { int v; return m_Ints.TryGetValue(name, out v) ? v : 0; }
        public bool GetBool(string name) { bool v; return m_Bools.TryGetValue(name, out v) && v; }
        /// <summary>Whether the trigger is set (stand-in only: no state machine consumes it).</summary>
        public bool GetTrigger(string name) { bool v; return m_Triggers.TryGetValue(name, out v) && v; }
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
    }

    // The legacy Animation component: a list of named states and the clip last played.
    public class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        string m_Current;

        /// <summary>Gives the component a state named clipName (stand-in for AddClip(clip, name)).</summary>
        public AnimationState AddClip(string clipName)
        {
            var s = this[clipName];
            if (s == null) { s = new AnimationState { name = clipName }; m_States.Add(s); }
            return s;
        }

        public AnimationState this[string clipName] { get { return m_States.Find(s => s.name == clipName); } }
        public bool Play(string clipName) { m_Current = clipName; return true; }
        public void CrossFade(string clipName) { m_Current = clipName; }
        public bool IsPlaying(string clipName) { return m_Current == clipName; }
        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
    }

    // ---- Particles

    public class ParticleSystem : Component
    {
        bool m_Playing = true; // plays on awake, as a new system does by default
        bool m_EmissionEnabled = true;
        MinMaxCurve m_RateOverTime = 10f;
        Mesh m_ShapeMesh;

        public bool isPlaying { get { return m_Playing; } }
        public float time { get; set; }
        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
        // Fast-forwards by t seconds and leaves the system paused, as the engine does.
        public void Simulate(float t) { time = t; m_Playing = false; }

        public bool enableEmission { get { return m_EmissionEnabled; } set { m_EmissionEnabled = value; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }
        public ShapeModule shape { get { return new ShapeModule(this); } }

        // The modules are views that write through to their particle system.
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem m_System;
            internal ShapeModule(ParticleSystem system) { m_System = system; }
            public Mesh mesh { get { return m_System.m_ShapeMesh; } set { m_System.m_ShapeMesh = value; } }
        }

        [Serializable]
        public struct MinMaxCurve
        {
            public float constantMax;
            public MinMaxCurve(float constant) { constantMax = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
    }

    // ---- Physics bodies

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag;
        public float mass = 1f;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        bool m_Sleeping;

        public bool IsSleeping() { return m_Sleeping; }
        public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }

        // No physics engine: a force changes the velocity as it would over one fixed step.
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }

        Vector3 Change(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return Vector3.zero;
            m_Sleeping = false;
            switch (mode)
            {
                case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f * (1f / mass);
                default: return f;
            }
        }
    }

    public class ConstantForce : Behaviour { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;
        public Vector3 center;
    }

    public class CharacterController : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.GetComponentInParent<Rigidbody>() : null; } }
    }

    /// <summary>What OnCollisionEnter receives; the caller builds it around the other collider.</summary>
    public class Collision
    {
        readonly Collider m_Collider;
        public Collision(Collider other) { m_Collider = other; }
        public Collider collider { get { return m_Collider; } }
        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
    }

    // There is no physics world: a ray tests the enabled box and capsule colliders of active objects,
    // each as its box in world space (center and size, or radius and height, through its transform),
    // triggers included. As in the engine, a collider that holds the ray's start is not hit.
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        { RaycastHit hitInfo; return Raycast(origin, direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            var hits = RaycastAll(origin, direction, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

        // Nearest first.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            var hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                var box = c as BoxCollider;
                var capsule = c as CapsuleCollider;
                if (!c.enabled || (box == null && capsule == null) || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 center = box != null ? box.center : capsule.center, size = box != null ? box.size : Vector3.one * (capsule.radius * 2f);
                if (capsule != null)
                {
                    float length = Mathf.Max(capsule.height, size.x);
                    if (capsule.direction == 0) size.x = length; else if (capsule.direction == 2) size.z = length; else size.y = length;
                }
                // In the collider's own space the box is aligned with the axes, and the ray's parameter
                // is still the distance in the world.
                Vector3 o = c.transform.InverseTransformPoint(origin) - center;
                Vector3 d = c.transform.InverseTransformPoint(origin + direction) - center - o;
                Vector3 e = size * 0.5f;
                if (Mathf.Abs(o.x) <= e.x && Mathf.Abs(o.y) <= e.y && Mathf.Abs(o.z) <= e.z) continue;
                float near = 0f, far = maxDistance;
                if (Slab(o.x, d.x, e.x, ref near, ref far) && Slab(o.y, d.y, e.y, ref near, ref far) && Slab(o.z, d.z, e.z, ref near, ref far))
                    hits.Add(new RaycastHit { collider = c, point = origin + direction * near, distance = near });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        // Narrows [near, far] to where the ray is between the two faces of one axis.
        static bool Slab(float o, float d, float e, ref float near, ref float far)
        {
            if (d == 0f) return Mathf.Abs(o) <= e;
            float t1 = (-e - o) / d, t2 = (e - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }

    // ---- Input and layers

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
        /// <summary>Stand-in only: sets the value GetAxis returns for an axis.</summary>
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }

    [Serializable]
    public struct LayerMask
    {
        // The engine's built-in layers plus the project's own ("Player").
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, null, "Player" };

        int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName) { return layerName == null ? -1 : Array.IndexOf(names, layerName); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length && names[layer] != null ? names[layer] : ""; }
    }

    // ---- Lights, cameras, rendering

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; }
    }

    public class Texture2D : Object
    {
        int m_Width, m_Height;
        Color[] m_Pixels;

        public Texture2D(int width, int height)
        {
            m_Width = width; m_Height = height;
            m_Pixels = new Color[width * height];
        }

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }

        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_Pixels.Length) throw new ArgumentException("SetPixels: array size does not match the texture");
            Array.Copy(colors, m_Pixels, colors.Length);
        }
        // Outside the texture, SetPixel is ignored and GetPixel clamps to the edge.
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && x < m_Width && y >= 0 && y < m_Height) m_Pixels[y * m_Width + x] = color; }
        public Color GetPixel(int x, int y)
        {
            if (m_Pixels.Length == 0) return default(Color);
            x = Math.Min(Math.Max(x, 0), m_Width - 1); y = Math.Min(Math.Max(y, 0), m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }
        public void Apply() { } // pixels are already where they are read from
    }

    public class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { m_Texture = texture, m_Rect = rect };
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        Mesh m_Instance;

        // As in the engine, reading mesh gives this filter its own copy, named "<name> Instance".
        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = m_Instance = new Mesh(); // as in the engine, a filter with no mesh gets a new one
                else if (!ReferenceEquals(sharedMesh, m_Instance))
                {
                    m_Instance = new Mesh { name = sharedMesh.name + " Instance" };
                    sharedMesh = m_Instance;
                }
                return m_Instance;
            }
            set { sharedMesh = value; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public Bounds bounds;
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public class Tree : Component { }
}
