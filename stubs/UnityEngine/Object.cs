// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour). It is not the engine: objects live in Host's list, and Host plays
// their messages, coroutines, destroys and scene switches so that the project's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        // As in Unity, a destroyed object compares equal to null and tests false.
        public static implicit operator bool(Object o) { return !Gone(o); }
        public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Gone(this); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }
        public static void DestroyObject(Object obj, float t = 0f) { Host.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keep = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Host.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t && !c.destroyed) found.Add(t);
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Clones the object with its components and children at the given place.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned here, and any other original fails this cast; Unity
            // also accepts a component, clones its whole object and returns the copy's matching
            // component.
            GameObject copy = Clone((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (GameObject go in copy.SelfAndDescendants())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour m) Host.Enable(m);
            return copy;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            var copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.active = source.active;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.Reparent(parent);
            for (int i = 1; i < source.components.Count; i++)
            {
                // MemberwiseClone copies fields shallowly, so a field that points at an object
                // inside the original still points there, and lists and arrays stay shared;
                // Unity's Instantiate points such references at the matching copies and gives the
                // copy its own lists.
                var c = (Component)source.components[i].MemberwiseClone();
                if (c is MonoBehaviour m) m.awoken = m.started = false;
                copy.Attach(c);
            }
            foreach (Transform child in source.transform.children.ToArray()) Clone(child.gameObject, copy.transform);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        internal List<GameObject> SelfAndDescendants()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform.children) list.AddRange(child.gameObject.SelfAndDescendants());
            return list;
        }

        /// <summary>
        /// Runs a change of activity or parent, then sends Awake/OnEnable or OnDisable to the
        /// scripts whose object became active or inactive in the hierarchy.
        /// </summary>
        internal void ChangeHierarchy(Action change)
        {
            var before = new List<KeyValuePair<GameObject, bool>>();
            foreach (GameObject go in SelfAndDescendants()) before.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            change();
            foreach (var pair in before)
            {
                bool now = pair.Key.activeInHierarchy;
                if (now == pair.Value) continue;
                foreach (Component c in pair.Key.components.ToArray())
                    if (c is MonoBehaviour m)
                    {
                        if (now) Host.Enable(m);
                        else Host.Disable(m);
                    }
            }
        }

        public void SetActive(bool value)
        {
            if (active != value) ChangeHierarchy(() => active = value);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is Transform t)
            {
                t.TakeOver(transform);
                components[0] = t;
                t.gameObject = this;
                t.name = name;
                return c;
            }
            Attach(c);
            if (c is MonoBehaviour m && activeInHierarchy) Host.Enable(m);
            return c;
        }

        public static GameObject Find(string name)
        {
            // Only an exact match of the whole name is tried here; Unity's Find also takes a path,
            // such as a parent's name, a slash and a child's name.
            return Host.objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined just finds nothing here; Unity throws for a tag that is
            // not defined in the project.
            return Host.objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine to its first yield at once; Host resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts here even when the object is inactive; Unity logs an error and
            // does not start it.
            var c = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(c);
            Host.Step(c);
            return c;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in Host.routines)
                if (c.owner == this && c.routine == routine) c.done = true;
        }

        public void StopAllCoroutines() { Host.StopRoutines(this); }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new KeyValuePair<double, Action>(Time.now + time, () => { if (this) Send(methodName); }));
        }

        public static void print(object message) { Debug.Log(message); }

        /// <summary>Calls the named message, private or public, if the script has it.</summary>
        internal void Send(string message, object argument = null)
        {
            var method = GetType().GetMethod(message, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                // As in Unity, an exception in a message is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
        }
    }
}
