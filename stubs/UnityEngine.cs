// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the members the game's scripts call,
// plus the host hooks of Engine that play the part of Unity's player loop and scene loader. Nothing is rendered or simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Func<bool>> Pending = new List<Func<bool>>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours.Where(b => !b.Started).ToArray())
            {
                behaviour.Started = true;
                Message(behaviour, "Start");
            }
            foreach (Func<bool> pending in Pending.ToArray())
                if (pending()) Pending.Remove(pending);
            foreach (MonoBehaviour behaviour in Behaviours.ToArray()) Message(behaviour, "Update");
            foreach (MonoBehaviour behaviour in Behaviours.ToArray()) Message(behaviour, "LateUpdate");
        }

        public static void Set(object target, string field, object value)
        {
            int dot = field.IndexOf('.');
            FieldInfo info = Field(target.GetType(), dot < 0 ? field : field.Substring(0, dot));
            if (dot >= 0)
            {
                object inner = info.GetValue(target) ?? Activator.CreateInstance(info.FieldType, true);
                Set(inner, field.Substring(dot + 1), value);
                value = inner;
            }
            info.SetValue(target, value);
        }

        private static FieldInfo Field(Type type, string name) =>
            type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? Field(type.BaseType, name);

        internal static void Message(Component target, string method, object value = null)
        {
            if (target == null) return;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info == null) continue;
                info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
                return;
            }
        }
    }

    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { layer = original.layer };
            foreach (Component component in original.Components.Where(c => !(c is Transform)))
                clone.Attach((Component)component.MemberwiseClone());
            return clone;
        }

        // Nothing is unloaded by the stand-in's scene loads, so every object is already kept.
        public static void DontDestroyOnLoad(Object target) { }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                foreach (Component component in gameObject.Components.ToArray()) Destroy(component);
            if (obj is MonoBehaviour behaviour)
            {
                Engine.Message(behaviour, "OnDisable");
                Engine.Message(behaviour, "OnDestroy");
                Engine.Behaviours.Remove(behaviour);
            }
            obj._destroyed = true;
        }

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj._destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new Transform());
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.Type) == null) AddComponent(required.Type);
            return Attach((Component)Activator.CreateInstance(type));
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            Components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Behaviours.Add(behaviour);
                Engine.Message(behaviour, "Awake");
                Engine.Message(behaviour, "OnEnable");
            }
            return component;
        }

        private Component GetComponent(Type type) => Components.FirstOrDefault(c => type.IsInstanceOfType(c) && c != null);

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>() =>
            Components.OfType<T>().Concat(transform.Children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in Components.ToArray()) Engine.Message(component as MonoBehaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 lossyScale { get; set; } = Vector3.one;

        public void SetParent(Transform parent) => parent.Children.Add(this);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        private static Quaternion Axis(float x, float y, float z, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad / 2, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Matrix4x4 m = Matrix4x4.TRS(Vector3.zero, rotation, Vector3.one);
            return new Vector3(m.m00 * point.x + m.m01 * point.y + m.m02 * point.z,
                m.m10 * point.x + m.m11 * point.y + m.m12 * point.z,
                m.m20 * point.x + m.m21 * point.y + m.m22 * point.z);
        }
    }

    public struct Matrix4x4
    {
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            float x = q.x, y = q.y, z = q.z, w = q.w;
            return new Matrix4x4
            {
                m00 = (1 - 2 * (y * y + z * z)) * s.x, m01 = 2 * (x * y - z * w) * s.y, m02 = 2 * (x * z + y * w) * s.z, m03 = pos.x,
                m10 = 2 * (x * y + z * w) * s.x, m11 = (1 - 2 * (x * x + z * z)) * s.y, m12 = 2 * (y * z - x * w) * s.z, m13 = pos.y,
                m20 = 2 * (x * z - y * w) * s.x, m21 = 2 * (y * z + x * w) * s.y, m22 = (1 - 2 * (x * x + y * y)) * s.z, m23 = pos.z,
                m33 = 1
            };
        }
    }

    public record struct Color(float r, float g, float b, float a);

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => Axes.GetValueOrDefault(axisName);
        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)Generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static bool isPlaying => true;
    }

    public static class Gizmos
    {
        public static readonly List<(Mesh Mesh, Matrix4x4 Matrix, Color Color, bool Wire)> Draws = new List<(Mesh, Matrix4x4, Color, bool)>();
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }
        public static void DrawMesh(Mesh mesh) => Draws.Add((mesh, matrix, color, false));
        public static void DrawWireMesh(Mesh mesh) => Draws.Add((mesh, matrix, color, true));
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
    }

    public class AudioSource : Behaviour
    {
        public readonly List<(AudioClip Clip, float Volume, float Pitch)> Played = new List<(AudioClip, float, float)>();
        public float volume = 1, pitch = 1;
        public void PlayOneShot(AudioClip clip, float volumeScale) => Played.Add((clip, volumeScale, pitch));
    }

    public class SerializeField : Attribute { }

    public class TextAreaAttribute : Attribute { }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent(Type type) : Attribute
    {
        public readonly Type Type = type;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
    }
}
