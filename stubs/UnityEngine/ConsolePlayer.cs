// Stand-in for the Unity player: the stand-in's own console player. It reads one command a line and
// runs a frame after each (see README.md for the commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
    public static class ConsolePlayer
    {
        /// <summary>Starts at the named scene (the first registered one when null) and plays the commands.</summary>
        public static void Run(string firstScene, TextReader input)
        {
            Engine.Play(firstScene);
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                Console.WriteLine("> " + line);
                if (line == "quit")
                    break;
                try
                {
                    if (!Execute(Split(line)))
                        continue;
                }
                catch (Exception e)
                {
                    Exception inner = e is TargetInvocationException ? e.InnerException : e;
                    Debug.LogException(inner);
                }
                Engine.Frame();
            }
        }

        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false;
            foreach (char c in line + " ")
            {
                if (c == '"')
                    quoted = !quoted;
                else if (c == ' ' && !quoted)
                {
                    if (word.Length > 0)
                        words.Add(word.ToString());
                    word.Clear();
                }
                else
                    word.Append(c);
            }
            return words;
        }

        /// <summary>Runs one command; false when it ran its own frames.</summary>
        static bool Execute(List<string> w)
        {
            switch (w[0])
            {
                case "wait":
                    Engine.Run(Number(w[1]));
                    return false;
                case "key":
                    Engine.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    return true;
                case "mouse":
                    Engine.SetMouse(Number(w[1]), Number(w[2]), w[3] == "down");
                    return true;
                case "drag":
                    Engine.PointerDown(Object(w[1]), new Vector2(Number(w[2]), Number(w[3])));
                    return true;
                case "release":
                    Engine.PointerUp(Object(w[1]));
                    return true;
                case "show":
                    Show();
                    return true;
                case "inspect":
                    Inspect(Object(w[1]));
                    return true;
                case "set":
                    SetMember(w[1], w[2]);
                    return true;
                default:
                    CallMethod(w);
                    return true;
            }
        }

        static float Number(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static GameObject Object(string name)
        {
            GameObject go = Engine.Find(name);
            if (go == null)
                throw new ArgumentException("No object named " + name);
            return go;
        }

        static void Split(string target, out GameObject go, out string member)
        {
            int dot = target.LastIndexOf('.');
            if (dot < 0)
                throw new ArgumentException("Expected <Object>.<member>: " + target);
            go = Object(target.Substring(0, dot));
            member = target.Substring(dot + 1);
        }

        /// <summary>`&lt;Object&gt;.&lt;Method&gt; [args]`: a public method of one of the object's components.</summary>
        static void CallMethod(List<string> w)
        {
            GameObject go;
            string name;
            Split(w[0], out go, out name);
            string[] args = w.Skip(1).ToArray();
            foreach (Component c in go.components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .Where(x => x.Name == name && x.GetParameters().Length >= args.Length)
                    .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m == null)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType)
                        : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
                object result = Engine.Call(c, m, values);
                if (m.ReturnType != typeof(void))
                    Console.WriteLine("= " + Format(result));
                return;
            }
            throw new ArgumentException(go.name + " has no component with a public method " + name + " taking " + args.Length + " arguments");
        }

        /// <summary>`set &lt;Object&gt;.&lt;member&gt; &lt;value&gt;`: a Dropdown's or Slider's value, as the player picks it.</summary>
        static void SetMember(string target, string value)
        {
            GameObject go;
            string name;
            Split(target, out go, out name);
            foreach (Component c in go.components.ToArray())
            {
                PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
                if (p != null && p.CanWrite && (c is Slider || c is Dropdown))
                {
                    p.SetValue(c, Convert(value, p.PropertyType));
                    return;
                }
            }
            throw new ArgumentException(go.name + " has no Dropdown or Slider member " + name);
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string))
                return s;
            if (t == typeof(int))
                return int.Parse(s, CultureInfo.InvariantCulture);
            if (t == typeof(float))
                return Number(s);
            if (t == typeof(bool))
                return bool.Parse(s);
            if (t.IsEnum)
                return Enum.Parse(t, s);
            if (t == typeof(Vector3) || t == typeof(Vector2))
            {
                float[] v = s.Split(',').Select(Number).ToArray();
                Vector3 vector = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0);
                return t == typeof(Vector3) ? (object)vector : (Vector2)vector;
            }
            if (t == typeof(GameObject))
                return Object(s);
            if (typeof(Component).IsAssignableFrom(t))
                return Object(s).GetComponent(t);
            throw new ArgumentException("Cannot read " + s + " as " + t.Name);
        }

        /// <summary>`show`: the active objects that show something, with their text, image fill and colour.</summary>
        static void Show()
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                Text text = go.GetComponent<Text>();
                Image image = go.GetComponent<Image>();
                Renderer renderer = go.GetComponent<Renderer>();
                if (text == null && image == null && renderer == null)
                    continue;
                int depth = 0;
                for (Transform t = go.transform.parent; t != null; t = t.parent)
                    depth++;
                string line = new string(' ', depth * 2) + go.name;
                if (text != null)
                    line += " \"" + text.text + "\"";
                if (image != null)
                    line += " [image" + (image.sprite ? " " + image.sprite.name : "") + " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]";
                if (renderer != null)
                    line += " [" + renderer.material.color + "]";
                Console.WriteLine(line);
            }
        }

        /// <summary>`inspect &lt;Object&gt;`: the public fields and properties of its components.</summary>
        static void Inspect(GameObject go)
        {
            Console.WriteLine(go.name + (go.activeInHierarchy ? "" : " (inactive)"));
            foreach (Component c in go.components)
            {
                Console.WriteLine("  " + c.GetType().Name);
                foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
                {
                    FieldInfo f = m as FieldInfo;
                    PropertyInfo p = m as PropertyInfo;
                    if (f == null && (p == null || !p.CanRead || p.GetIndexParameters().Length > 0 || p.DeclaringType == typeof(Component) || p.DeclaringType == typeof(Object)))
                        continue;
                    object value;
                    try
                    {
                        value = f != null ? f.GetValue(c) : p.GetValue(c);
                    }
                    catch (TargetInvocationException)
                    {
                        continue;
                    }
                    Console.WriteLine("    " + m.Name + " = " + Format(value));
                }
            }
        }

        static string Format(object value)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null))
                return o ? o.name : "null";
            if (value == null)
                return "null";
            if (value is string)
                return "\"" + value + "\"";
            IEnumerable list = value as IEnumerable;
            if (list != null)
                return "[" + string.Join(", ", list.Cast<object>().Take(20).Select(Format)) + "]";
            IFormattable number = value as IFormattable;
            return number != null ? number.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }
    }
}
