// Stand-in for the game engine's player loop (UnityEngine): it keeps the objects, calls their
// messages each frame, runs timers, coroutines, tweens and 2D bodies, loads the scenes the host
// lays out, and tells the host what plays, logs and opens. Not the engine itself: no rendering,
// no contact detection (the host reports contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here lasts exactly this long; in Unity, deltaTime follows how long each
        /// frame really took.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<(string name, Action layout)> buildList = new List<(string, Action)>();
        static int suspended;
        static float fixedTime;
        static object pendingScene;

        internal static bool MakingAsset;
        internal static int ActiveScene = -1;

        /// <summary>Every line told to the host: "scene: …", "log: …", "sound: …", "url: …", "error: …".</summary>
        public static readonly List<string> Log = new List<string>();
        public static event Action<string> Output;
        public static bool QuitRequested { get; internal set; }
        public static string PrefsFile { get; set; }
        /// <summary>The project's script execution order, as the host sets it: lower runs first, 0 by default.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();
        static int Order(Component c) => ExecutionOrder.TryGetValue(c.GetType(), out int o) ? o : 0;

        internal static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed).ToList();
        internal static IEnumerable<string> SceneNames => buildList.Select(s => s.name);
        internal static int SceneCount => buildList.Count;

        public static void Report(string kind, string text)
        {
            string line = kind + ": " + text;
            Log.Add(line);
            Output?.Invoke(line);
        }

        // ---- the host's part -------------------------------------------------------------------

        /// <summary>Destroys everything and empties the engine's state (PlayerPrefs too).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) if (!g.destroyed && g.transform.parent == null) DestroyNow(g);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear(); resources.Clear(); buildList.Clear(); ExecutionOrder.Clear();
            DG.Tweening.DOTween.KillAll(false);
            Log.Clear(); pendingScene = null; ActiveScene = -1; QuitRequested = false; suspended = 0; fixedTime = 0;
            Time.Reset(); Input.Clear(); PlayerPrefs.DeleteAll(); PrefsFile = null;
            Physics2D.gravity = new Vector2(0, -9.81f);
            Physics.gravity = new Vector3(0, -9.81f, 0);
            RestoreStatics();
        }

        static List<(FieldInfo field, object value)> statics;

        /// <summary>Puts the scripts' and stand-ins' static fields back as at launch, so that each
        /// reset starts as a new launch of the game.</summary>
        static void RestoreStatics()
        {
            if (statics == null)
            {
                statics = new List<(FieldInfo, object)>();
                foreach (var t in typeof(Engine).Assembly.GetTypes())
                {
                    if (t.ContainsGenericParameters || t.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
                        || (t.Namespace ?? "").StartsWith("UnityEngine") || (t.Namespace ?? "").StartsWith("DG.")) continue;
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly && !f.IsLiteral) statics.Add((f, Copy(f.GetValue(null))));
                }
            }
            foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
        }

        static object Copy(object v) => v is IList l && v.GetType().IsGenericType ? Activator.CreateInstance(v.GetType(), l) : v;

        public static void SetBuildList(params (string name, Action layout)[] scenes) { buildList.Clear(); buildList.AddRange(scenes); }

        /// <summary>Creates a prefab: objects made inside belong to no scene and get no messages.</summary>
        public static GameObject Asset(Func<GameObject> make)
        {
            bool was = MakingAsset;
            MakingAsset = true;
            try { return make(); } finally { MakingAsset = was; }
        }

        /// <summary>The active texts, in creation order.</summary>
        public static List<UI.Text> Texts() => Live.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<UI.Text>()).Where(t => t != null && t.enabled).ToList();

        public static void AddResource(string path, Object asset) => resources[path] = asset;

        /// <summary>Starts the first scene of the build list.</summary>
        public static void Boot()
        {
            PlayerPrefs.Load();
            LoadNow(0);
        }

        public static void Frames(int count) { for (int i = 0; i < count && !QuitRequested; i++) Step(); }
        public static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-3));

        public static void Step()
        {
            Time.BeginFrame(FrameTime);
            StartPending(Behaviours());
            fixedTime += Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime && Time.timeScale > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                foreach (var b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            var list = Behaviours();
            StartPending(list);
            foreach (var b in list) if (b.started) Call(b, "Update");
            RunInvokes();
            RunCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var b in Behaviours().Where(b => b.started)) Call(b, "LateUpdate");
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList()) { destroyQueue.Remove(d); if (d.obj) DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene != null)
            {
                object s = pendingScene;
                pendingScene = null;
                LoadNow(s is int i ? i : buildList.FindIndex(b => b.name == (string)s));
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.isActiveAndEnabled).OrderBy(Order).ToList();

        /// <summary>Start, once, for each behaviour still enabled on an active object that has not started.</summary>
        static void StartPending(List<MonoBehaviour> list)
        {
            foreach (var b in list) if (!b.started && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
        }

        static void Call(MonoBehaviour b, string message) { if (b.isActiveAndEnabled) Send(b, message); }

        // ---- scenes -----------------------------------------------------------------------------

        internal static void RequestScene(object nameOrIndex)
        {
            // An unknown scene throws here; Unity's LoadScene logs an error and loads nothing.
            if (nameOrIndex is string n && buildList.FindIndex(b => b.name == n) < 0)
                throw new ArgumentException("Scene '" + n + "' is not in the build list");
            if (nameOrIndex is int i && (i < 0 || i >= buildList.Count))
                throw new ArgumentException("Scene index " + i + " is not in the build list");
            pendingScene = nameOrIndex;
        }

        static void LoadNow(int index)
        {
            foreach (var g in objects.ToList()) if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            invokes.RemoveAll(v => !v.owner);
            destroyQueue.RemoveAll(d => !d.obj);
            ActiveScene = index;
            Report("scene", buildList[index].name);
            int first = objects.Count;
            suspended++;
            try { buildList[index].layout(); } finally { suspended--; }
            Wake(objects.Skip(first).ToList());
        }

        // ---- object lifecycle -------------------------------------------------------------------

        internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }

        internal static void ComponentAdded(Component c)
        {
            if (suspended == 0 && c is Behaviour b && c.gameObject.activeInHierarchy) WakeOne(b);
        }

        static void Wake(List<GameObject> gos)
        {
            foreach (var b in gos.SelectMany(g => g.components.OfType<Behaviour>()).OrderBy(Order).ToList())
                if (!b.destroyed && b.gameObject.activeInHierarchy) WakeOne(b);
        }

        static void WakeOne(Behaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            if (suspended > 0) return;
            var all = Hierarchy(g).Where(o => o.activeSelf).ToList();
            foreach (var o in all)
                foreach (var b in o.components.OfType<Behaviour>().ToList())
                {
                    if (b.destroyed) continue;
                    if (nowActive)
                    {
                        if (!b.awoken) WakeOne(b);
                        else if (b.isActiveAndEnabled) Send(b, "OnEnable");
                    }
                    else if (b.awoken && b.enabled)
                    {
                        if (b is MonoBehaviour m) StopCoroutines(m, c => true);
                        Send(b, "OnDisable");
                    }
                }
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Hierarchy(c.gameObject)) yield return d;
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var all = Hierarchy(g).ToList();
                foreach (var o in all)
                    foreach (var b in o.components.OfType<Behaviour>().ToList())
                        if (b.awoken && b.isActiveAndEnabled) Send(b, "OnDisable");
                foreach (var o in all)
                    foreach (var b in o.components.OfType<Behaviour>().ToList())
                        if (b.awoken) Send(b, "OnDestroy");
                g.transform.parent?.children.Remove(g.transform);
                foreach (var o in all)
                {
                    o.destroyed = true;
                    foreach (var c in o.components) c.destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.isActiveAndEnabled) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
            invokes.RemoveAll(v => !v.owner);
            coroutines.RemoveAll(r => !r.owner);
        }

        // ---- messages ---------------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name, int args = 0)
        {
            if (methods.TryGetValue((type, name + args), out var m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name + args)] = m;
        }

        /// <summary>Calls a message by name, whatever its access; a fault is reported, as the engine logs it.</summary>
        internal static object Send(Component target, string message, params object[] args)
        {
            var m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Report("error", e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + message + ")\n" + e.InnerException.StackTrace);
                return null;
            }
        }

        /// <summary>Sends a message to every enabled behaviour on an active object, as SendMessage does.</summary>
        public static void SendToObject(GameObject g, string message, params object[] args)
        {
            if (!g.activeInHierarchy) return;
            // Disabled behaviours are skipped here; Unity's SendMessage calls them too, and by
            // default logs an error when no component has the method.
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) if (b.isActiveAndEnabled) Send(b, message, args);
        }

        /// <summary>The host reports a contact (or its end) between two objects' colliders.</summary>
        public static bool Contact(GameObject a, GameObject b, bool exit = false)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            // No Rigidbody2D is needed here, but in Unity at least one of the two objects must
            // have one for any contact message; disabled behaviours also get nothing here, while
            // Unity sends collision and trigger messages to them as well.
            if (ca == null || cb == null || !ca.isActiveAndEnabled || !cb.isActiveAndEnabled) return false;
            if (ca.isTrigger || cb.isTrigger)
            {
                string m = exit ? "OnTriggerExit2D" : "OnTriggerEnter2D";
                SendToObject(a, m, cb);
                SendToObject(b, m, ca);
            }
            else
            {
                string m = exit ? "OnCollisionExit2D" : "OnCollisionEnter2D";
                SendToObject(a, m, new Collision2D(cb));
                SendToObject(b, m, new Collision2D(ca));
            }
            return true;
        }

        // ---- timers and coroutines -------------------------------------------------------------

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) => invokes.Add((owner, method, Time.time + time, rate));
        internal static void CancelInvoke(MonoBehaviour owner, string method) => invokes.RemoveAll(v => v.owner == owner && (method == null || v.method == method));
        internal static bool IsInvoking(MonoBehaviour owner, string method) => invokes.Any(v => v.owner == owner && v.method == method);

        static void RunInvokes()
        {
            foreach (var v in invokes.ToList())
            {
                if (!invokes.Contains(v) || v.at > Time.time + 1e-5f) continue;
                if (!v.owner) { invokes.Remove(v); continue; }
                int i = invokes.IndexOf(v);
                if (v.rate < 0) invokes.RemoveAt(i);
                else invokes[i] = (v.owner, v.method, v.at + Math.Max(v.rate, FrameTime), v.rate);
                if (v.owner.gameObject.activeInHierarchy) Send(v.owner, v.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
                if (!c.done && c.waitUntil <= Time.time + 1e-5f) Advance(c);
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.done)
            {
                bool more;
                try { more = c.stack.Peek().MoveNext(); }
                catch (Exception e) { Report("error", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; c.stack.Clear(); }
                if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
                object y = c.stack.Peek().Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : Time.time + FrameTime / 2;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // ---- Instantiate ------------------------------------------------------------------------

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            GameObject copy;
            try
            {
                bool was = MakingAsset;
                MakingAsset = false;
                copy = CloneObject(root, map);
                MakingAsset = was;
                copy.name = root.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { suspended--; }
            if (suspended == 0) Wake(Hierarchy(copy).ToList());
            return map[original];
        }

        static GameObject CloneObject(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.activeSelfValue = src.activeSelfValue;
            g.layer = src.layer;
            g.tag = src.tag;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components.Where(c => !(c is Transform))) map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in src.transform)
            {
                var cg = CloneObject(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly && t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    if (t == typeof(Behaviour) && f.Name != "_enabled") continue;
                    if (t == typeof(Transform) && (f.Name == "_parent" || f.Name == "children")) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// Any struct is copied here, and classes other than strings, engine objects, arrays and
        /// lists are not; Unity copies custom structs only when they carry the Serializable
        /// attribute, and it also copies classes that carry it.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) ||
            (t.IsArray && Serializable(t.GetElementType())) ||
            (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]));

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) copy.Add(MapValue(e, map));
                return copy;
            }
            return v;
        }

        // ---- resources --------------------------------------------------------------------------

        internal static Object LoadResource(string path, Type type)
        {
            if (resources.TryGetValue(path, out var o) && type.IsInstanceOfType(o)) return o;
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
                // Only these extensions are read from disk; Unity also imports others, such as
                // .csv and .yaml, as text assets.
                foreach (var ext in new[] { ".xml", ".txt", ".json", ".bytes" })
                {
                    string file = Path.Combine(dir, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        internal static Object[] LoadAllResources(string folder, Type type) =>
            resources.Where(r => (r.Key == folder || r.Key.StartsWith(folder + "/")) && type.IsInstanceOfType(r.Value))
                     .OrderBy(r => r.Key, StringComparer.Ordinal).Select(r => r.Value).ToArray();
    }
}
