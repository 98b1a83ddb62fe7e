// A plain stand-in for the Unity engine: objects, components, scripts and coroutines, with only the
// members that the scripts in src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // == treats a destroyed object as null, as Unity does; Equals stays by reference.
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        /// <summary>Takes effect at the end of the frame; the scripts destroy whole objects only.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((target as GameObject) ?? ((Component)target).gameObject).Root.kept = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>();

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal GameObject Root => transform.parent is null ? this : transform.parent.gameObject.Root;

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            if (component is MonoBehaviour script && activeInHierarchy) Engine.Wake(script);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Activating wakes the scripts that now run for the first time, within this call;
        /// deactivating ends the coroutines of the scripts on this object and below it.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.Print($"{name} {(value ? "shown" : "hidden")}");
            if (was) Engine.Stop(this);
            else if (activeInHierarchy) Wake(this);
        }

        static void Wake(GameObject o)
        {
            if (!o.activeSelf) return;
            o.components.OfType<MonoBehaviour>().ToList().ForEach(Engine.Wake);
            o.transform.children.ForEach(c => Wake(c.gameObject));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.Euler(0, 0, 0);

        /// <summary>Turns the object about z so that its up points along the given 2D direction.</summary>
        public Vector3 up { set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(-value.x, value.y) * Mathf.Rad2Deg); }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal bool Live => !destroyed && gameObject.activeInHierarchy;

        /// <summary>Runs the routine to its first yield at once; refused on an inactive object, as in Unity.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!Live)
            {
                Debug.LogError($"Coroutine couldn't be started because {name} is inactive");
                return null;
            }
            return new Coroutine(this, routine);
        }

        internal void Call(string method, params object[] args) => Engine.Call(this, method, args);
    }

    /// <summary>
    /// A running routine. It goes on after a yielded null in the next frame, after a
    /// WaitForSeconds once that much game time has passed, and after a yielded Coroutine once that
    /// one has ended.
    /// </summary>
    public class Coroutine
    {
        readonly IEnumerator routine;
        internal readonly MonoBehaviour owner;
        internal bool done;
        object wait;
        float wakeTime;
        int yieldFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            Engine.coroutines.Add(this);
            Next();
        }

        internal void Step()
        {
            if (done || wait is WaitForSeconds && Time.time < wakeTime || wait is Coroutine c && !c.done
                || wait == null && yieldFrame == Engine.frame) return;
            Next();
        }

        void Next()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            wait = routine.Current;
            yieldFrame = Engine.frame;
            if (wait is WaitForSeconds w) wakeTime = Time.time + w.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeFieldAttribute : Attribute { }

    public class HideInInspectorAttribute : Attribute { }
}
