// Stand-in for the Unity engine: Object (its null semantics, Instantiate, Destroy, DontDestroyOnLoad,
// FindObjectOfType) and ScriptableObject.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>A destroyed object compares equal to null and is false.</summary>
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object && this == (Object)other; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Serializer.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Serializer.Clone(original, true, position, rotation);
        }

        /// <summary>Destroys the object at the end of the frame, or t seconds of scaled time later.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj)
                Engine.ScheduleDestroy(obj, t);
        }

        /// <summary>Keeps the object (for a component, its root object) across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
                go.transform.root.gameObject.sceneValue = Engine.DontDestroyScene;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.Live<Component>())
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public class ScriptableObject : Object { }
}
