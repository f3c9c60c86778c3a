// Stand-in of the Unity engine (not Unity's code): Object, GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string objName = "";

        public string name
        {
            get { return this is Component c && c.go != null ? c.go.objName : objName; }
            set { if (this is Component c && c.go != null) c.go.objName = value; else objName = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.go;
            if (go != null) go.transform.Root().gameObject.keep = true;
        }

        public static Object FindObjectOfType(Type type) { return Engine.FindAll(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            // As in Unity, the array's element type is the type asked for, so `as ChangeColor[]` works.
            Component[] all = Engine.FindAll(type).ToArray();
            Object[] found = (Object[])Array.CreateInstance(type, all.Length);
            Array.Copy(all, found, all.Length);
            return found;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindAll(typeof(T)).Cast<T>().ToArray(); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.go;
            if (src == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject copy = Engine.Clone(src, position, rotation);
            if (original is GameObject) return copy as T;
            int i = src.components.IndexOf(original as Component);
            return copy.components[i] as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool keep;
        internal bool isPrefab;
        internal string tagName = "Untagged";
        internal int layer;
        internal readonly int id = ++Engine.nextId;
        Transform tr;

        public GameObject() : this("New Game Object") { }

        internal GameObject(string name, bool inScene = true)
        {
            objName = name;
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
        /// not defined in the project's tag list.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }

        internal bool activeInHierarchy { get { return !isPrefab && activeChain; } }

        // Active by its own and its parents' flags (a prefab asset's children too).
        internal bool activeChain
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = tr; t != null; t = t.parentTr)
                    if (!t.go.activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Setting false here only clears the flag and calls nothing on the components, unlike
            // Unity, which calls OnDisable on the enabled scripts of the tree that goes inactive.
            if (value) Engine.AwakeTree(this);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed); }

        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            return tr.SelfAndDescendants().Where(t => t.go.activeChain)
                .SelectMany(t => t.go.components).Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Engine.objects.Where(o => o.tr.parentTr == null && o.objName == parts[0] && o.activeInHierarchy))
                {
                    Transform t = root.tr.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) return root;
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
                return null;
            }
            return Engine.objects.FirstOrDefault(o => o.objName == name && o.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tagName == tag && o.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;
        /// <summary>
        /// The setter only stores the flag in this stub, unlike Unity, which calls OnEnable or
        /// OnDisable on a MonoBehaviour when its enabled state changes on an active object.
        /// </summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
