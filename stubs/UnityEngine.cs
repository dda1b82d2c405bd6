// Stand-in for the Unity engine (with UI and SceneManagement); Engine holds the host's hooks. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Func<bool>> Pending = new List<Func<bool>>();
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Unlike Unity's loop, a frame here runs no FixedUpdate, physics step or trigger
        /// callbacks: only Start, queued operations, Update and LateUpdate.
        /// </summary>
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

        private static FieldInfo Field(Type type, string name) => type.GetField(name, Members) ?? Field(type.BaseType, name);

        internal static void Message(Component target, string method, object value = null)
        {
            if (target == null) return;
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, Members | BindingFlags.DeclaredOnly);
                if (info == null) continue;
                info.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
                return;
            }
        }
    }

#pragma warning disable CS0660, CS0661 // Equality stays by reference, as Unity's.
    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }

        /// <summary>
        /// Copies no children and copies components field by field, sharing referenced objects;
        /// Unity clones the whole hierarchy and deep-copies serialized data.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { layer = original.layer };
            foreach (Component component in original.Components.Where(c => !(c is Transform)))
                clone.Attach((Component)component.MemberwiseClone());
            return clone;
        }

        // The stand-in's scene loads unload nothing.
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Takes effect at once, whereas Unity delays destruction to the end of the current frame.
        /// </summary>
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
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public int layer;

        public GameObject(string name)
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
                behaviour.Started = false;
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

        /// <summary>
        /// With no receiver this does nothing, whereas Unity's default options log an error.
        /// </summary>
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

    public class MonoBehaviour : Component
    {
        internal bool Started;
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Calls no Awake or OnEnable, which Unity does on creation.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> Children = new List<Transform>();

        /// <summary>
        /// Plain fields unaffected by any parent; Unity derives world position from the hierarchy,
        /// and its lossyScale is read-only.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 lossyScale = Vector3.one;

        /// <summary>
        /// Only lists this transform under the new parent and leaves it under any old one; Unity
        /// moves it out of its old parent.
        /// </summary>
        public void SetParent(Transform parent) => parent.Children.Add(this);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => Numerics.Length();

        public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.Numerics + b.Numerics);
        public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.Numerics - b.Numerics);
        public static Vector3 operator *(Vector3 a, float d) => From(a.Numerics * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";

        internal N.Vector3 Numerics => new N.Vector3(x, y, z);
        internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        // Both turn about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));

        public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Numerics * b.Numerics);
        public static Vector3 operator *(Quaternion rotation, Vector3 point) => Vector3.From(N.Vector3.Transform(point.Numerics, rotation.Numerics));

        internal N.Quaternion Numerics => new N.Quaternion(x, y, z, w);
        private static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    }

    public struct Matrix4x4
    {
        internal N.Matrix4x4 Value;

        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4
        {
            Value = N.Matrix4x4.CreateScale(s.Numerics) * N.Matrix4x4.CreateFromQuaternion(q.Numerics) * N.Matrix4x4.CreateTranslation(pos.Numerics)
        };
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
        /// <summary>
        /// An axis never set reads 0 here; Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static void SetAxis(string axisName, float value) => Axes[axisName] = value;
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();
        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Fixed true here; Unity gives false in the editor outside play mode.
        /// </summary>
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

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => _bools[name] = value;
        /// <summary>
        /// Any name is accepted and an unset one reads false; Unity warns about a parameter its
        /// controller lacks.
        /// </summary>
        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public readonly List<(AudioClip Clip, float Volume, float Pitch)> Played = new List<(AudioClip, float, float)>();
        public float volume = 1, pitch = 1;
        /// <summary>
        /// Records volumeScale alone, not scaled by volume, and plays nothing.
        /// </summary>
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

        /// <summary>
        /// Raises sceneLoaded at once and unloads nothing; Unity loads on the next frame and, in
        /// Single mode, destroys the old scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => sceneLoaded?.Invoke(new Scene { name = sceneName }, mode);
    }
}
