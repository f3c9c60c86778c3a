// Stand-in of the Unity editor's play mode (not Unity's code): builds a scene and runs it from commands, one a line.
// The commands are listed in README.md. The tests run their scenes through this class too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Player
{
    public class Runner
    {
        static readonly Assembly game = typeof(CustomText).Assembly;
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        readonly TextWriter output;

        // A new scene with only a "Main Camera"; all that the game prints goes to output.
        public Runner(TextWriter output = null)
        {
            this.output = output ?? Console.Out;
            Engine.output = this.output;
            Engine.Reset();
        }

        public static int Main(string[] args)
        {
            TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
            Runner r = new Runner();
            string line;
            while ((line = input.ReadLine()) != null) r.Exec(line);
            return 0;
        }

        public void Run(string commands)
        {
            foreach (string line in commands.Split('\n')) Exec(line);
        }

        public void Exec(string line)
        {
            List<string> w = Words(line);
            if (w.Count == 0) return;
            try { Command(w[0], w.Skip(1).ToList()); }
            catch (Exception e) { output.WriteLine("error: " + line.Trim() + ": " + (e is TargetInvocationException ? e.InnerException : e).Message); }
        }

        // Words split on spaces; double quotes keep spaces; \" is a quote; '#' at the start of a word starts a comment.
        static List<string> Words(string line)
        {
            var words = new List<string>();
            var cur = new StringBuilder();
            bool quoted = false, any = false, escaped = false;
            foreach (char ch in line)
            {
                if (escaped) { cur.Append(ch); escaped = false; }
                else if (ch == '\\') { escaped = true; any = true; }
                else if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == '#' && !quoted && !any) break;
                else if (char.IsWhiteSpace(ch) && !quoted) { if (any) words.Add(cur.ToString()); cur.Clear(); any = false; }
                else { cur.Append(ch); any = true; }
            }
            if (any) words.Add(cur.ToString());
            return words;
        }

        void Command(string cmd, List<string> a)
        {
            switch (cmd)
            {
                case "new":
                    GameObject go = new GameObject(a[0]);
                    if (a.Count > 1)
                    {
                        go.transform.parent = Obj(a[1]).transform;
                        go.transform.localPosition = Vector3.zero; // a new child sits on its parent, as in the editor
                        go.transform.localRotation = Quaternion.Euler(0, 0, 0);
                        go.transform.localScale = new Vector3(1, 1, 1);
                    }
                    break;
                case "add":
                    Engine.InitSerialized(Obj(a[0]).AddComponent(TypeOf(a[1])));
                    break;
                case "set": Set(a[0], a.Skip(1).ToList()); break;
                case "pos": Obj(a[0]).transform.position = (Vector3)Convert(typeof(Vector3), a.Skip(1).ToList()); break;
                case "prefab":
                    foreach (Transform t in Obj(a[0]).transform.SelfAndDescendants()) Engine.SetPrefab(t.gameObject, true);
                    break;
                case "run": Frames(a.Count > 0 ? int.Parse(a[0]) : 1); break;
                case "wait": Frames((int)Math.Ceiling(float.Parse(a[0], inv) * 60f - 1e-3)); break;
                case "press":
                    int n = a.Count > 1 ? int.Parse(a[1]) : 1;
                    Input.held[a[0]] = n;
                    Input.pressedNow.Add(a[0]);
                    Frames(n);
                    break;
                case "axis": Input.axes[a[0]] = float.Parse(a[1], inv); break;
                case "mouse": MoveMouse((Vector3)Convert(typeof(Vector3), a)); break;
                case "down": Button(int.Parse(a[0]), true); break;
                case "up": Button(int.Parse(a[0]), false); break;
                case "click":
                    GameObject target = a[0].Contains(",") ? null : Obj(a[0]);
                    MoveMouse(target != null ? target.transform.position : (Vector3)Convert(typeof(Vector3), new List<string> { a[0] }));
                    int b = a.Count > 1 ? int.Parse(a[1]) : 0;
                    Button(b, true);
                    Button(b, false);
                    break;
                case "call": Call(a[0], a.Skip(1).ToList()); break;
                case "show":
                    if (a.Count == 0) foreach (GameObject root in Engine.objects.Where(o => o.transform.parent == null).ToList()) Tree(root.transform, 0);
                    else Show(Obj(a[0]));
                    break;
                case "scene": output.WriteLine("scene: " + Engine.sceneName); break;
                case "seed": UnityEngine.Random.rng = new System.Random(int.Parse(a[0])); break;
                default: throw new ArgumentException("unknown command " + cmd);
            }
        }

        void Frames(int n)
        {
            // Every frame advances time by exactly 1/60 of a second, unlike play mode, where each
            // frame's step follows the real time that frame took; so wait 0.5 runs 30 frames.
            for (int i = 0; i < n; i++) Engine.Step(1f / 60f);
            output.Flush();
        }

        void MoveMouse(Vector3 world)
        {
            Camera cam = Camera.main;
            Input.mousePosition = cam == null ? world : cam.WorldToScreenPoint(new Vector3(world.x, world.y, cam.transform.position.z));
        }

        void Button(int b, bool down)
        {
            Input.mouseHeld[b] = down;
            if (down) Input.mouseDownNow[b] = true; else Input.mouseUpNow[b] = true;
            Frames(1);
        }

        // An object by name (or path A/B): scene objects first, active or not, then prefabs.
        static GameObject Obj(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject o in Engine.objects.Concat(Engine.prefabs).Where(o => !o.destroyed && o.name == path[0]))
            {
                Transform t = path.Length == 1 ? o.transform : o.transform.Find(string.Join("/", path.Skip(1)));
                if (t != null) return t.gameObject;
            }
            throw new ArgumentException("no object " + name);
        }

        static Type TypeOf(string name)
        {
            Type t = game.GetTypes().FirstOrDefault(x => x.Name == name && !x.IsNested)
                ?? typeof(Object).Assembly.GetTypes().FirstOrDefault(x => x.Name == name && x.IsPublic);
            if (t == null) throw new ArgumentException("no type " + name);
            return t;
        }

        // TYPE, or TYPE#N for the N-th component of that type on the object.
        static Component Comp(GameObject go, string type)
        {
            string[] p = type.Split('#');
            Type t = TypeOf(p[0]);
            Component[] all = go.GetComponents<Component>().Where(c => c.GetType() == t).ToArray();
            if (all.Length == 0) all = go.GetComponents<Component>().Where(c => t.IsInstanceOfType(c)).ToArray();
            int n = p.Length > 1 ? int.Parse(p[1]) : 1;
            if (all.Length < n) throw new ArgumentException(go.name + " has no " + type);
            return all[n - 1];
        }

        // NAME.TYPE.MEMBER, or NAME.MEMBER for the GameObject's tag, name, active or layer.
        void Set(string target, List<string> values)
        {
            int last = target.LastIndexOf('.');
            string member = target.Substring(last + 1), rest = target.Substring(0, last);
            int mid = rest.LastIndexOf('.');
            while (target.Contains("[") && mid >= 0 && !IsType(rest.Substring(mid + 1)))
            {
                member = rest.Substring(mid + 1) + "." + member;
                rest = rest.Substring(0, mid);
                mid = rest.LastIndexOf('.');
            }
            if (mid < 0 || !IsType(rest.Substring(mid + 1)))
            {
                GameObject go = Obj(rest);
                string v = string.Join(" ", values);
                // Only these four GameObject members can be set this way; any other name is an
                // error.
                switch (member)
                {
                    case "tag": go.tag = v; break;
                    case "name": go.name = v; break;
                    case "active": go.activeSelf = bool.Parse(v); break;
                    case "layer": go.layer = int.Parse(v); break;
                    default: throw new ArgumentException("no member " + member);
                }
                return;
            }
            Component c = Comp(Obj(rest.Substring(0, mid)), rest.Substring(mid + 1));
            SetPath(c, member.Split('.'), 0, values);
        }

        // MEMBER, or ARRAY[i].MEMBER... into the elements of an array or list (grown to hold i), as the inspector does.
        static void SetPath(object target, string[] path, int at, List<string> values)
        {
            string name = path[at];
            int index = -1, br = name.IndexOf('[');
            if (br >= 0) { index = int.Parse(name.Substring(br + 1, name.Length - br - 2)); name = name.Substring(0, br); }
            MemberInfo m = Member(target.GetType(), name);
            Type type = m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
            Action<object> set = v => { if (m is FieldInfo fi) fi.SetValue(target, v); else ((PropertyInfo)m).SetValue(target, v); };
            if (index < 0 && at == path.Length - 1) { set(Convert(type, values)); return; }
            object value = m is FieldInfo fv ? fv.GetValue(target) : ((PropertyInfo)m).GetValue(target);
            Type et = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            if (type.IsArray)
            {
                Array arr = (Array)value ?? Array.CreateInstance(et, 0);
                if (arr.Length <= index)
                {
                    Array grown = Array.CreateInstance(et, index + 1);
                    Array.Copy(arr, grown, arr.Length);
                    arr = grown;
                }
                set(arr);
                value = arr;
            }
            else if (value == null) { value = Activator.CreateInstance(type); set(value); }
            IList list = (IList)value;
            while (list is not Array && list.Count <= index) list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
            for (int i = 0; i <= index; i++)
                if (list[i] == null && et != typeof(string) && !typeof(Object).IsAssignableFrom(et))
                {
                    list[i] = Activator.CreateInstance(et, true);
                    Engine.InitSerialized(list[i]);
                }
            if (at == path.Length - 1) { list[index] = Convert(et, values); return; }
            object element = list[index];
            SetPath(element, path, at + 1, values);
            list[index] = element;
        }

        static bool IsType(string name)
        {
            name = name.Split('#')[0];
            return game.GetTypes().Any(x => x.Name == name) || typeof(Object).Assembly.GetTypes().Any(x => x.Name == name && x.IsPublic);
        }

        static MemberInfo Member(Type t, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type s = t; s != null; s = s.BaseType)
            {
                FieldInfo f = s.GetField(name, all | BindingFlags.DeclaredOnly);
                // As in the inspector, public and [SerializeField] fields can be set, but here any
                // public writable property can be set as well, which Unity's default inspector
                // does not show for a script.
                if (f != null && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)) return f;
                PropertyInfo p = s.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (p != null && p.CanWrite) return p;
            }
            throw new ArgumentException(t.Name + " has no member " + name);
        }

        // The inspector's values: numbers, true/false, text, x,y[,z[,w]], @OBJECT, &ASSET, one word per element of an array or list.
        static object Convert(Type t, List<string> v)
        {
            if (t.IsArray)
            {
                Array arr = Array.CreateInstance(t.GetElementType(), v.Count);
                for (int i = 0; i < v.Count; i++) arr.SetValue(Convert(t.GetElementType(), new List<string> { v[i] }), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (string s in v) list.Add(Convert(t.GetGenericArguments()[0], new List<string> { s }));
                return list;
            }
            string w = string.Join(" ", v);
            if (t == typeof(string)) return w;
            if (t == typeof(bool)) return bool.Parse(w);
            if (t.IsEnum) return Enum.Parse(t, w, true);
            if (t.IsPrimitive) return System.Convert.ChangeType(double.Parse(w, inv), t, inv);
            float[] n = t.IsValueType && w.Contains(",") || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t == typeof(Quaternion)
                ? w.Split(',').Select(x => float.Parse(x, inv)).ToArray() : null;
            if (t == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (t == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (w == "null") return null;
            if (w.StartsWith("@"))
            {
                GameObject go = Obj(w.Substring(1));
                if (t == typeof(GameObject) || t == typeof(Object)) return go;
                return go.GetComponents<Component>().FirstOrDefault(c => t.IsInstanceOfType(c))
                    ?? throw new ArgumentException(go.name + " has no " + t.Name);
            }
            if (w.StartsWith("&"))
            {
                // The asset is a new blank object of the member's type with only a name, not
                // loaded art or sound as an asset picked in the editor would be.
                Object asset = (Object)Activator.CreateInstance(t, true);
                asset.name = w.Substring(1);
                return asset;
            }
            throw new ArgumentException("cannot read " + w + " as " + t.Name);
        }

        void Call(string target, List<string> args)
        {
            string[] p = target.Split('.');
            Component c = Comp(Obj(string.Join(".", p.Take(p.Length - 2))), p[p.Length - 2]);
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == p[p.Length - 1] && x.GetParameters().Count(q => !q.IsOptional) <= args.Count && x.GetParameters().Length >= args.Count)
                ?? throw new ArgumentException(c.GetType().Name + " has no method " + p[p.Length - 1] + " for " + args.Count + " arguments");
            ParameterInfo[] ps = m.GetParameters();
            object[] values = ps.Select((q, i) => i < args.Count ? Convert(q.ParameterType, new List<string> { args[i] }) : q.DefaultValue).ToArray();
            try
            {
                object r = m.Invoke(c, values);
                if (m.ReturnType != typeof(void)) output.WriteLine(Text(r));
            }
            catch (TargetInvocationException e) { Engine.PrintException(e.InnerException); }
            output.Flush();
        }

        void Tree(Transform t, int depth)
        {
            GameObject go = t.gameObject;
            output.WriteLine(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)") + " " + t.position + " ["
                + string.Join(", ", go.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name + (c is SpriteRenderer sr && sr.sprite != null ? ":" + sr.sprite.name : ""))) + "]");
            foreach (Transform child in t) Tree(child, depth + 1);
        }

        void Show(GameObject go)
        {
            Transform t = go.transform;
            output.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)") + " tag=" + go.tag + " position=" + t.position
                + " rotation=" + t.eulerAngles + " scale=" + t.localScale + " parent=" + (t.parent == null ? "none" : t.parent.name)
                + " children=" + t.childCount);
            foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                output.WriteLine("  " + c.GetType().Name + ":");
                for (Type s = c.GetType(); s != typeof(Component) && s != typeof(Behaviour) && s != typeof(MonoBehaviour) && s != typeof(Object); s = s.BaseType)
                {
                    const BindingFlags pub = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                    foreach (FieldInfo f in s.GetFields(pub)) output.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
                    foreach (PropertyInfo p in s.GetProperties(pub).Where(p => p.GetIndexParameters().Length == 0 && !(c is Renderer && p.Name == "material")))
                        output.WriteLine("    " + p.Name + " = " + Text(p.GetValue(c)));
                }
                if (c is Behaviour b && !b.enabled) output.WriteLine("    enabled = False");
                if (c is Animator an) output.WriteLine("    state = " + an.state);
            }
        }

        static string Text(object v)
        {
            if (v == null || v is Object o && o == null) return "null";
            if (v is Object obj) return obj.name;
            if (v is string s) return "\"" + s + "\"";
            if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]";
            if (v.GetType().IsClass && v.GetType().IsSerializable)
                return "{" + string.Join(", ", v.GetType().GetFields().Select(f => f.Name + "=" + Text(f.GetValue(v)))) + "}";
            return System.Convert.ToString(v, inv);
        }
    }
}
