// Stand-in for Unity's player loop (host side): frames, life-cycle messages, Invoke, coroutines, Instantiate, Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static int holding;
        static float accumulator;
        public static bool inFrame { get; private set; }
        public static int errors;
        public static event Action<float> FixedStep;

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            objects.Clear(); invokes.Clear(); routines.Clear(); destroyQueue.Clear();
            holding = 0; accumulator = 0; errors = 0; inFrame = false; FixedStep = null;
            Time.Reset(); Input.Reset(); ETCInput.Reset(); Physics.ResetState(); PlayerPrefs.DeleteAll();
            SceneManagement.SceneManager.Reset(); Resources.assets.Clear(); Debug.history.Clear(); EventSystems.EventSystem.pointerOverUI = false;
        }

        // Runs a scene builder: components are attached without messages, then every active one wakes.
        public static void Build(Action builder)
        {
            holding++;
            try { builder(); } finally { holding--; }
            if (holding == 0) foreach (var go in objects.ToArray()) if (go.activeInHierarchy) Awaken(go);
        }

        public static GameObject Prefab(GameObject go)
        {
            go.transform.SetParent(null, true);
            foreach (var g in go.Hierarchy().ToList()) { g.asset = true; objects.Remove(g); }
            return go;
        }

        public static void Run(float seconds, float dt = 1f / 60f, Action<float> perSecond = null)
        {
            float end = Time.time + seconds - dt / 2, next = (float)Math.Floor(Time.time) + 1;
            while (Time.time < end)
            {
                Step(dt);
                if (perSecond != null && Time.time >= next - 1e-4f) { perSecond(next); next += 1; }
            }
        }

        public static void Step(float dt)
        {
            inFrame = true;
            Time.frameStart(dt);
            RunStarts();
            accumulator += dt;
            while (accumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                accumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (var m in Live()) Message(m, "FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
                FixedStep?.Invoke(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            foreach (var m in Live()) Message(m, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-5f).ToList())
            {
                if (i.owner == null) { invokes.Remove(i); continue; }
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                Call(i.owner, i.method, null);
            }
            foreach (var c in routines.ToList())
                if (!c.endOfFrame && Ready(c)) Advance(c);
            foreach (var b in objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray()))
                if (b is Behaviour be && !(b is MonoBehaviour) && be.enabled && !b.destroyed) be.EngineUpdate(dt);
            foreach (var m in Live()) Message(m, "LateUpdate");
            foreach (var c in routines.ToList()) if (c.endOfFrame) { c.endOfFrame = false; Advance(c); }
            routines.RemoveAll(c => c.done);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time + 1e-5f).ToList()) { destroyQueue.Remove(d); DoDestroy(d.obj); }
            Input.EndFrame(); ETCInput.EndFrame();
            inFrame = false;
            SceneManagement.SceneManager.LoadPending();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray())
                .OfType<MonoBehaviour>().Where(m => m.started && m.enabled && !m.destroyed && m.go.activeInHierarchy).ToList();
        }

        static void RunStarts()
        {
            foreach (var m in objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToList())
            {
                if (m.started || !m.awoken || !m.enabled || m.destroyed || !m.go.activeInHierarchy) continue;
                m.started = true;
                if (CallResult(m, "Start", new object[0]) is IEnumerator r) StartRoutine(m, r, "Start");
            }
        }

        internal static void Awaken(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (c.destroyed || !go.activeInHierarchy) continue;
                if (!c.awoken) { c.awoken = true; Message(c, "Awake"); }
                if (c is Behaviour b && b.enabled && !c.enabledCalled && !c.destroyed) { c.enabledCalled = true; Message(c, "OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
                if (c.enabledCalled) { c.enabledCalled = false; Message(c, "OnDisable"); }
            foreach (var r in routines) if (r.owner != null && r.owner.go == go) r.done = true;
        }

        /// <summary>
        /// A Transform passed here is only flagged destroyed, left attached and sent no messages,
        /// whereas Unity refuses to destroy a Transform and logs an error to destroy the GameObject
        /// instead.
        /// </summary>
        internal static void DoDestroy(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var g in go.Hierarchy().Reverse().ToList())
                {
                    foreach (var c in g.comps.ToArray()) DoDestroy(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform._parent?.children.Remove(go.transform);
                go.transform.destroyed = true;
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.enabledCalled) { c.enabledCalled = false; Message(c, "OnDisable"); }
                if (c.awoken) Message(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
                invokes.RemoveAll(i => i.owner == c);
                foreach (var r in routines) if (r.owner == c) r.done = true;
            }
            else obj.destroyed = true;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                list.AddRange(k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
            return methods[(t, name)] = list.ToArray();
        }

        internal static void Message(Component c, string name) { if (c is MonoBehaviour) Call(c, name, null); }

        // Calls the method of that name; with args, prefers the overload taking them. Returns whether one was found.
        internal static bool Call(Component c, string name, object[] args)
        {
            var ms = Methods(c.GetType(), name);
            if (ms.Length == 0) return false;
            CallResult(c, name, args ?? new object[0]);
            return true;
        }

        internal static object CallResult(Component c, string name, object[] args)
        {
            var ms = Methods(c.GetType(), name);
            var m = ms.FirstOrDefault(x => x.GetParameters().Length == args.Length && (args.Length == 0 || args[0] == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])))
                    ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return null;
            try { return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { args.Length > 0 ? args[0] : null }); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        static void Fail(Exception e)
        {
            errors++;
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = owner, method = method };
            c.stack.Push(routine);
            routines.Add(c);
            Advance(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (c.done) return false;
            if (Time.time + 1e-5f < c.resumeAt) return false;
            if (c.waitOn is Coroutine other) return other.done;
            if (c.waitOn is WWW www) SpinWait.SpinUntil(() => www.isDone); // the loop waits for a download in real time
            if (c.waitOn != null)
            {
                var p = c.waitOn.GetType().GetProperty("keepWaiting");
                if (p != null && (bool)p.GetValue(c.waitOn)) return false;
            }
            return true;
        }

        static void Advance(Coroutine c)
        {
            c.waitOn = null;
            while (!c.done)
            {
                if (c.owner == null) { c.done = true; return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) c.done = true; continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is WaitForEndOfFrame) c.endOfFrame = true;
                else if (y != null) c.waitOn = y;
                return;
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // An Object that is neither a GameObject nor a Component comes back as the same
            // instance, not a copy, unlike Unity's Instantiate, which clones such assets too.
            if (srcGo == null) return original;
            var map = new Dictionary<object, object>();
            holding++;
            GameObject root;
            try
            {
                root = CopyTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { holding--; }
            root.transform.localScale = srcGo.transform.localScale;
            root.transform.position = position ?? srcGo.transform.position;
            root.transform.rotation = rotation ?? srcGo.transform.rotation;
            if (holding == 0) foreach (var g in root.Hierarchy().ToList()) if (g.activeInHierarchy) Awaken(g);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag; go.layer = src.layer; go.active = src.active;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) { go.transform._parent = parent; parent.children.Add(go.transform); }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps.Where(c => !(c is Transform) && !c.destroyed))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                if (c is Behaviour b) ((Behaviour)copy)._enabled = b._enabled;
                map[c] = copy;
                copy.OnAdded();
            }
            foreach (var t in src.transform.children.ToList()) CopyTree(t.gameObject, go.transform, map);
            return go;
        }

        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            bool engine = t.Assembly == typeof(Engine).Assembly;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType) && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        // A new script's null serialized fields are filled as Unity's serializer fills them: "", empty arrays and lists, new serializable objects.
        internal static void Defaults(object c, int depth = 0)
        {
            if (c.GetType().Assembly == typeof(Engine).Assembly) return;
            foreach (var f in Serialized(c.GetType()))
            {
                var t = f.FieldType;
                if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t.IsInterface || t.IsAbstract) continue;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if ((t.Attributes & TypeAttributes.Serializable) != 0 && depth < 6)
                {
                    var v = Activator.CreateInstance(t, true);
                    Defaults(v, depth + 1);
                    f.SetValue(c, v);
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, depth));
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || type.IsPrimitive || type.IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), a.GetType().GetElementType(), map, depth), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                var et = v.GetType().GetGenericArguments()[0];
                foreach (var e in list) copy.Add(CopyValue(e, et, map, depth));
                return copy;
            }
            // A non-serializable class value is handed over as the same reference here, where
            // Unity's Instantiate would not copy it at all; serializable ones nested past depth 6
            // are shared as well, while Unity's serializer goes to depth 10.
            if (v.GetType().IsValueType || depth > 6 || (v.GetType().Attributes & TypeAttributes.Serializable) == 0) return v;
            var obj = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, obj, map, depth + 1);
            // An event's calls are kept, pointed at the copies of the objects they targeted.
            if (v is Events.UnityEventBase ev)
                foreach (var d in ev.calls)
                    ((Events.UnityEventBase)obj).calls.Add(d.Target is Object t && map.TryGetValue(t, out var c) ? Delegate.CreateDelegate(d.GetType(), c, d.Method) : d);
            return obj;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float smoothDeltaTime { get; internal set; }
        /// <summary>
        /// Advances only by each step's dt, so it follows simulated time; Unity's
        /// realtimeSinceStartup is wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
        static int frameCount;
        internal static void frameStart(float dt)
        {
            time += dt; realtimeSinceStartup += dt; deltaTime = dt; frameCount++;
            smoothDeltaTime = frameCount == 1 ? dt : smoothDeltaTime * 0.8f + dt * 0.2f;
        }
        internal static void Reset() { time = deltaTime = smoothDeltaTime = realtimeSinceStartup = 0; fixedDeltaTime = 0.02f; frameCount = 0; }
    }
}
