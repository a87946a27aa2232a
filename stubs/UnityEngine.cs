// A plain stand-in for the Unity engine and TextMesh Pro, written for this game's scripts:
// only the types and members that they call, working for real on the .NET SDK. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Engine.dying.Add(obj);

        /// <summary>
        /// Casts to GameObject, so a component throws InvalidCastException here, whereas Unity
        /// keeps the component's whole GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)original.MemberwiseClone();
            copy.components = original.components.Select(c => c.Copy(copy)).ToList();
            object Map(object v) => v == (object)original ? copy
                : v is Component c && original.components.IndexOf(c) is int i && i >= 0 ? copy.components[i] : v;
            foreach (var c in copy.components)
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(c), m = Map(v);
                        if (m != v) f.SetValue(c, m);
                    }
            copy.transform = (Transform)Map(original.transform);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Load(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject() => transform = AddComponent<Transform>();

        public bool activeSelf => active;

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A message that no component handles is dropped silently here, while Unity's SendMessage
        /// with this overload logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (destroyed) throw new InvalidOperationException("The object was destroyed, but is still used.");
            if (active)
                foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            if (c is Renderer r) r.material = new Material { color = r.material.color };
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);

        internal void Call(string name, params object[] args) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 lossyScale = new Vector3(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// Moves at once, while Unity moves a body given MovePosition during the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component
    {
        internal virtual Vector3 Extents => new Vector3(0, 0, 0);

        /// <summary>
        /// Engine sends trigger messages for any overlapping pair of colliders on different
        /// objects, with no isTrigger or Rigidbody, which Unity needs.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, e = Extents + other.Extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        internal bool Hit(Ray ray, float maxDistance, out float near)
        {
            // A ray starting inside a box hits it at distance 0 here; Unity's raycasts skip
            // colliders that contain the ray's origin.
            near = 0;
            float far = maxDistance;
            Vector3 low = transform.position - Extents, high = transform.position + Extents;
            return Slab(ray.origin.x, ray.direction.x, low.x, high.x, ref near, ref far)
                && Slab(ray.origin.y, ray.direction.y, low.y, high.y, ref near, ref far)
                && Slab(ray.origin.z, ray.direction.z, low.z, high.z, ref near, ref far);
        }

        static bool Slab(float origin, float direction, float low, float high, ref float near, ref float far)
        {
            if (direction == 0) return origin >= low && origin <= high;
            float t1 = (low - origin) / direction, t2 = (high - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is tested as a cube of half-side radius, so corners overlap where Unity's round
        /// collider would not.
        /// </summary>
        internal override Vector3 Extents => new Vector3(radius, radius, radius);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Extents => size * 0.5f;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Engine.Live<Collider>())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(ray, maxDistance, out float near))
                {
                    maxDistance = near;
                    found = true;
                }
            if (found) hitInfo.point = ray.origin + ray.direction * maxDistance;
            return found;
        }
    }

    // The scene's camera looks straight down; one screen pixel is one world unit (screen x, y to world x, z).
    public class Camera : Component
    {
        /// <summary>
        /// Takes the first live camera, without the MainCamera tag that Unity looks for.
        /// </summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x, transform.position.y - p.z, p.y);

        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, transform.position.y, p.y), new Vector3(0, -1, 0));
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetMouseButtonDown(int button) => button == Engine.pressedButton;
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate;

        public static void Quit() => Engine.quit = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);

        public static float Round(float f) => (float)Math.Round(f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0, 1);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    // Holds only the turn about y, in degrees: all that the scripts use.
    public struct Quaternion
    {
        float y;

        public static Quaternion identity => default;

        public Vector3 eulerAngles => new Vector3(0, (y % 360 + 360) % 360, 0);

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { y = y };

        public static Quaternion LookRotation(Vector3 forward) => Euler(0, (float)(Math.Atan2(forward.x, forward.z) * 180 / Math.PI), 0);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            Euler(0, a.y + (((b.y - a.y) % 360 + 540) % 360 - 180) * Mathf.Clamp01(t), 0);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Ends the scene and builds the new one at once, where Unity loads it in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in Engine.scene.Where(g => !g.kept).ToList()) Engine.End(g);
            Engine.sceneLoaded?.Invoke(sceneName);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
