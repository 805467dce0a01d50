// Stand-in for the Unity engine (not Unity's code): the player loop a host drives — frames, messages,
// Invoke, coroutines, destroys, scenes and prefabs — and the few calls a host makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static double time, realtime, fixedTime;
        internal static int frame;
        internal static bool building, inFixed;
        internal static string pendingScene;
        internal static Scene active = new Scene { buildIndex = -1, name = "" };
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Errors logged by Debug.LogError / LogException (scripts' exceptions included).</summary>
        public static List<string> Errors { get; } = new List<string>();
        public static List<string> Logs { get; } = new List<string>();
        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitCalled { get; internal set; }
        public static float FrameTime { get; set; } = 0.02f;

        /// <summary>Forgets every object, scene, prefab, pending call, PlayerPref, logged line and input state.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear(); loads.Clear();
            scenes.Clear(); prefabs.Clear(); Errors.Clear(); Logs.Clear();
            time = realtime = fixedTime = 0; frame = 0; pendingScene = null; QuitCalled = false;
            active = new Scene { buildIndex = -1, name = "" };
            Time.timeScale = 1f;
            FrameTime = 0.02f;
            PlayerPrefs.DeleteAll();
            Physics2D.contacts.Clear();
            InputSystem.Devices.Reset();
        }

        /// <summary>Registers a scene by name (build index in order of registration) with the code that builds it.</summary>
        public static void Scene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Registers a prefab under its Resources path; build fills the prefab's root (it has a
        /// RectTransform, so UI prefabs work too), which never wakes.</summary>
        public static GameObject Prefab(string path, Action<GameObject> build = null)
        {
            var root = new GameObject(path.Split('/').Last(), typeof(RectTransform)) { asset = true };
            build?.Invoke(root);
            return prefabs[path] = root;
        }

        /// <summary>Loads a registered scene at once: the old scene's objects go, the builder runs, the new objects wake.</summary>
        public static void Load(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            foreach (var go in Live().Where(g => g.transform.parent == null)) DestroyNow(go);
            invokes.RemoveAll(i => i.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            active = new Scene { name = name, buildIndex = index, path = SceneUtility.GetScenePathByBuildIndex(index) };
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var go in Live().Where(g => g.activeInHierarchy))
                foreach (var c in go.components.ToList()) Wake(c);
        }

        /// <summary>Presses, releases or moves a control by path ("&lt;Keyboard&gt;/e", "&lt;Gamepad&gt;/leftStick").</summary>
        public static void Press(string path) => InputSystem.Devices.Set(path, new Vector2(1f, 0f));
        public static void Release(string path) => InputSystem.Devices.Set(path, Vector2.zero);
        public static void Set(string path, Vector2 value) => InputSystem.Devices.Set(path, value);

        public static void Run(float seconds) => Step((int)Math.Round(seconds / FrameTime));

        /// <summary>Steps frames: FixedUpdate and physics, Update, Invoke, coroutines, LateUpdate, destroys, scene load.</summary>
        public static void Step(int frames = 1)
        {
            for (int n = 0; n < frames; n++)
            {
                frame++;
                float dt = FrameTime * Time.timeScale;
                time += dt; realtime += FrameTime; fixedTime += dt;
                // The number of fixed steps in one frame has no cap here, unlike Unity, which
                // limits them through Time.maximumDeltaTime.
                while (fixedTime >= Time.fixedDeltaTime - 1e-6)
                {
                    fixedTime -= Time.fixedDeltaTime;
                    inFixed = true;
                    Phase("FixedUpdate");
                    Physics2D.Simulate(Time.fixedDeltaTime);
                    inFixed = false;
                }
                Phase("Update");
                foreach (var i in invokes.Where(i => i.due <= time + 1e-6).OrderBy(i => i.due).ToList())
                {
                    if (!invokes.Contains(i)) continue;
                    if (i.repeat < 0f) invokes.Remove(i); else i.due += Math.Max(i.repeat, 1e-4);
                    if (!i.owner.destroyed) Call(i.owner, FindMethod(i.owner.GetType(), i.method));
                }
                foreach (var c in coroutines.ToList())
                    if (coroutines.Contains(c) && c.frame < frame && (c.realtime ? realtime : time) >= c.due - 1e-6) Advance(c);
                Phase("LateUpdate");
                foreach (var d in destroys.Where(d => d.due <= time + 1e-6).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
                foreach (var op in loads.ToList())
                {
                    // Progress climbs by a fixed 0.3 per frame up to 0.9, whatever the scene
                    // holds, unlike Unity, where it follows the actual loading.
                    if (op.progress < 0.9f) op.progress = Math.Min(0.9f, op.progress + 0.3f);
                    else if (op.allowSceneActivation) { loads.Remove(op); pendingScene = op.scene; op.progress = 1f; op.isDone = true; }
                }
                if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s); }
            }
        }

        /// <summary>Pending Starts run first, so a component made earlier in the frame starts before its first update.</summary>
        static void Phase(string message)
        {
            foreach (var mb in Behaviours()) if (!mb.started && mb.awoken) { mb.started = true; Send(mb, "Start"); }
            foreach (var mb in Behaviours()) if (mb.started) Send(mb, message);
        }

        internal static List<GameObject> Live() => objects.Where(g => g.Live).ToList();
        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList().Where(mb => !mb.destroyed && mb.isActiveAndEnabled);

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            return methods[(type, name)] = m;
        }
        internal static void Send(MonoBehaviour mb, string message, params object[] args) => Call(mb, FindMethod(mb.GetType(), message), args);
        internal static object Call(MonoBehaviour mb, MethodInfo m, params object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.frame = frame;
            c.realtime = c.routine.Current is WaitForSecondsRealtime;
            // Any other yielded value, such as a nested coroutine or WaitForFixedUpdate, waits
            // zero and resumes on the next frame, unlike Unity, which waits for it.
            double wait = c.routine.Current is WaitForSeconds w ? w.seconds : c.routine.Current is WaitForSecondsRealtime r ? r.seconds : 0;
            c.due = (c.realtime ? realtime : time) + wait;
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || building || mb.awoken || !c.gameObject.Live) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (building || !go.Live) return;
            foreach (var c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (nowActive && !mb.awoken) Wake(mb);
                else if (mb.awoken && mb.enabled) Send(mb, nowActive ? "OnEnable" : "OnDisable");
                if (!nowActive) mb.StopAllCoroutines();
            }
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToList()) Finish(c);
                go.transform.m_Parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                Finish(c);
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
            obj.OnDestroyed();
        }
        static void Finish(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && c.gameObject.Live)
            {
                if (mb.isActiveAndEnabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
            }
            invokes.RemoveAll(i => i.owner == (object)c);
            coroutines.RemoveAll(r => r.owner == (object)c);
            c.destroyed = true;
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyObject(source, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
            if (copy.activeInHierarchy)
                foreach (var go in map.Values.OfType<GameObject>().Where(g => g.activeInHierarchy).ToList())
                    foreach (var c in go.components.ToList()) Wake(c);
            return map[original];
        }
        static GameObject CopyObject(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfFlag = source.activeSelfFlag };
            copy.components.Clear();
            map[source] = copy;
            foreach (var c in source.components) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children)
            {
                var cc = CopyObject(child.gameObject, map);
                cc.transform.m_Parent = copy.transform;
                copy.transform.children.Add(cc.transform);
            }
            return copy;
        }
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || !Serializable(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(target, CopyValue(f.GetValue(source), map));
                }
        }
        /// <summary>
        /// Every value type counts as serializable here, so a custom struct without [Serializable]
        /// is still copied by Instantiate, unlike Unity, which leaves such a field at its default.
        /// </summary>
        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false);
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var c) ? c : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            if (value.GetType().IsValueType) return value;
            var clone = Activator.CreateInstance(value.GetType());
            CopyFields(value, clone, map);
            return clone;
        }
    }
}
