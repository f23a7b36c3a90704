// Engine stand-in (Unity): the runtime that Unity's player would be — scene load, the frame loop (lifecycle messages,
// coroutines, Invoke), Instantiate and Destroy, time, and the typed commands that stand in for the screen and the finger.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        // tests: time advances by a fixed step per frame, without sleeping
        public static bool FastTime;
        const float FastStep = 0.05f;

        internal static bool loaded;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Queue<Action> posts = new Queue<Action>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double lastFrame, fastOffset;
        static float fixedTime;
        static bool quit;

        class Invocation { public MonoBehaviour target; public string method; public float time, rate; }

        internal static double RealTime { get { return clock.Elapsed.TotalSeconds + fastOffset; } }

        // ---- scene ----

        // Fills the null serialized references as the scene would, then Awake (all), OnEnable; Start comes before the first frame
        // setScene: what only the scene knew (links, hidden panels), set after filling and before waking
        public static void LoadScene(Action setScene = null)
        {
            List<Component> all = new List<Component>();
            foreach (GameObject go in objects.ToArray()) all.AddRange(go.components);
            FillAll(all);
            if (setScene != null) setScene();
            loaded = true;
            Wake(all);
        }

        internal static void Wake(List<Component> list)
        {
            if (!loaded) return;
            foreach (Component c in list)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy)
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
            // Every Awake in the list runs before any OnEnable here, whereas Unity calls each
            // script's OnEnable right after its own Awake, before waking the next script.
            foreach (Component c in list) Refresh(c);
        }

        // Awake on first activation; OnEnable/OnDisable as active-and-enabled changes; Start queued for the next frame; an Animator plays its default state
        internal static void Refresh(Component c)
        {
            if (loaded && c is Animator) ((Animator)c).Refresh();
            MonoBehaviour mb = c as MonoBehaviour;
            if (!loaded || mb == null || mb.destroyed) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            bool on = active && mb.enabled && mb.awoken;
            if (on && !mb.isOn)
            {
                mb.isOn = true;
                Send(mb, "OnEnable");
                if (!mb.started) pendingStart.Add(mb);
            }
            else if (!on && mb.isOn)
            {
                mb.isOn = false;
                Send(mb, "OnDisable");
            }
            // a GameObject that goes inactive stops its coroutines
            if (!active) StopCoroutines(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (!loaded) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform t in go.transform.children.ToArray()) RefreshTree(t.gameObject);
        }

        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        // fields the scene serializes: public or [SerializeField], not static, [NonSerialized], readonly or const
        static FieldInfo[] Serialized(Type t)
        {
            FieldInfo[] r;
            if (serialized.TryGetValue(t, out r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type b = t; b != null && b != typeof(object) && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(Object); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral)
                        list.Add(f);
            return serialized[t] = list.ToArray();
        }

        // fills c's null references (and those of the components this makes); returns all of them, c first
        internal static List<Component> Fill(Component c)
        {
            List<Component> list = new List<Component> { c };
            FillAll(list);
            return list;
        }

        static void FillAll(List<Component> queue)
        {
            for (int i = 0; i < queue.Count; i++)
                if (!(queue[i] is Transform)) FillFields(queue[i], queue[i].GetType(), queue[i], queue, 0);
        }

        static void FillFields(object target, Type type, Component owner, List<Component> queue, int depth)
        {
            foreach (FieldInfo f in Serialized(type))
            {
                Type ft = f.FieldType;
                bool list = ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>);
                // the scene's art list replaces what the field starts with
                List<Object> sprites = ft.IsArray || list ? Sprites(f) : null;
                if (sprites == null && f.GetValue(target) != null) continue;
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray)
                {
                    Array a = Array.CreateInstance(ft.GetElementType(), sprites == null ? 0 : sprites.Count);
                    if (sprites != null) for (int i = 0; i < sprites.Count; i++) a.SetValue(sprites[i], i);
                    v = a;
                }
                else if (list)
                {
                    IList l = (IList)Activator.CreateInstance(ft);
                    if (sprites != null) foreach (Object s in sprites) l.Add(s);
                    v = l;
                }
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    // the scene cannot set a hidden reference
                    if (f.IsDefined(typeof(HideInInspector), false) || ft.IsAbstract) continue;
                    if (ft == typeof(GameObject)) v = Child(owner.gameObject, f.Name);
                    else if (typeof(Transform).IsAssignableFrom(ft)) v = Child(owner.gameObject, f.Name).transform;
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        if (ft.Assembly == engine)
                        {
                            Component c = (Component)Activator.CreateInstance(ft, true);
                            Child(owner.gameObject, f.Name).Attach(c);
                            queue.Add(c);
                            v = c;
                        }
                        else v = SceneObject(ft, queue);
                    }
                    else v = Blank(ft, f.Name);
                }
                else if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && depth < 7 && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                {
                    // Any class marked serializable with a parameterless constructor is made here,
                    // a Dictionary too, which Unity leaves null because its serializer does not
                    // handle it; nesting also stops at seven levels here, while Unity's serializer
                    // goes ten deep.
                    v = Activator.CreateInstance(ft, true);
                    if (ft.Assembly != engine) FillFields(v, ft, owner, queue, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        // a child placeholder named after the field (or, for GetChild/Find, the name asked for)
        internal static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.placeholder = true;
            go.transform.Link(parent.transform);
            return go;
        }

        // the scene's one object of a game MonoBehaviour type, made once
        static Component SceneObject(Type t, List<Component> queue)
        {
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (t.IsInstanceOfType(c) && c) return c;
            GameObject o = new GameObject(t.Name);
            o.placeholder = true;
            Component made = (Component)Activator.CreateInstance(t, true);
            o.Attach(made);
            queue.Add(made);
            return made;
        }

        static Object Blank(Type t, string name)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
            Object o = (Object)Activator.CreateInstance(t, true);
            o.name = name;
            return o;
        }

        // an art list the code looks up by name: data/Sprites/<Type>.<field>.txt beside the program, one sprite name a line
        static List<Object> Sprites(FieldInfo f)
        {
            Type ft = f.FieldType, elem = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
            if (elem.Name != "Sprite" || elem.Assembly != engine) return null;
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Sprites", f.DeclaringType.Name + "." + f.Name + ".txt");
            if (!File.Exists(path)) return null;
            return File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => Blank(elem, l)).ToList();
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component> made = new List<Component>();
            GameObject copy = CloneTree(src, map, made);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, kv.Key.GetType(), map, 0);
            copy.transform.Link(parent);
            Wake(made);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<Component> made)
        {
            GameObject go = new GameObject(src.name);
            go.placeholder = src.placeholder;
            go.tag = src.tag;
            if (!src.activeSelf) go.SetActive(false);
            go.transform.CopyFrom(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                made.Add(n);
                Behaviour b = c as Behaviour;
                if (b != null && !b.enabled) ((Behaviour)n).enabled = false;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map, made).transform.Link(go.transform);
            return go;
        }

        static readonly object Keep = new object();

        // Unity copies the serialized fields of a game component (lists and [Serializable] classes deeply);
        // of an engine component the plain values and references, while its events start empty
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
        {
            bool game = type.Assembly != engine;
            IEnumerable<FieldInfo> fields = game ? Serialized(type) : EngineFields(type);
            foreach (FieldInfo f in fields)
            {
                object v = Copy(f.GetValue(from), map, depth, game);
                if (v != Keep) f.SetValue(to, v);
            }
        }

        static IEnumerable<FieldInfo> EngineFields(Type t)
        {
            for (Type b = t; b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component); b = b.BaseType)
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral) yield return f;
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth, bool deep)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            if (!deep || depth >= 7) return Keep;
            Array a = v as Array;
            if (a != null)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1, true), i);
                return n;
            }
            Type t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(Copy(e, map, depth + 1, true));
                return n;
            }
            if (t.IsSerializable && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, t, map, depth + 1);
                return n;
            }
            return Keep;
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null) pendingDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                // Destroying a Transform is silently ignored here, while Unity refuses it with an
                // error saying to destroy the GameObject instead.
                if (!(c is Transform)) DestroyComponent(c);
                return;
            }
            foreach (Transform t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
            foreach (Component c in go.components.ToArray()) DestroyComponent(c);
            go.transform.Link(null);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
                if (mb.awoken) Send(mb, "OnDestroy");
                StopCoroutines(mb);
                CancelInvoke(mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        // ---- messages, coroutines, Invoke ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // an instance method of that name (any access, the most derived first) with no parameters, or with the given one
        internal static MethodInfo Method(Type type, string name, Type param = null)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo>();
            string key = param == null ? name : name + "(" + param.Name + ")";
            MethodInfo m;
            if (byName.TryGetValue(key, out m)) return m;
            Type[] ps = param == null ? Type.EmptyTypes : new[] { param };
            for (Type b = type; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
                m = b.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, ps, null);
            return byName[key] = m;
        }

        // exceptions are logged and the game goes on
        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            MethodInfo m = Method(mb.GetType(), name, arg == null ? null : arg.GetType());
            if (m == null) return;
            // The returned value is dropped, so a Start or other message declared to return
            // IEnumerator never runs its body in this stub, while Unity runs such a Start as a
            // coroutine.
            try { m.Invoke(mb, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        static void SendAll(string name, object arg = null)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.isOn && mb.started && !mb.destroyed) Send(mb, name, arg);
        }

        static readonly string[] frameMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };

        // the per-frame messages, as delegates made once per behaviour
        static void SendFrame(MonoBehaviour[] all, int message)
        {
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.isOn || !mb.started || mb.destroyed) continue;
                if (mb.frameCalls == null)
                {
                    mb.frameCalls = new Action[frameMessages.Length];
                    for (int i = 0; i < frameMessages.Length; i++)
                    {
                        MethodInfo m = Method(mb.GetType(), frameMessages[i]);
                        if (m != null && m.ReturnType == typeof(void)) mb.frameCalls[i] = (Action)Delegate.CreateDelegate(typeof(Action), mb, m);
                    }
                }
                Action a = mb.frameCalls[message];
                if (a == null) continue;
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        // 2D triggers: a circle collider and another collider whose centre lies in it send each other's scripts OnTriggerStay2D
        static void TriggerStay2D()
        {
            // Only OnTriggerStay2D is ever sent here, never the Enter or Exit messages, and
            // neither isTrigger nor a Rigidbody2D is checked as Unity's physics requires; the
            // collider's offset and the object's scale do not change the radius, and when two
            // circles lie within each other's radius, each script gets the message twice per step.
            Collider2D.all.RemoveAll(c => c.destroyed);
            List<Collider2D> on = Collider2D.all.FindAll(c => c.enabled && (object)c.gameObject != null && c.gameObject.activeInHierarchy);
            foreach (Collider2D a in on)
            {
                CircleCollider2D circle = a as CircleCollider2D;
                if (circle == null) continue;
                foreach (Collider2D b in on)
                {
                    if (b.gameObject == a.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > circle.radius) continue;
                    foreach (MonoBehaviour mb in a.GetComponents<MonoBehaviour>()) Send(mb, "OnTriggerStay2D", b);
                    foreach (MonoBehaviour mb in b.GetComponents<MonoBehaviour>()) Send(mb, "OnTriggerStay2D", a);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == mb) c.done = true;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = mb, method = method, time = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb) { invokes.RemoveAll(i => i.target == mb); }

        // ---- frames ----

        // on the main thread, in the next frame (thread-safe)
        public static void Post(Action a)
        {
            lock (posts) posts.Enqueue(a);
        }

        // one frame: posts, pending Starts, FixedUpdate (per 0.02 s), Update, coroutines, Invoke, LateUpdate, OnGUI, Destroy
        public static void Frame()
        {
            double now = clock.Elapsed.TotalSeconds;
            float dt = FastTime ? FastStep : (float)Math.Min(now - lastFrame, 1 / 3.0);
            lastFrame = now;
            if (FastTime) fastOffset += FastStep;
            Time.frameCount++;
            // Time.time and deltaTime are never multiplied by Time.timeScale here as they are in
            // Unity, so a time scale of zero still lets FixedUpdate, WaitForSeconds and Invoke go
            // on.
            Time.m_Time += dt;

            while (true)
            {
                Action a;
                lock (posts) { if (posts.Count == 0) break; a = posts.Dequeue(); }
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] starts = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in starts)
                    if (mb.isOn && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            }
            MonoBehaviour[] all = behaviours.ToArray();
            Time.m_DeltaTime = Time.fixedDeltaTime;
            for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime) { SendFrame(all, 0); TriggerStay2D(); }
            Time.m_DeltaTime = dt;
            SendFrame(all, 1);

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);

            foreach (Invocation i in invokes.ToArray())
            {
                if (i.time > Time.time || !invokes.Contains(i)) continue;
                if (i.rate > 0) i.time += i.rate; else invokes.Remove(i);
                MethodInfo m = Method(i.target.GetType(), i.method);
                if (m == null) { Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called."); continue; }
                try { m.Invoke(i.target, null); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }

            SendFrame(all, 2);
            // OnGUI is called once per frame here, while Unity calls it several times per frame,
            // at least once for layout and once for repaint, plus once per input event.
            SendFrame(all, 3);

            while (pendingDestroy.Count > 0)
            {
                Object[] list = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        // runs frames for that much time (really, or at once with FastTime)
        public static void Wait(float seconds)
        {
            if (FastTime)
            {
                int n = Math.Max(1, (int)Math.Ceiling(seconds / FastStep - 1e-4));
                for (int i = 0; i < n; i++) Frame();
                return;
            }
            double end = clock.Elapsed.TotalSeconds + seconds;
            do
            {
                Frame();
                Thread.Sleep(15);
            } while (clock.Elapsed.TotalSeconds < end);
        }

        // the app goes to the background: OnApplicationPause(true), that much real time passes (DateTime.Now sees it), then (false)
        public static void Pause(float seconds)
        {
            // Only enabled, started scripts get the message, and OnApplicationFocus is never sent,
            // while Unity on a phone also tells scripts that focus was lost and then regained.
            SendAll("OnApplicationPause", true);
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
            SendAll("OnApplicationPause", false);
        }

        // ---- the typed commands ----

        // reads commands on a background thread and keeps the frames running between them; ends on quit or end of input
        public static void Run(TextReader input)
        {
            Queue<string> lines = new Queue<string>();
            bool end = false;
            Thread reader = new Thread(() =>
            {
                string l;
                while ((l = input.ReadLine()) != null) lock (lines) lines.Enqueue(l);
                lock (lines) end = true;
            });
            reader.IsBackground = true;
            reader.Start();
            while (!quit)
            {
                string line = null;
                bool over;
                lock (lines) { if (lines.Count > 0) line = lines.Dequeue(); over = end && line == null; }
                if (line != null) Execute(line);
                else if (over) break;
                else if (FastTime) Thread.Sleep(5);
                else { Frame(); Thread.Sleep(15); }
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (mb.awoken && !mb.destroyed) Send(mb, "OnApplicationQuit");
        }

        // one typed command; returns what it printed (also written to the console)
        public static string Execute(string line)
        {
            StringBuilder sb = new StringBuilder();
            line = line.Trim();
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp), rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            try
            {
                switch (cmd)
                {
                    case "": break;
                    case "call": Call(rest, sb); break;
                    case "click": Click(rest, sb); break;
                    case "hold": Hold(rest, sb); break;
                    case "type": TypeText(rest, sb); break;
                    case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "pause": Pause(float.Parse(rest, CultureInfo.InvariantCulture)); break;
                    case "show": Show(rest, sb); break;
                    case "get": Get(rest, sb); break;
                    case "quit": quit = true; break;
                    default: sb.AppendLine("error: unknown command: " + cmd); break;
                }
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException) e = e.InnerException;
                Debug.LogException(e);
                sb.AppendLine("error: " + e.GetType().Name + ": " + e.Message);
            }
            string s = sb.ToString();
            Console.Write(s);
            return s;
        }

        // a type by full name, else by simple name outside the framework's assemblies
        static Type FindType(string name)
        {
            Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in asms)
            {
                Type t = a.GetType(name);
                if (t != null) return t;
            }
            foreach (Assembly a in asms)
            {
                string an = a.GetName().Name;
                if (an == "mscorlib" || an.StartsWith("System") || an.StartsWith("Mono")) continue;
                try
                {
                    Type t = a.GetTypes().FirstOrDefault(x => x.Name == name);
                    if (t != null) return t;
                }
                catch (ReflectionTypeLoadException) { }
            }
            throw new Exception("no type " + name);
        }

        // the scene's object of that type (an active one first); "Type#N" names the N-th active one
        static Component SceneComponent(Type t, int n)
        {
            int want = n;
            Component found = null;
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (t.IsInstanceOfType(c))
                    {
                        if (go.activeInHierarchy && --n == 0) return c;
                        if (found == null) found = c;
                    }
            if (found == null || want > 1) throw new Exception("no " + t.Name + "#" + want + " in the scene");
            return found;
        }

        static Type FindType(string name, out int n)
        {
            int hash = name.IndexOf('#');
            n = hash < 0 ? 1 : int.Parse(name.Substring(hash + 1));
            return FindType(hash < 0 ? name : name.Substring(0, hash));
        }

        static void Call(string rest, StringBuilder sb)
        {
            string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int dot = words[0].LastIndexOf('.');
            int n;
            Type t = FindType(words[0].Substring(0, dot), out n);
            string name = words[0].Substring(dot + 1);
            string[] args = words.Skip(1).ToArray();
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != name || ps.Length != args.Length) continue;
                object[] values = new object[ps.Length];
                try { for (int i = 0; i < ps.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType); }
                catch (FormatException) { continue; }
                object r = m.Invoke(m.IsStatic ? null : SceneComponent(t, n), values);
                if (m.ReturnType != typeof(void)) sb.AppendLine(Format(r));
                return;
            }
            sb.AppendLine("error: no public method " + words[0] + " taking " + args.Length + " argument(s)");
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return s == "1" || bool.Parse(s);
            return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static IEnumerable<T> Named<T>(string name) where T : Component
        {
            foreach (GameObject go in objects.ToArray())
                if (go.name == name && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T && ((Behaviour)c).enabled) yield return (T)c;
        }

        // click NAME, or click LIST N: the N-th active, interactable Button inside LIST (a name or the end of a path, as show prints it);
        // with no such Button, click NAME flips the active, interactable Toggle of that name, as a tap does
        static void Click(string rest, StringBuilder sb)
        {
            string[] w = rest.Split(' ');
            Button b = w.Length == 2 ? objects.ToArray().Where(go => go.activeInHierarchy && ("/" + PathOf(go)).EndsWith("/" + w[0]))
                .SelectMany(go => Inside(go.transform)).Where(x => x.interactable).Skip(int.Parse(w[1]) - 1).FirstOrDefault()
                : Named<Button>(rest).FirstOrDefault(x => x.interactable);
            Toggle t = b == null ? Named<Toggle>(rest).FirstOrDefault(x => x.interactable) : null;
            if (t != null) t.isOn = !t.isOn;
            else if (b == null) sb.AppendLine("error: no active, interactable Button or Toggle " + rest);
            else b.onClick.Invoke();
        }

        // hold NAME SECONDS: a finger goes down on the active object of that name (its pointer-down handlers), stays that long, and is lifted
        static void Hold(string rest, StringBuilder sb)
        {
            int sp = rest.LastIndexOf(' ');
            string name = rest.Substring(0, sp);
            GameObject go = objects.ToArray().FirstOrDefault(o => o.name == name && o.activeInHierarchy && o.components.OfType<IPointerDownHandler>().Any());
            if (go == null) { sb.AppendLine("error: no active object to press " + name); return; }
            foreach (IPointerDownHandler h in go.components.OfType<IPointerDownHandler>().ToArray()) h.OnPointerDown(new PointerEventData());
            Wait(float.Parse(rest.Substring(sp + 1), CultureInfo.InvariantCulture));
            foreach (IPointerUpHandler h in go.components.OfType<IPointerUpHandler>().ToArray()) h.OnPointerUp(new PointerEventData());
        }

        static IEnumerable<Button> Inside(Transform t)
        {
            foreach (Transform child in t.children.ToArray())
                if (child.gameObject.activeSelf)
                    foreach (Button b in child.gameObject.components.OfType<Button>().Where(x => x.enabled).Concat(Inside(child))) yield return b;
        }

        static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform p = go.transform.m_Parent; p != null; p = p.m_Parent) path = p.name + "/" + path;
            return path;
        }

        static void TypeText(string rest, StringBuilder sb)
        {
            int sp = rest.IndexOf(' ');
            string name = sp < 0 ? rest : rest.Substring(0, sp), text = sp < 0 ? "" : rest.Substring(sp + 1);
            InputField f = Named<InputField>(name).FirstOrDefault();
            Slider slider = Named<Slider>(name).FirstOrDefault();
            if (f == null && slider != null) { slider.value = float.Parse(text, CultureInfo.InvariantCulture); return; }
            if (f == null) { sb.AppendLine("error: no active InputField or Slider " + name); return; }
            f.text = text;
            f.onEndEdit.Invoke(text);
        }

        // each active Text as "path: text", path = the names from the root joined by '/'
        static void Show(string name, StringBuilder sb)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (name.Length == 0 ? go.transform.m_Parent != null : go.name != name) continue;
                string path = go.name;
                for (Transform p = go.transform.m_Parent; p != null; p = p.m_Parent) path = p.name + "/" + path;
                ShowTree(go, path, sb);
            }
        }

        static void ShowTree(GameObject go, string path, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components)
            {
                Text t = c as Text;
                if (t != null && t.enabled && !string.IsNullOrEmpty(t.text)) sb.AppendLine(path + ": " + t.text.Replace("\n", "\\n"));
            }
            foreach (Transform child in go.transform.children) ShowTree(child.gameObject, path + "/" + child.name, sb);
        }

        // a field or property (static, or of the scene's object), as the inspector shows it
        static void Get(string rest, StringBuilder sb)
        {
            int dot = rest.LastIndexOf('.');
            int n;
            Type t = FindType(rest.Substring(0, dot), out n);
            string name = rest.Substring(dot + 1);
            const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy;
            FieldInfo f = t.GetField(name, all);
            PropertyInfo p = f == null ? t.GetProperty(name, all) : null;
            if (f == null && p == null) { sb.AppendLine("error: no member " + rest); return; }
            bool isStatic = f != null ? f.IsStatic : p.GetGetMethod(true).IsStatic;
            object target = isStatic ? null : SceneComponent(t, n);
            object v = f != null ? f.GetValue(target) : p.GetValue(target, null);
            IEnumerable items = v as IEnumerable;
            if (items == null || v is string) { sb.AppendLine(rest + " = " + Format(v)); return; }
            List<string> lines = new List<string>();
            IDictionary d = v as IDictionary;
            if (d != null) foreach (DictionaryEntry e in d) lines.Add(Format(e.Key) + ": " + Format(e.Value));
            else foreach (object o in items) lines.Add(Format(o));
            sb.AppendLine(rest + " (" + lines.Count + "):");
            foreach (string l in lines) sb.AppendLine("  " + l);
        }

        static string Format(object v)
        {
            if (v == null) return "null";
            Object o = v as Object;
            if (o != null) return o == null ? "null" : o.name;
            if (v is string || v is IFormattable) return System.Convert.ToString(v, CultureInfo.InvariantCulture);
            try { return JsonMapper.ToJson(v); }
            catch (Exception) { return v.ToString(); }
        }
    }
}
