// Stand-in for the Unity engine (Unity is not on these machines): the player loop. It keeps the
// scene's objects, calls the lifecycle messages by reflection, runs coroutines, Invoke, Destroy,
// Instantiate and scene loads, one frame at a time as the host asks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Runtime
    {
        static readonly List<GameObject> _objects = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string method, float at, float rate)> _invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> _destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static string ActiveScene = "", PendingScene;
        internal static bool Building;

        internal static IEnumerable<GameObject> Objects() => _objects.Where(o => !o.destroyed && !o.isAsset).ToList();
        internal static void Register(GameObject go) { _objects.Add(go); if (Building) go.isAsset = false; }

        // ---------- messages ----------
        static MethodInfo Find(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return _methods[(type, name)] = m;
        }

        /// <summary>Calls a message on one behaviour; an exception is logged, as Unity does.</summary>
        internal static object Call(Behaviour b, string name, object arg = null)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Host.Exception(e.InnerException); return null; }
        }

        internal static void Send(GameObject go, string name, object arg, bool enabledOnly)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed && b.awoken && (!enabledOnly || b.enabled)) Call(b, name, arg);
        }

        // ---------- lifecycle ----------
        internal static void Added(Behaviour b)
        {
            if (!Building && !b.gameObject.isAsset && b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset || Building) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.destroyed) continue;
                if (active) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable"); }
                else if (b.awoken)
                {
                    if (b.enabled) Call(b, "OnDisable");
                    if (b is MonoBehaviour mb) StopCoroutines(mb, null);
                }
            }
        }

        /// <summary>Wakes what a scene builder made, in creation order, once its fields are set.</summary>
        internal static void WakeAll()
        {
            foreach (var go in Objects())
                if (go.activeInHierarchy)
                    foreach (var b in go.components.OfType<Behaviour>().ToList()) Wake(b);
        }

        // ---------- destroy ----------
        internal static void ScheduleDestroy(Object obj, float t) => _destroys.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.SelfAndDescendants().Reverse().ToList()) DestroyOne(t.gameObject);
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && !b.gameObject.isAsset)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) { StopCoroutines(mb, null); CancelInvoke(mb, null); }
            }
            else obj.destroyed = true;
        }

        static void DestroyOne(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.awoken && !go.isAsset)
                {
                    if (b.enabled && active) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                if (b is MonoBehaviour mb) { StopCoroutines(mb, null); CancelInvoke(mb, null); }
            }
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            _objects.Remove(go);
        }

        // ---------- coroutines and Invoke ----------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb, root = routine };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) _coroutines.Add(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                bool more;
                try { more = co.stack.Peek().MoveNext(); }
                catch (Exception e) { Host.Exception(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                object y = co.stack.Peek().Current;
                if (y is WaitForSeconds w) { co.waitFor = w; co.resumeAt = Time.time + w.seconds; return; }
                if (y is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.waitFor = y;
                return;
            }
            co.done = true;
        }

        /// <summary>
        /// Any yielded value other than WaitForSeconds, a Coroutine or a nested IEnumerator resumes
        /// on the next frame's coroutine pass, whereas Unity gives instructions such as
        /// WaitForEndOfFrame and WaitForFixedUpdate their own points in the frame.
        /// </summary>
        static bool Ready(Coroutine co) =>
            co.waitFor is WaitForSeconds ? Time.time >= co.resumeAt - 1e-5f
            : co.waitFor is Coroutine c ? c.done : true;

        internal static void StopCoroutines(MonoBehaviour mb, Coroutine c, IEnumerator routine = null)
        {
            foreach (var co in _coroutines.Where(x => x.owner == mb && (c == null && routine == null || x == c || x.root == routine)).ToList())
            { co.done = true; _coroutines.Remove(co); }
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float t, float rate) => _invokes.Add((mb, method, Time.time + t, rate));
        internal static void CancelInvoke(MonoBehaviour mb, string method) => _invokes.RemoveAll(i => i.mb == mb && (method == null || i.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) => _invokes.Any(i => i.mb == mb && i.method == method);

        // ---------- instantiate ----------
        internal static Object Instantiate(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            // Only a GameObject or a component can be copied here; any other Object fails this
            // cast, where Unity clones it as well.
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = Building;
            Building = true;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component).ToList())
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (pos.HasValue) copy.transform.position = pos.Value;
                if (rot.HasValue) copy.transform.rotation = rot.Value;
            }
            finally { Building = wasBuilding; }
            if (!Building && copy.activeInHierarchy)
                foreach (var t in copy.transform.SelfAndDescendants())
                    if (t.gameObject.activeInHierarchy) foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList()) Wake(b);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.SetActive(src.activeSelf);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (var c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.Attach(go);
                    go.components.Add(n);
                    map[c] = n;
                }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static bool Serialized(FieldInfo f, bool engine) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized &&
            (engine || f.IsPublic || f.IsDefined(typeof(SerializeField))) &&
            !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, engine)) f.SetValue(to, CloneValue(f.GetValue(from), map));
            }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) na.SetValue(CloneValue(a.GetValue(i), map), i);
                    return na;
                case IList l when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) nl.Add(CloneValue(e, map));
                    return nl;
            }
            var type = v.GetType();
            if (type.IsValueType) return v;
            // An instance of a class not marked Serializable is handed over as the same reference,
            // so original and clone share it, whereas Unity's serializer doesn't copy such a field
            // and leaves the clone's own initial value.
            if (!type.IsSerializable) return v;
            var copy = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f, false)) f.SetValue(copy, CloneValue(f.GetValue(v), map));
            return copy;
        }

        // ---------- scenes ----------
        internal static void LoadScene(string name)
        {
            if (!Scenes.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (var go in Objects().Where(o => o.transform.parent == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            _destroys.RemoveAll(d => d.obj.destroyed);
            ActiveScene = name;
            Host.Log("[scene] " + name);
            Building = true;
            try { build(); }
            finally { Building = false; }
            WakeAll();
            SceneManager.RaiseLoaded(name);
        }

        // ---------- the frame ----------
        internal static void Frame()
        {
            Time.BeginFrame();
            Input.BeginFrame();
            StartPending();
            Physics2D.Step(Time.deltaTime);
            Input.SendMouseMessages();
            foreach (var b in Behaviours().ToList())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var co in _coroutines.ToList())
                if (!co.done && !co.owner.destroyed && co.owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
            _coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            foreach (var inv in _invokes.ToList())
            {
                if (inv.at > Time.time + 1e-5f || !_invokes.Contains(inv)) continue;
                _invokes.Remove(inv);
                if (inv.mb.destroyed) continue;
                if (inv.rate >= 0) _invokes.Add((inv.mb, inv.method, inv.at + Math.Max(inv.rate, 1e-3f), inv.rate));
                Call(inv.mb, inv.method);
            }
            foreach (var b in Behaviours().ToList())
                if (!b.destroyed && b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            foreach (var d in _destroys.Where(d => d.at <= Time.time + 1e-5f).ToList()) { _destroys.Remove(d); DestroyNow(d.obj); }
            if (PendingScene != null) { var s = PendingScene; PendingScene = null; LoadScene(s); }
        }

        /// <summary>Start before a behaviour's first Update (and before input reaches a new scene).</summary>
        internal static void StartPending()
        {
            foreach (var b in Behaviours().Where(b => !b.started && b.enabled).ToList())
                if (!b.destroyed && b.isActiveAndEnabled && !b.started) { b.started = true; Call(b, "Start"); }
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken);

        /// <summary>Forgets every object, timer and scene (the host's reset between runs).</summary>
        internal static void Reset()
        {
            // What an OnDestroy makes while the scene goes (a singleton asked for again) goes too.
            for (int pass = 0; pass < 5 && _objects.Count > 0; pass++)
                foreach (var go in _objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            _objects.Clear(); _coroutines.Clear(); _invokes.Clear(); _destroys.Clear();
            Scenes.Clear(); ActiveScene = ""; PendingScene = null; Building = false;
        }
    }
}
