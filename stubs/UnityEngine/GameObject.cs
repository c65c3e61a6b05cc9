// Stand-in for the Unity engine: GameObject, its activation, components and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene sceneValue;
        internal bool prefab;
        bool active = true;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; internal set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneValue = Engine.SceneForNewObjects;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type t in components)
                AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>A prefab is kept out of the scene: no message runs on it and no Find sees it.</summary>
        internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }
        internal bool IsLive { get { return !destroyed && !IsPrefab && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivationChanged(this, was);
        }

        void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null)
                    AddComponent(r.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
                return transform.GetType() == type ? transform : Transform.Replace(this, (Transform)Activator.CreateInstance(type));
            // DisallowMultipleComponent is not checked here, so a second such component is always
            // added, unlike Unity, which refuses it.
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            Serializer.FillNulls(c);
            Engine.Added(c);
            return c;
        }

        internal Component AddCopy(Component c)
        {
            Attach(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null)
                    return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        public static GameObject Find(string name)
        {
            // A name containing '/' is compared whole here, unlike Unity, which reads it as a path
            // down the hierarchy.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.IsLive);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }
        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInChildren<T>() { return go.GetComponentsInChildren<T>().FirstOrDefault(); }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        // Message bookkeeping: Awake done, OnEnable sent (and no OnDisable since), Start done.
        [NonSerialized] internal bool awoken, onEnabled, started;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                    return;
                enabledValue = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return enabledValue && go.activeInHierarchy; } }
    }
}
