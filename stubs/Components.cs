// A plain stand-in for the Unity engine: the components, input, time and log that the scripts in
// src/ use. What a player would see and hear is printed instead of drawn or played.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Animator : Component
    {
        public string state { get; private set; }
        public readonly HashSet<string> triggers = new HashSet<string>();

        public void Play(string stateName)
        {
            if (stateName == state) return;
            state = stateName;
            Engine.Print($"{gameObject.name} animation {stateName}");
        }

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Engine.Print($"sound {clip?.name} plays{(loop ? " (loop)" : "")}");
        }

        public void Stop()
        {
            if (!isPlaying) return;
            isPlaying = false;
            Engine.Print($"sound {clip?.name} stops");
        }
    }

    public class Sprite : Object { }

    /// <summary>An axis-aligned box of the given size around its object's position.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }

        /// <summary>Whether the two were in contact at the last physics step.</summary>
        public bool IsTouching(Collider2D other) => Engine.contacts.Contains((this, other)) || Engine.contacts.Contains((other, this));
    }

    public class Rigidbody2D : Component { }

    /// <summary>Screen and world are one to one.</summary>
    public class Camera : Component
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum KeyCode { W, A, S, D, Space }

    /// <summary>Keys and mouse buttons that the host sets go down for the next frame only.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static void Press(KeyCode key) => pressed.Add(key);
        public static void MouseDown() => mouseDown = true;
        public static void MouseUp() => mouseUp = true;

        internal static void EndFrame()
        {
            pressed.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
        public static float time => Engine.frame * deltaTime;
    }

    /// <summary>A message repeated from the same call is printed once until it changes.</summary>
    public static class Debug
    {
        static readonly Dictionary<string, string> last = new Dictionary<string, string>();

        public static void Log(object message, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Write("log", message, file + line);
        public static void LogWarning(object message, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Write("warning", message, file + line);
        public static void LogError(object message, [CallerFilePath] string file = "", [CallerLineNumber] int line = 0) => Write("error", message, file + line);

        static void Write(string kind, object message, string call)
        {
            string text = $"{kind}: {message}";
            if (last.TryGetValue(call, out var was) && was == text) return;
            last[call] = text;
            Engine.Print(text);
        }

        internal static void Clear() => last.Clear();
    }
}
