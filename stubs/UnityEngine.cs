// Stand-in for the Unity engine: only the members that src/ and the start call. Engine is its
// frame loop, run by the start and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new();
        internal static readonly Dictionary<GameObject, float> destroys = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float until)> coroutines = new();

        public static void NewScene()
        {
            scene.Clear();
            destroys.Clear();
            coroutines.Clear();
            Time.time = 0;
        }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            // Components added during this frame wait for the next one.
            MonoBehaviour[] all = scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour m in all.Where(m => !m.started))
            {
                m.started = true;
                call(m, "Start");
            }
            foreach (MonoBehaviour m in all)
                call(m, "Update");
            foreach (var c in coroutines.Where(c => c.until <= Time.time).ToArray())
            {
                coroutines.Remove(c);
                if (scene.Contains(c.owner.gameObject))
                    resume(c.owner, c.routine);
            }
            foreach (var d in destroys.Where(d => d.Value <= Time.time).ToArray())
            {
                destroys.Remove(d.Key);
                scene.Remove(d.Key);
                foreach (MonoBehaviour m in d.Key.components.OfType<MonoBehaviour>())
                    call(m, "OnDestroy");
            }
        }

        internal static void resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static void call(MonoBehaviour m, string method)
        {
            m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies only the components, each shallowly through MemberwiseClone, and no children;
        /// Unity's Instantiate also clones the children.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            foreach (Component c in original.components)
                copy.components.Add(c.copy(copy));
            return copy;
        }

        // Removes the object at the end of the frame that is t seconds on.
        public static void Destroy(GameObject obj, float t = 0)
        {
            if (Engine.scene.Contains(obj) && !Engine.destroys.ContainsKey(obj))
                Engine.destroys[obj] = Time.time + t;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new();

        // A prefab is kept out of the scene; only its copies live there.
        public GameObject(string name = "New Game Object", bool prefab = false)
        {
            this.name = name;
            transform.gameObject = this;
            if (!prefab)
                Engine.scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) { return Engine.scene.Find(o => o.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.scene.Find(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component copy(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// Returns nothing. When started from Start or Update, a yield that is not WaitForSeconds
        /// resumes in the same RunFrame's coroutine pass; Unity resumes it on the next frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.resume(this, routine); }
        /// <summary>
        /// Writes to standard error; Unity's print logs through Debug.Log instead.
        /// </summary>
        public static void print(object message) { Console.Error.WriteLine(message); }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion localRotation = Quaternion.identity;
        readonly List<Transform> children = new();

        /// <summary>
        /// Only records the child. Unlike Unity, it sets no parent on the child, keeps positions in
        /// world terms so children don't follow the parent, and leaves the child listed under any
        /// earlier parent.
        /// </summary>
        public void SetParent(Transform parent) { parent.children.Add(this); }
        public Transform GetChild(int index) { return children[index]; }

        // Turns the object so that its forward (+z) points at the target.
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            float degrees = 180 / MathF.PI;
            localRotation = Quaternion.Euler(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * degrees, MathF.Atan2(d.x, d.z) * degrees, 0);
        }

        public void Translate(float x, float y, float z) { position += localRotation * new Vector3(x, y, z); }
        public void Rotate(Vector3 eulers) { localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public struct Quaternion
    {
        internal N.Quaternion q;

        public static readonly Quaternion identity = new Quaternion { q = N.Quaternion.Identity };

        // Degrees; turns about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z)
        {
            float radians = MathF.PI / 180;
            return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(r.X, r.Y, r.Z);
        }
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static readonly Color white = new Color(1, 1, 1, 1), green = new Color(0, 1, 0, 1), red = new Color(1, 0, 0, 1);
    }

    public record struct Bounds(Vector3 center, Vector3 size)
    {
        public bool Intersects(Bounds other)
        {
            Vector3 d = center - other.center;
            return MathF.Abs(d.x) * 2 <= size.x + other.size.x && MathF.Abs(d.y) * 2 <= size.y + other.size.y && MathF.Abs(d.z) * 2 <= size.z + other.size.z;
        }
    }

    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public class Animator : Component
    {
        public HashSet<string> triggers = new();

        /// <summary>
        /// Triggers stay in the set for good; in Unity a trigger resets once a transition consumes
        /// it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }

        internal override Component copy(GameObject owner)
        {
            Animator a = (Animator)base.copy(owner);
            a.triggers = new HashSet<string>(triggers);
            return a;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random source = new();
        /// <summary>
        /// Max is never returned, since NextDouble is below 1; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public record WaitForSeconds(float seconds);
}

namespace UnityEngine.UI
{
    public class Graphic : Component { public Color color = Color.white; }
    public class Image : Graphic { }
    public class Text : Graphic { public string text = ""; }
}
