// Stand-in for the Unity engine, not a rebuild: a plain scene of components with a fixed-step frame
// loop, and only the members that this project's scripts and the other stand-ins call. It draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The engine's own part, not a Unity API: the scene and its frame loop, driven by the example and the tests.
    /// </summary>
    public static class Engine {
        public const float FixedStep = 1f / 60;
        private static readonly List<Component> Scene = new List<Component>();
        private static readonly HashSet<Component> Started = new HashSet<Component>();
        private static int _frames;

        /// <summary>The components of active game objects, in the order they were added.</summary>
        public static List<Component> Components { get { return Scene.Where(c => c.gameObject.activeSelf).ToList(); } }

        public static void Reset() {
            Scene.Clear();
            Started.Clear();
            _frames = 0;
            Time.time = Time.deltaTime = 0;
        }

        /// <summary>One frame: Start for components new to the loop, then Update, at a fixed step.</summary>
        public static void Step() {
            Time.deltaTime = FixedStep;
            Time.time = ++_frames * FixedStep;
            var frame = Components;
            foreach (var c in frame) {
                if (Started.Add(c)) Call(c, "Start");
            }
            foreach (var c in frame) Call(c, "Update");
        }

        internal static void Add(Component c) { Scene.Add(c); Call(c, "Awake"); }

        internal static void Remove(Component c) { Scene.Remove(c); }

        private static void Call(Component c, string message) {
            var method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Object {
        public static T FindObjectOfType<T>() where T : Object { return Engine.Components.OfType<T>().FirstOrDefault(); }

        /// <summary>The stand-in has one scene that is never unloaded, so every object already survives.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static void Destroy(Object obj) { Engine.Remove(obj as Component); }
    }

    public class GameObject : Object {
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            Engine.Add(component);
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component { }

    public class Transform {
        public Quaternion localRotation = new Quaternion { w = 1 };
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf {
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public struct Vector3 {
        public float x, y, z;
        public static Vector3 up { get { return new Vector3 { y = 1 }; } }
    }

    public struct Quaternion {
        public float x, y, z, w;

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            var length = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            var half = angle * Math.PI / 360;
            var s = Math.Sin(half) / length;
            return new Quaternion { x = (float) (axis.x * s), y = (float) (axis.y * s), z = (float) (axis.z * s), w = (float) Math.Cos(half) };
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }

        public static implicit operator Color32(Color c) { return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a)); }

        private static byte ToByte(float channel) { return (byte) Math.Round(Math.Clamp(channel, 0f, 1f) * 255); }
    }

    public struct Color32 {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Texture : Object {
        public int width { get; private set; }
        public int height { get; private set; }
        internal Color32[] pixels;

        protected Texture(int width, int height) {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }
    }

    public class Texture2D : Texture {
        public Texture2D(int width, int height) : base(width, height) { }

        public Color32[] GetPixels32() { return (Color32[]) pixels.Clone(); }

        public void SetPixels32(Color32[] colors) { pixels = (Color32[]) colors.Clone(); }

        /// <summary>There is no GPU to upload to; the pixels are already where they are read from.</summary>
        public void Apply() { }
    }

    public class RenderTexture : Texture {
        public RenderTexture(int width, int height) : base(width, height) { }

        /// <summary>The stand-in keeps no pool of GPU textures, so there is nothing to give back.</summary>
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute {
        public readonly float min, max;

        public RangeAttribute(float min, float max) {
            this.min = min;
            this.max = max;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text;
    }
}
