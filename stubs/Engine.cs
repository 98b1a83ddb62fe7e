// A plain stand-in for the Unity engine: it runs the scripts frame by frame and prints what a
// player would see and hear. No renderer, physics engine or audio output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop: scenes built by the host's builders, the script life cycle, coroutines,
    /// 2D triggers and the end of the frame.
    /// </summary>
    public static class Engine
    {
        public static TextWriter Output = Console.Out;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        internal static string pendingScene, activeScene;
        internal static bool building;
        internal static int frame;

        public static void AddScene(string name, Action build) => builders[name] = build;

        /// <summary>Prints a line behind the game time; nothing is printed while a scene is built.</summary>
        public static void Print(string text)
        {
            if (!building) Output.WriteLine($"{Time.time,7:F2}  {text}");
        }

        /// <summary>Clears everything, loads the first scene and runs its first frame, as the player does at launch.</summary>
        public static void Start(string scene)
        {
            foreach (var o in objects.ToList()) Kill(o);
            coroutines.Clear();
            doomed.Clear();
            contacts.Clear();
            frame = 0;
            Input.EndFrame();
            Input.mousePosition = Vector3.zero;
            Debug.Clear();
            pendingScene = scene;
            EndFrame();
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0, frames = (int)Math.Round(seconds / Time.deltaTime); i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frame++;
            foreach (var s in Scripts())
                if (s.Live && s.awoken && !s.started)
                {
                    s.started = true;
                    s.Call("Start");
                }
            // Physics steps at Unity's default 50 a second against 60 frames: every sixth frame has none.
            if (frame % 6 != 0) Triggers();
            foreach (var s in Scripts())
                if (s.Live && s.started) s.Call("Update");
            foreach (var c in coroutines.ToList()) c.Step();
            coroutines.RemoveAll(c => c.done);
            EndFrame();
        }

        static void EndFrame()
        {
            if (pendingScene != null) Load();
            foreach (var o in doomed) Kill(o);
            doomed.Clear();
            Input.EndFrame();
        }

        static void Load()
        {
            activeScene = pendingScene;
            pendingScene = null;
            foreach (var o in objects.ToList())
                if (!o.Root.kept) Kill(o);
            Print($"scene {activeScene} loaded");
            building = true;
            builders[activeScene]();
            building = false;
            foreach (var s in Scripts())
                if (s.gameObject.activeInHierarchy) Wake(s);
        }

        static void Kill(GameObject o)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
            objects.Remove(o);
            Stop(o);
            o.transform.children.ToList().ForEach(c => Kill(c.gameObject));
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static T Find<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>Awake for a script whose object has just become active (once only).</summary>
        internal static void Wake(MonoBehaviour s)
        {
            if (s.awoken || building) return;
            s.awoken = true;
            s.Call("Awake");
        }

        /// <summary>Ends the coroutines of every script on the object and below it.</summary>
        internal static void Stop(GameObject o)
        {
            foreach (var c in coroutines)
                for (var t = c.owner.transform; t is not null; t = t.parent)
                    if (ReferenceEquals(t, o.transform)) c.done = true;
        }

        /// <summary>The script's own method of that name, private or not, or null.</summary>
        static MethodInfo Method(MonoBehaviour s, string name)
        {
            var key = (s.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        internal static void Call(MonoBehaviour s, string name, params object[] args) =>
            Method(s, name)?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>
        /// Every pair of overlapping active colliders: Enter on the first frame, Stay after, Exit
        /// when they part or one turns inactive, sent to the active scripts of both objects.
        /// </summary>
        static void Triggers()
        {
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].Touches(live[j]))
                    {
                        var pair = (live[i], live[j]);
                        now.Add(pair);
                        Contact(pair, contacts.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                    }
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList()) Contact(pair, "OnTriggerExit2D");
            contacts = now;
        }

        static void Contact((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
            {
                var receivers = self.gameObject.components.OfType<MonoBehaviour>().Where(s => s.Live && Method(s, message) != null).ToList();
                if (receivers.Count > 0 && message != "OnTriggerStay2D")
                    Print($"{self.gameObject.name} {(message == "OnTriggerEnter2D" ? "touches" : "leaves")} {other.gameObject.name}");
                foreach (var s in receivers)
                    if (s.Live) s.Call(message, other);
            }
        }
    }
}
