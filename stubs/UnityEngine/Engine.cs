// Stand-in for the Unity engine, host side: the frame loop, messages by reflection, object registry, cloning,
// destruction, scene loading, prefab registry and input. The game code cannot see this namespace's members
// by accident: nothing in UnityEngine exposes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityHost
{
    /// <summary>An animator controller as a table: for each value of one int parameter the clip it leads to.</summary>
    public class AnimatorTable : RuntimeAnimatorController
    {
        public string parameter;
        public string startClip;
        public readonly Dictionary<int, string> clips = new Dictionary<int, string>();
        public readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        /// <summary>Animation events: methods sent to the object's scripts when a clip starts.</summary>
        public readonly Dictionary<string, string[]> events = new Dictionary<string, string[]>();
        /// <summary>Clips that play to their end before going back to the start clip (Unity's exit time).</summary>
        public readonly HashSet<string> toEnd = new HashSet<string>();
        readonly Dictionary<string, AnimationClip> made = new Dictionary<string, AnimationClip>();

        public AnimatorTable Add(int value, string clip, float length)
        {
            clips[value] = clip;
            lengths[clip] = length;
            if (startClip == null) startClip = clip;
            return this;
        }
        internal AnimationClip Clip(string name)
        {
            if (name == null) return null;
            if (!made.TryGetValue(name, out AnimationClip c))
                made[name] = c = new AnimationClip { name = name, length = lengths.TryGetValue(name, out float l) ? l : 1f };
            return c;
        }
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static bool InFixedStep { get; private set; }
        public static string ResourcesRoot = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> Log = new List<string>();
        public static event Action AfterLateUpdate;
        public static event Action Resetting;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<UnityEngine.Object> doomed = new List<UnityEngine.Object>();
        static readonly List<(float due, UnityEngine.Object obj)> timedDoom = new List<(float, UnityEngine.Object)>();
        static readonly HashSet<GameObject> pendingDestroy = new HashSet<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static AsyncOperation pendingOp;
        static int buildingAssets, holdAwake;
        static float fixedAccum;
        public static string ActiveScene { get; private set; }

        internal static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        static readonly List<(KeyCode, bool)> keyQueue = new List<(KeyCode, bool)>();
        internal static Vector3 MousePosition;
        static GameObject pressed;

        // ---------- setup ----------
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            foreach (GameObject go in prefabs.Values) go.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); doomed.Clear(); timedDoom.Clear(); pendingDestroy.Clear();
            scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear();
            pendingScene = null; pendingOp = null; ActiveScene = null; buildingAssets = 0; holdAwake = 0; fixedAccum = 0;
            KeysHeld.Clear(); KeysDown.Clear(); KeysUp.Clear(); keyQueue.Clear(); pressed = null; MousePosition = Vector3.zero;
            Time.timeScale = 1f; Time.time = 0; Time.realtimeSinceStartup = 0;
            UnityEngine.Random.InitState(0);
            Physics2D.Reset();
            Errors.Clear(); Log.Clear();
            Resetting?.Invoke();
        }
        public static void SetSeed(int seed) { UnityEngine.Random.InitState(seed); }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path.Replace('\\', '/')] = build; }
        public static void LoadScene(string name) { RequestScene(name); }

        internal static GameObject Prefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go)) return go;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            buildingAssets++;
            try { go = build(); } finally { buildingAssets--; }
            prefabs[path] = go;
            return go;
        }

        internal static AsyncOperation RequestScene(string name)
        {
            pendingScene = name;
            pendingOp = new AsyncOperation();
            return pendingOp;
        }

        // ---------- registry ----------
        internal static void Register(GameObject go)
        {
            if (buildingAssets > 0) go.isAsset = true; else objects.Add(go);
        }
        internal static void RegisterComponent(Component c)
        {
            if (c.gameObject.isAsset) return;
            components.Add(c);
            if (holdAwake == 0 && c.gameObject.activeInHierarchy) Awaken(c.gameObject);
        }
        internal static Component[] LiveComponents() { return components.ToArray(); }
        public static IEnumerable<GameObject> Roots() { return objects.Where(o => !o.destroyed && o.transform.parent == null).ToList(); }

        /// <summary>Awake for every component of an active object (and its active children) not yet woken.</summary>
        internal static void Awaken(GameObject go)
        {
            if (holdAwake > 0 || go.isAsset || go.destroyed || pendingDestroy.Contains(go) || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken || c.destroyed) continue;
                c.awoken = true;
                if (pendingDestroy.Contains(go)) break;
                Invoke(c, "Awake");
            }
            foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
        }

        // ---------- find ----------
        internal static GameObject FindActive(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject root in Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                    if (parts.Length == 1) t = root.transform;
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        internal static GameObject FindTagged(string tag)
        {
            foreach (GameObject go in objects)
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
        internal static GameObject[] FindAllTagged(string tag)
        {
            return objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
        /// <summary>The object at a path from a root, active or not (for the host's commands). A part "Name[k]"
        /// picks the k-th (from 0) of several siblings with that name, as the host's `show` numbers them.</summary>
        public static GameObject FindPath(string path)
        {
            IEnumerable<Transform> level = Roots().Select(r => r.transform);
            Transform found = null;
            foreach (string part in path.Trim('/').Split('/'))
            {
                string name = part;
                int k = 0, open = part.LastIndexOf('[');
                if (part.EndsWith("]") && open > 0 && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out k)) name = part.Substring(0, open);
                found = level.Where(t => t.name == name).Skip(k).FirstOrDefault();
                if (found == null) return null;
                level = found.children;
            }
            return found?.gameObject;
        }
        // ---------- cloning ----------
        internal static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : UnityEngine.Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<UnityEngine.Object, UnityEngine.Object>();
            holdAwake++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) { copy.transform.parentRef = parent; parent.children.Add(copy.transform); }
                if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
            }
            finally { holdAwake--; }
            if (copy.activeInHierarchy) Awaken(copy);
            return original is GameObject ? copy as T : map[original] as T;
        }

        static GameObject CloneTree(GameObject src, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            var go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPos = src.transform.localPos; go.transform.localRot = src.transform.localRot; go.transform.localScl = src.transform.localScl;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentRef = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                bool stub = t.Assembly == typeof(UnityEngine.Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || !Copyable(f.FieldType)) continue;
                    if (!stub && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }
        static bool Copyable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)) return true;
            // Every struct is copied here, though Unity copies only [Serializable] ones; a field
            // of a custom class type is never copied, so the clone keeps its own initial value,
            // whereas Unity copies [Serializable] class fields.
            if (t.IsValueType) return true;
            if (t.IsArray) return Copyable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
            return false;
        }
        static object Remap(object v, Dictionary<UnityEngine.Object, UnityEngine.Object> map)
        {
            if (v is UnityEngine.Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(Remap(e, map));
                return copy;
            }
            return v;
        }

        // ---------- destruction ----------
        internal static void Destroy(UnityEngine.Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (t > 0) { timedDoom.Add((Time.time + t, obj)); return; }
            doomed.Add(obj);
            if (obj is GameObject go) MarkPending(go);
        }
        static void MarkPending(GameObject go)
        {
            pendingDestroy.Add(go);
            foreach (Transform c in go.transform.children) MarkPending(c.gameObject);
        }
        /// <summary>
        /// Destroying a Transform on its own is silently ignored here; Unity refuses it with an
        /// error message.
        /// </summary>
        static void DestroyNow(UnityEngine.Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.transform.parentRef != null) go.transform.parentRef.children.Remove(go.transform);
                go.transform.parentRef = null;
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }
        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
        static void EndOfFrameDestroy()
        {
            for (int i = timedDoom.Count - 1; i >= 0; i--)
                if (timedDoom[i].due <= Time.time) { doomed.Add(timedDoom[i].obj); timedDoom.RemoveAt(i); }
            foreach (UnityEngine.Object o in doomed.ToArray()) DestroyNow(o);
            doomed.Clear();
            pendingDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        // ---------- messages ----------
        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            methods[(type, name, args)] = m;
            return m;
        }
        static void Invoke(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Method(c.GetType(), name, args.Length);
            if (m == null) return;
            // A message method that returns IEnumerator, such as a coroutine Start, is only called
            // and its enumerator dropped, so none of its body runs; Unity runs an IEnumerator
            // Start as a coroutine.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { ReportError(c.GetType().Name + "." + name + ": " + e.InnerException); }
        }
        internal static void SendMessage(GameObject go, string name, params object[] args)
        {
            // An animation event that no component answers is dropped silently here; Unity logs an
            // error for an AnimationEvent without a receiver.
            foreach (Component c in go.components.ToArray())
                if (!c.destroyed) Invoke(c, name, args);
        }
        public static void ReportError(string message)
        {
            Errors.Add(message);
            Console.Error.WriteLine("[error] " + message);
        }

        internal static void StartCoroutine(Coroutine co)
        {
            try { if (co.routine.MoveNext()) coroutines.Add(co); else co.done = true; }
            catch (Exception e) { co.done = true; ReportError("coroutine: " + e); }
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy && !pendingDestroy.Contains(c.gameObject);
        }
        static void RunStarts()
        {
            while (true)
            {
                var due = components.Where(c => c is MonoBehaviour && c.awoken && !c.started && Runs(c)).ToList();
                if (due.Count == 0) return;
                foreach (Component c in due)
                {
                    if (c.started || !Runs(c)) continue;
                    c.started = true;
                    Invoke(c, "Start");
                }
            }
        }
        static void Broadcast(string name)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && c.started && Runs(c)) Invoke(c, name);
        }

        // ---------- the frame ----------
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }
        /// <summary>Steps frames for this many seconds of unscaled time.</summary>
        public static void Wait(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / FrameTime))); }

        static void Frame()
        {
            Time.realtimeSinceStartup += FrameTime;
            Time.time += FrameTime * Time.timeScale;
            foreach (var (key, down) in keyQueue)
            {
                if (down) { if (KeysHeld.Add(key)) KeysDown.Add(key); }
                else if (KeysHeld.Remove(key)) KeysUp.Add(key);
            }
            keyQueue.Clear();
            if (pendingScene != null) LoadPendingScene();
            RunStarts();
            fixedAccum += FrameTime * Time.timeScale;
            while (fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                InFixedStep = true;
                try
                {
                    Broadcast("FixedUpdate");
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                finally { InFixedStep = false; }
            }
            RunStarts();
            Broadcast("Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                try { if (!co.routine.MoveNext()) co.done = true; }
                catch (Exception e) { co.done = true; ReportError("coroutine: " + e); }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Component c in components.ToArray())
                if (c is Animator a && Runs(a)) a.Advance(Time.deltaTime);
            Broadcast("LateUpdate");
            try { AfterLateUpdate?.Invoke(); }
            catch (Exception e) { ReportError("tween: " + e); }
            EndOfFrameDestroy();
            KeysDown.Clear(); KeysUp.Clear();
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            AsyncOperation op = pendingOp;
            pendingScene = null; pendingOp = null;
            foreach (GameObject root in Roots())
                if (!root.keepOnLoad) DestroyNow(root);
            objects.RemoveAll(o => o.destroyed);
            components.RemoveAll(c => c.destroyed);
            int before = objects.Count;
            holdAwake++;
            try { if (scenes.TryGetValue(name, out Action build)) build(); else ReportError("no scene " + name); }
            finally { holdAwake--; }
            ActiveScene = name;
            foreach (GameObject go in objects.Skip(before).ToList())
                if (go.transform.parent == null) Awaken(go);
            op.isDone = true;
        }

        // ---------- input ----------
        public static void KeyDown(KeyCode key) { keyQueue.Add((key, true)); }
        public static void KeyUp(KeyCode key) { keyQueue.Add((key, false)); }

        /// <summary>What a pointer on this object reaches: nothing when it is inactive or its Graphic lets rays through.</summary>
        static bool Reaches(GameObject go)
        {
            // Only this object's own activity and Graphic are checked, not objects covering it,
            // whereas Unity's raycasters deliver the pointer to the topmost hit.
            if (go == null || !go.activeInHierarchy) return false;
            Graphic g = go.GetComponent<Graphic>();
            return g == null || g.raycastTarget;
        }
        static PointerEventData EventAt(GameObject go)
        {
            Camera cam = Camera.main;
            Vector3 screen = cam == null ? Vector3.zero : cam.WorldToScreenPoint(go.transform.position);
            MousePosition = new Vector3(screen.x, screen.y, 0);
            return new PointerEventData { position = MousePosition, pointerCurrentRaycast = new RaycastResult { gameObject = Reaches(go) ? go : null } };
        }
        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                var handlers = t.gameObject.components.Where(c => c is T && !c.destroyed && (!(c is Behaviour b) || b.enabled)).ToList();
                if (handlers.Count == 0) continue;
                foreach (Component c in handlers)
                {
                    try { call(c as T); }
                    catch (Exception e) { ReportError(c.GetType().Name + " pointer: " + e); }
                }
                return;
            }
        }
        public static bool Press(GameObject go)
        {
            if (!Reaches(go)) return false;
            pressed = go;
            PointerEventData data = EventAt(go);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            return true;
        }
        /// <summary>Letting go: the pressed object gets its pointer-up (and click) even if it stopped taking rays.</summary>
        public static bool Release(GameObject go)
        {
            if (pressed != go && !Reaches(go)) return false;
            PointerEventData data = EventAt(go);
            // Pointer-up goes to the released object even when another one was pressed; Unity's
            // event system sends it to the pressed object.
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(data));
            if (pressed == go) Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            pressed = null;
            return true;
        }
        public static bool Click(GameObject go) { return Press(go) && Release(go); }
        /// <summary>
        /// No drop handler is called on the target and no drag threshold applies, unlike Unity's
        /// event system, which sends OnDrop to the object under the pointer at release.
        /// </summary>
        public static bool Drag(GameObject go, GameObject target)
        {
            if (!Reaches(go)) return false;
            PointerEventData start = EventAt(go);
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(start));
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(start));
            PointerEventData over = EventAt(target);
            Send<IDragHandler>(go, h => h.OnDrag(over));
            over = EventAt(target);
            Send<IEndDragHandler>(go, h => h.OnEndDrag(over));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(over));
            return true;
        }
    }
}
