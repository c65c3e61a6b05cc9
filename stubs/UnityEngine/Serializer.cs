// Stand-in for the Unity engine: what its serializer does for the scripts. Instantiate copies serialized
// values (not shared) and points references inside the copied hierarchy at the copies; new
// components and assets get empty arrays, lists, strings and [Serializable] objects in place of
// null; ScriptableObject assets are filled from JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    internal static class Serializer
    {
        static readonly Type[] stops = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object), typeof(Transform) };

        /// <summary>The fields Unity would serialize: public or [SerializeField] in scripts, all state in the
        /// engine's own components; [NonSerialized], static and readonly ones left out.</summary>
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (Type t = type; t != null && Array.IndexOf(stops, t) < 0; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType)
                        && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                        yield return f;
        }

        static bool Serializable(Type t)
        {
            // Arrays and lists of arrays or lists pass this check, but Unity does not serialize
            // such nested containers.
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            // Any value type passes, including structs without [Serializable]; Unity serializes
            // only primitives, enums, its own structs and [Serializable] structs.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t));
        }

        static bool Container(Type t)
        {
            return t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        internal static void FillNulls(object target, int depth = 0)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
                if (f.GetValue(target) == null && !typeof(Object).IsAssignableFrom(f.FieldType) && depth < 7)
                {
                    Type t = f.FieldType;
                    object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                    if (!Container(t) && t != typeof(string))
                        FillNulls(v, depth + 1);
                    f.SetValue(target, v);
                }
        }

        internal static ScriptableObject CreateAsset(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = type.Name;
            FillNulls(so);
            return so;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<KeyValuePair<Component, Component>> copies = new List<KeyValuePair<Component, Component>>();
            Engine.Building(true);
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map, copies);
                foreach (KeyValuePair<Component, Component> c in copies)
                    foreach (FieldInfo f in Fields(c.Key.GetType()))
                        f.SetValue(c.Value, Copy(f.GetValue(c.Key), map));
            }
            finally
            {
                Engine.Building(false);
            }
            copy.name = source.name + "(Clone)";
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            Engine.Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> copies)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            copy.tag = source.tag;
            copy.layer = source.layer;
            if (source.transform.GetType() != typeof(Transform))
                copy.AddComponent(source.transform.GetType());
            Transform t = copy.transform;
            map[source.transform] = t;
            if (parent != null)
                t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    map[c] = n;
                    copies.Add(new KeyValuePair<Component, Component>(c, n));
                    if (c is Behaviour)
                        ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                    copy.AddCopy(n);
                }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, t, map, copies);
            copy.SetActive(source.activeSelf);
            return copy;
        }

        static object Copy(object v, Dictionary<Object, Object> map)
        {
            if (v == null || v is string || v is Delegate || v.GetType().IsValueType)
                return v;
            Object o = v as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array a = v as Array;
            if (a != null)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    r.SetValue(Copy(a.GetValue(i), map), i);
                return r;
            }
            IList list = v as IList;
            if (list != null)
            {
                IList r = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list)
                    r.Add(Copy(e, map));
                return r;
            }
            object n = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in Fields(v.GetType()))
                f.SetValue(n, Copy(f.GetValue(v), map));
            return n;
        }

        // ---- assets from JSON ----

        internal static void FromJson(object target, JsonElement json)
        {
            List<FieldInfo> fields = Fields(target.GetType()).ToList();
            foreach (JsonProperty p in json.EnumerateObject())
            {
                FieldInfo f = fields.FirstOrDefault(x => x.Name == p.Name);
                if (f != null)
                    f.SetValue(target, Read(p.Value, f.FieldType));
            }
        }

        static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return null;
            if (t == typeof(string))
                return e.GetString();
            if (t.IsEnum)
                return Enum.ToObject(t, e.GetInt32());
            if (t == typeof(bool))
                return e.GetBoolean();
            if (t.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), t);
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Art is a blank placeholder named as the asset names it.
                Object placeholder = (Object)Activator.CreateInstance(t, true);
                placeholder.name = e.GetString();
                return placeholder;
            }
            if (Container(t))
            {
                Type element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                List<object> items = e.EnumerateArray().Select(x => Read(x, element)).ToList();
                if (t.IsArray)
                {
                    Array r = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                        r.SetValue(items[i], i);
                    return r;
                }
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object item in items)
                    l.Add(item);
                return l;
            }
            object o = Activator.CreateInstance(t, true);
            FillNulls(o);
            FromJson(o, e);
            return o;
        }
    }
}
