// Stand-in for the Unity engine's player loop (not rebuilt here): the one world of objects, the
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy) found by name,
// coroutines, deferred Destroy, Instantiate, and the clicks and frames that the host and tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<string> guiLabels = new List<string>();
        internal static bool buildingAsset;
        static bool inFrame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The labels that GUI.Label drew in the last frame.</summary>
        public static IReadOnlyList<string> GuiLabels => guiLabels;

        /// <summary>Every live object, depth first, roots in the order they were made.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in roots.ToArray())
                foreach (var go in Walk(root)) yield return go;
        }

        internal static IEnumerable<GameObject> Walk(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Walk(child.gameObject)) yield return g;
        }

        internal static object Call(Component c, string method, params object[] args)
        {
            var type = c.GetType();
            if (!methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[(type, method)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { args.Length > 0 ? args[0] : null });
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown in a message leaves Call with its own stack trace and
                // escapes Frame, ending the rest of that frame; Unity logs such an exception and
                // goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void Attach(Component c)
        {
            if (c.gameObject.isAsset || !(c is Behaviour b)) return;
            behaviours.Add(b);
            UpdateState(b);
        }

        /// <summary>Runs Awake, OnEnable and OnDisable where a behaviour's active state has changed.</summary>
        internal static void UpdateState(Behaviour b)
        {
            if (b.destroyed || !(b is MonoBehaviour) || b.gameObject.isAsset) return;
            if (b.gameObject.activeInHierarchy && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool active = b.gameObject.activeInHierarchy;
            bool want = active && b.enabled;
            if (want && !b.live)
            {
                b.live = true;
                Call(b, "OnEnable");
            }
            else if (!want && b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            if (!active)
                foreach (var co in coroutines)
                    if (co.owner == b) co.stopped = true;
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var g in Walk(go).ToArray())
                foreach (var c in g.components.ToArray())
                    if (c is Behaviour b) UpdateState(b);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var all = Walk(go).ToList();
                var comps = all.SelectMany(g => g.components).ToList();
                foreach (var b in comps.OfType<Behaviour>().Where(b => b.live).ToList())
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                foreach (var b in comps.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(b, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                roots.Remove(go);
                foreach (var g in all) g.destroyed = true;
                foreach (var c in comps) Forget(c);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour m && m.awoken) Call(m, "OnDestroy");
                Forget(c);
            }
            else obj.destroyed = true;
        }

        /// <summary>Takes a component out of the world at once, with no messages.</summary>
        internal static void Forget(Component c)
        {
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            if (c is Behaviour b) behaviours.Remove(b);
            foreach (var co in coroutines)
                if (co.owner == c) co.stopped = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && co.routine == routine) co.stopped = true;
        }

        static void Step(Coroutine co)
        {
            if (!co.routine.MoveNext())
            {
                co.stopped = true;
                return;
            }
            // A coroutine started between frames (by a tap) belongs to the frame that follows.
            co.startFrame = inFrame ? Time.frameCount : Time.frameCount + 1;
            // Only WaitForSeconds is read: any other yielded value, a nested coroutine or
            // enumerator included, resumes the routine on the next frame, whereas Unity waits for
            // a yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        /// <summary>Runs one frame of <paramref name="seconds"/> (scaled by Time.timeScale).</summary>
        public static void Frame(float seconds = 1f / 60f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.frameCount++;
            inFrame = true;
            for (Behaviour b; (b = behaviours.FirstOrDefault(x => x.live && !x.started)) != null;)
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var message in new[] { "Update", "LateUpdate" })
                foreach (var b in behaviours.ToArray())
                    if (b.live && b.started) Call(b, message);
            // Coroutines resume here, after every LateUpdate; in Unity, routines waiting on null
            // or WaitForSeconds resume after Update and before LateUpdate.
            foreach (var co in coroutines.ToArray())
                if (!co.stopped && co.startFrame < Time.frameCount && Time.now >= co.resumeAt - 1e-6) Step(co);
            coroutines.RemoveAll(co => co.stopped);
            // OnGUI runs once per frame here; Unity calls it several times a frame, once per GUI
            // event such as layout and repaint.
            guiLabels.Clear();
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started) Call(b, "OnGUI");
            while (destroyQueue.Count > 0)
            {
                var next = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(next);
            }
            Input.buttonsDown.Clear();
            inFrame = false;
        }

        /// <summary>Clicks a button as a tap would: only when it is active, enabled, interactable and
        /// no CanvasGroup above it has interactable off. Returns whether the click went through.</summary>
        public static bool Click(Button button)
        {
            if (!CanClick(button)) return false;
            button.onClick.Invoke();
            return true;
        }

        public static bool CanClick(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable) return false;
            for (var t = button.transform; t != null; t = t.parent)
            {
                var group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return false;
            }
            return true;
        }

        /// <summary>The Button of the first active object called <paramref name="name"/>, or null.</summary>
        public static Button FindButton(string name) =>
            AllObjects().Where(g => g.activeInHierarchy && g.name == name).Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);

        /// <summary>Destroys everything at once (with OnDisable and OnDestroy), forgets the prefabs and
        /// clears PlayerPrefs, time, input and the stand-in services: a new, empty world for a test.</summary>
        public static void Reset()
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            guiLabels.Clear();
            Resources.prefabs.Clear();
            Resources.builders.Clear();
            PlayerPrefs.Clear();
            Time.now = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            Input.buttonsDown.Clear();
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Facebook.Unity.FB.IsInitialized = false;
            AppLovin.Reset();
            UnityEngine.Purchasing.UnityPurchasing.payNext = false;
        }

        internal static Object Clone(Object original)
        {
            if (original is Component comp)
            {
                var go = (GameObject)Clone(comp.gameObject);
                return go.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (!(original is GameObject src))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, Object>());
                return copy;
            }
            var map = new Dictionary<object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            bool wasBuilding = buildingAsset;
            buildingAsset = false;
            var clone = CloneTree(src, null, map, pairs);
            buildingAsset = wasBuilding;
            clone.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);
            foreach (var (from, to) in pairs)
                if (from is Behaviour fb)
                {
                    behaviours.Add((Behaviour)to);
                    ((Behaviour)to).enabled = fb.enabled;
                }
            foreach (var kv in map)
                if (kv.Key is GameObject s) ((GameObject)kv.Value).activeSelf = s.activeSelf;
            Refresh(clone);
            return clone;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.activeSelf = false;
            map[src] = go;
            if (parent != null) go.transform.SetParent(parent);
            foreach (var c in src.components)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    copy.gameObject = go;
                    go.components.Add(copy);
                }
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field of a game type is copied whatever its type, so a Dictionary,
                    // say, ends up shared by original and clone; Unity does not serialize such
                    // fields and leaves the clone its own initial value.
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || (!engine && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.IsInitOnly)))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Events.UnityEvent e:
                    var ev = (Events.UnityEvent)Activator.CreateInstance(e.GetType());
                    // Every listener is copied, ones added by AddListener at run time too; Unity's
                    // Instantiate copies only the persistent listeners set in the editor.
                    foreach (var l in e.listeners) ev.AddListener((Events.UnityAction)Remap(l, map));
                    return ev;
                case Delegate d:
                    // A delegate whose target lies in the copied tree is rebound to the clone's
                    // matching object; Unity does not serialize plain delegate fields, so there
                    // the clone keeps its own initial value.
                    return d.Target is Object target && map.TryGetValue(target, out var to) ? Delegate.CreateDelegate(d.GetType(), to, d.Method) : d;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Remap(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                default:
                    return value;
            }
        }
    }
}
