// Stand-in of the Unity engine (not Unity's code): the scene, the frame loop in Unity's order, the messages sent to
// scripts, mouse messages, 2D collisions, Instantiate, Destroy and scene loading. Driven by the player (stubs/Player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        /// <summary>
        /// The fixed step is a constant 0.02 seconds in this stub; in Unity it is
        /// Time.fixedDeltaTime, 0.02 by default but settable.
        /// </summary>
        internal const float FixedStep = 0.02f;
        internal static int nextId;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static string pendingScene;
        internal static string sceneName = "SampleScene";
        internal static TextWriter output = Console.Out;
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static GameObject mouseDownTarget, mouseOver;

        internal static void Print(string line) { output.WriteLine(line); }

        // A new scene, as the editor's play mode starts: only a "Main Camera".
        internal static void Reset()
        {
            objects.Clear(); prefabs.Clear(); destroyQueue.Clear(); awoken.Clear(); contacts.Clear();
            Physics2D.ignored.Clear();
            pendingScene = null; sceneName = "SampleScene";
            mouseDownTarget = mouseOver = null;
            Time.time = 0; Time.fixedTime = 0; Time.deltaTime = 0;
            Input.held.Clear(); Input.axes.Clear(); Input.pressedNow.Clear(); Input.releasedNow.Clear();
            for (int i = 0; i < 3; i++) { Input.mouseHeld[i] = false; Input.mouseDownNow[i] = false; Input.mouseUpNow[i] = false; }
            Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Random.rng = new System.Random();
            GameObject cam = new GameObject("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            cam.AddComponent<Camera>();
        }

        internal static IEnumerable<Component> FindAll(Type type)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static void SetPrefab(GameObject go, bool prefab)
        {
            go.isPrefab = prefab;
            if (prefab) { objects.Remove(go); if (!prefabs.Contains(go)) prefabs.Add(go); }
            else { prefabs.Remove(go); if (!objects.Contains(go)) objects.Add(go); }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type t, string name)
        {
            MethodInfo m;
            if (methods.TryGetValue((t, name), out m)) return m;
            for (Type s = t; s != null && s != typeof(MonoBehaviour) && m == null; s = s.BaseType)
                m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (name == "OnCollisionEnter2D" ? 1 : 0));
            methods[(t, name)] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name);
            if (m == null) return;
            try { m.Invoke(mb, args.Length == 0 ? null : args); }
            catch (TargetInvocationException e) { PrintException(e.InnerException ?? e); }
        }

        internal static void PrintException(Exception e)
        {
            var frame = new System.Diagnostics.StackTrace(e, true).GetFrames()?
                .FirstOrDefault(f => f.GetMethod() != null && f.GetMethod().DeclaringType?.Assembly != typeof(object).Assembly);
            string where = frame == null ? "" : " (at " + frame.GetMethod().DeclaringType?.Name + "." + frame.GetMethod().Name
                + (frame.GetFileLineNumber() > 0 ? ":" + frame.GetFileLineNumber() : "") + ")";
            Print(e.GetType().Name + ": " + e.Message + where);
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed || !awoken.Add(mb)) return;
            Send(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants())
                if (t.go.activeInHierarchy)
                    foreach (Component c in t.go.components.ToList()) Awake(c);
        }

        static List<MonoBehaviour> Live()
        {
            return FindAll(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.isEnabled && mb.go.activeInHierarchy; }

        // ---- the frame ----
        internal static void Step(float dt)
        {
            foreach (MonoBehaviour mb in Live()) Awake(mb);
            Time.time += dt;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
            // This stub has no cap, so a long dt runs every fixed step that fits (a dt of 1 gives
            // 50 FixedUpdate calls); Unity limits a frame's catch-up by Time.maximumDeltaTime, a
            // third of a second by default.
            while (Time.fixedTime + FixedStep <= Time.time + 1e-5f)
            {
                Time.fixedTime += FixedStep;
                Time.deltaTime = FixedStep;
                foreach (MonoBehaviour mb in Live()) if (mb.started && Runs(mb)) Send(mb, "FixedUpdate");
                Collisions();
            }
            Time.deltaTime = dt;
            MouseEvents();
            foreach (MonoBehaviour mb in Live())
            {
                if (!Runs(mb)) continue;
                if (!mb.started) { mb.started = true; Send(mb, "Start"); }
                if (Runs(mb)) Send(mb, "Update");
            }
            foreach (MonoBehaviour mb in Live()) if (mb.started && Runs(mb)) Send(mb, "OnGUI");
            EndOfFrame();
            Input.EndFrame();
        }

        static void EndOfFrame()
        {
            foreach (var item in destroyQueue.Where(d => d.Value <= Time.time + 1e-5f).ToList())
            {
                destroyQueue.Remove(item);
                if (item.Key is GameObject go) DestroyTree(go);
                else if (item.Key is Component c && !(c is Transform)) { c.destroyed = true; c.go?.components.Remove(c); }
                else item.Key.destroyed = true;
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                // Loading a scene here only destroys the root objects not kept and renames the
                // scene, and nothing of the new scene is created, whereas Unity builds the loaded
                // scene's objects.
                foreach (GameObject go in objects.Where(o => o.transform.parentTr == null && !o.keep).ToList()) DestroyTree(go);
                destroyQueue.RemoveAll(d => d.Key.destroyed);
                sceneName = name;
                mouseDownTarget = mouseOver = null;
                Print("[scene] " + name);
            }
        }

        /// <summary>
        /// This stub sends no OnDisable or OnDestroy; it only flags the objects and components and
        /// unlinks them. Unity calls OnDestroy on each script whose object had been active.
        /// </summary>
        static void DestroyTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform t in go.transform.SelfAndDescendants().ToList())
            {
                t.go.destroyed = true;
                foreach (Component c in t.go.components) c.destroyed = true;
                objects.Remove(t.go);
                prefabs.Remove(t.go);
            }
            go.transform.parentTr?.children.Remove(go.transform);
        }

        // ---- mouse: the collider under the mouse gets OnMouse* as in Unity ----
        static void MouseEvents()
        {
            Camera cam = Camera.main;
            if (cam == null) return;
            Vector3 p = cam.ScreenToWorldPoint(Input.mousePosition);
            GameObject hit = HitTest(p.x, p.y);
            if (Input.mouseDownNow[0] && hit != null) { mouseDownTarget = hit; SendAll(hit, "OnMouseDown"); }
            else if (Input.mouseHeld[0] && mouseDownTarget != null) SendAll(mouseDownTarget, "OnMouseDrag");
            if (Input.mouseUpNow[0] && mouseDownTarget != null) { SendAll(mouseDownTarget, "OnMouseUp"); mouseDownTarget = null; }
            if (hit != mouseOver || (hit == null && !ReferenceEquals(mouseOver, null)))
            {
                if (mouseOver != null) SendAll(mouseOver, "OnMouseExit");
                mouseOver = hit;
                if (hit != null) SendAll(hit, "OnMouseEnter");
            }
            if (hit != null) SendAll(hit, "OnMouseOver");
        }

        static void SendAll(GameObject go, string message)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && go.activeInHierarchy) Send(mb, message);
        }

        internal static GameObject HitTest(float x, float y)
        {
            Component best = null;
            float bestZ = float.PositiveInfinity;
            foreach (Component c in FindAll(typeof(Component)))
            {
                if (!(c is Collider2D c2 && c2.isEnabled) && !(c is Collider c3 && c3.enabled)) continue;
                Vector3 min, max;
                Bounds(c, out min, out max);
                if (x >= min.x && x <= max.x && y >= min.y && y <= max.y && min.z < bestZ) { best = c; bestZ = min.z; }
            }
            return best?.go;
        }

        // ---- collider bounds, axis-aligned in world space ----
        internal static void Bounds(Component c, out Vector3 min, out Vector3 max)
        {
            Transform t = c.transform;
            IEnumerable<Vector3> corners;
            if (c is BoxCollider box) corners = Box(box.center, box.size);
            else if (c is MeshCollider mc && mc.sharedMesh != null && mc.sharedMesh.vertices.Length > 0) corners = mc.sharedMesh.vertices;
            else if (c is CircleCollider2D) corners = Box(Vector3.zero, new Vector3(1, 1, 0));
            else corners = Box(Vector3.zero, c is Collider2D ? new Vector3(1, 1, 0) : Vector3.one);
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            foreach (Vector3 local in corners)
            {
                Vector3 w = t.TransformPoint(local);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }

        static IEnumerable<Vector3> Box(Vector3 center, Vector3 size)
        {
            for (int i = 0; i < 8; i++)
                yield return center + new Vector3(((i & 1) - 0.5f) * size.x, (((i >> 1) & 1) - 0.5f) * size.y, (((i >> 2) & 1) - 0.5f) * size.z);
        }

        // Slab test; a ray that starts inside a box misses it (Physics) unless inside counts (Physics2D).
        internal static bool RayBox(Vector3 o, Vector3 d, Vector3 min, Vector3 max, out float t, bool insideHits = false)
        {
            t = 0;
            bool inside = o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y && o.z >= min.z && o.z <= max.z;
            if (inside) return insideHits;
            float tmin = 0, tmax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            t = tmin;
            return true;
        }

        // ---- OnCollisionEnter2D when two 2D colliders start to overlap ----
        static void Collisions()
        {
            // Any two enabled 2D colliders on different objects whose x/y bounds overlap send
            // OnCollisionEnter2D, and nothing is pushed apart. Unity needs a Rigidbody2D on at
            // least one of them, and its physics resolves the overlap.
            var cols = FindAll(typeof(Collider2D)).Cast<Collider2D>().Where(c => c.isEnabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var boxes = cols.Select(c => { Vector3 a, b; Bounds(c, out a, out b); return (a, b); }).ToList();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (cols[i].go == cols[j].go || Physics2D.ignored.Contains((cols[i], cols[j]))) continue;
                    var (a1, b1) = boxes[i];
                    var (a2, b2) = boxes[j];
                    if (a1.x > b2.x || a2.x > b1.x || a1.y > b2.y || a2.y > b1.y) continue;
                    now.Add((cols[i], cols[j]));
                    if (contacts.Contains((cols[i], cols[j]))) continue;
                    foreach (MonoBehaviour mb in cols[i].go.components.OfType<MonoBehaviour>().ToList())
                        if (Runs(mb)) Send(mb, "OnCollisionEnter2D", new Collision2D(cols[j]));
                    foreach (MonoBehaviour mb in cols[j].go.components.OfType<MonoBehaviour>().ToList())
                        if (Runs(mb)) Send(mb, "OnCollisionEnter2D", new Collision2D(cols[i]));
                }
            contacts = now;
        }

        // ---- Instantiate: copy the hierarchy, its components and their serialized fields ----
        internal static GameObject Clone(GameObject src, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, null, map);
            root.objName = src.objName + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            root.transform.position = position;
            root.transform.rotation = rotation;
            // Only Awake is sent here. Unity also sends OnEnable to each enabled script on an
            // active clone as it instantiates, and this stub sends no OnEnable anywhere.
            if (root.activeInHierarchy) AwakeTree(root);
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.objName);
            map[src] = go;
            map[src.transform] = go.transform;
            go.tagName = src.tagName;
            go.layer = src.layer;
            go.activeSelf = src.activeSelf;
            if (parent != null) { go.transform.parentTr = parent; parent.children.Add(go.transform); }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children.ToList()) CloneTree(child.go, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engineType && !Serialized(f)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, engineType));
                }
            }
            if (from is Behaviour b) ((Behaviour)to).isEnabled = b.isEnabled;
            if (to is Renderer r) r.ownMat = false;
        }

        // As the inspector leaves a component it adds: serialized text empty, arrays and lists empty, serializable classes made.
        internal static void InitSerialized(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.DeclaringType.Assembly == typeof(Engine).Assembly || !Serialized(f) || f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(target, Activator.CreateInstance(t));
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t))
                {
                    object v = Activator.CreateInstance(t, true);
                    InitSerialized(v);
                    f.SetValue(target, v);
                }
            }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(Engine).Assembly && t.IsValueType) return true;
            return t.IsSerializable && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool shallow)
        {
            if (v == null) return null;
            if (v is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType && t.Assembly == typeof(Engine).Assembly) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, shallow), i);
                return n;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(CopyValue(e, map, shallow));
                return n;
            }
            if (shallow || !t.IsSerializable) return v;
            object copy = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f)) f.SetValue(copy, CopyValue(f.GetValue(v), map, false));
            return copy;
        }
    }
}
