// Stand-in for the Unity engine (UnityEngine): the player loop — lifecycle calls by reflection,
// coroutines, deferred destruction, scene switches and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static string ActiveScene = "Boot";

        private static List<GameObject> s_Objects = new List<GameObject>();
        private static List<Component> s_Components = new List<Component>();
        private static List<Component> s_PendingStart = new List<Component>();
        private static List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static List<Object> s_DestroyQueue = new List<Object>();
        internal static List<AsyncOperation> s_SceneLoads = new List<AsyncOperation>();
        internal static List<Action> s_Deferred = new List<Action>();
        internal static Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        private static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static float s_FixedAccum;

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static void Register(Component c)
        {
            s_Components.Add(c);
        }

        internal static List<GameObject> LiveObjects()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            return new List<GameObject>(s_Objects);
        }

        // ---- lifecycle ----

        private static MethodInfo FindMethod(Type type, string method)
        {
            string key = type.FullName + ":" + method;
            MethodInfo mi;
            if (s_Methods.TryGetValue(key, out mi)) return mi;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                mi = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (mi != null) break;
            }
            s_Methods[key] = mi;
            return mi;
        }

        internal static bool Has(Component c, string method)
        {
            return FindMethod(c.GetType(), method) != null;
        }

        internal static void Call(Component c, string method)
        {
            MethodInfo mi = FindMethod(c.GetType(), method);
            if (mi == null) return;
            try
            {
                IEnumerator routine = mi.Invoke(c, null) as IEnumerator;
                if (routine != null && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// A message with no receiver does nothing here, whereas Unity's SendMessage logs an error
        /// by default.
        /// </summary>
        internal static void SendMessage(GameObject go, string method)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Awoken && !c.m_Destroyed) Call(c, method);
            }
        }

        internal static void Activate(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.m_EnabledFlag && c.m_GameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.m_Enabled || b.m_Destroyed) return;
            b.m_Enabled = true;
            Call(b, "OnEnable");
            if (!b.m_Started && !s_PendingStart.Contains(b)) s_PendingStart.Add(b);
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_Enabled) return;
            b.m_Enabled = false;
            Call(b, "OnDisable");
        }

        internal static void OnActiveChanged(GameObject go, bool before)
        {
            bool now = go.activeInHierarchy;
            if (before == now) return;
            if (now) ActivateTree(go);
            else DeactivateTree(go);
        }

        private static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) Activate(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) ActivateTree(child.m_GameObject);
        }

        private static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null) Disable(b);
            }
            StopCoroutines(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DeactivateTree(child.m_GameObject);
        }

        // ---- destruction (deferred to the end of the frame, as in Unity) ----

        internal static void Destroy(Object obj)
        {
            if (obj == null || s_DestroyQueue.Contains(obj)) return;
            s_DestroyQueue.Add(obj);
        }

        private static void FlushDestroyQueue()
        {
            while (s_DestroyQueue.Count > 0)
            {
                Object obj = s_DestroyQueue[0];
                s_DestroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            // Destroying a Transform is silently ignored here; Unity logs an error instead.
            if (c != null && !(c is Transform)) DestroyComponent(c);
            else if (c == null) obj.m_Destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in go.m_Components.ToArray()) DestroyComponent(c);
            StopCoroutines(go);
            go.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed) return;
            Behaviour b = c as Behaviour;
            if (b != null) Disable(b);
            if (c.m_Awoken) Call(c, "OnDestroy");
            c.m_Destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) StopCoroutines(mb);
            s_Components.Remove(c);
            if (!(c is Transform)) c.m_GameObject.m_Components.Remove(c);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner == owner) co.m_Done = true;
            }
        }

        private static void StopCoroutines(GameObject go)
        {
            foreach (Coroutine co in s_Coroutines)
            {
                if (co.m_Owner.m_GameObject == go) co.m_Done = true;
            }
        }

        private static void Step(Coroutine co)
        {
            co.m_LastFrame = Time.frameCount;
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.m_Done = true;
                    return;
                }
                if (!moved)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0) co.m_Done = true;
                    continue;
                }
                object y = top.Current;
                IEnumerator nested = y as IEnumerator;
                if (nested != null)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = y;
                WaitForSeconds w = y as WaitForSeconds;
                if (w != null) co.m_WaitUntil = Time.time + w.m_Seconds;
                return;
            }
        }

        private static bool IsReady(Coroutine co)
        {
            object y = co.m_Wait;
            if (y == null) return true;
            if (y is WaitForSeconds) return Time.time >= co.m_WaitUntil;
            if (y is Coroutine) return ((Coroutine)y).m_Done;
            if (y is AsyncOperation) return ((AsyncOperation)y).isDone;
            if (y is CustomYieldInstruction) return !((CustomYieldInstruction)y).keepWaiting;
            // Any other yielded object, such as an end-of-frame or fixed-update wait, resumes at
            // the next frame's coroutine pass after Update; Unity resumes those at the end of the
            // same frame or after the fixed step.
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy) co.m_Done = true;
                if (co.m_Done || co.m_LastFrame == Time.frameCount) continue;
                if (IsReady(co)) Step(co);
            }
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- the frame ----

        private static void CallAll(string method)
        {
            foreach (Component c in s_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.m_Enabled && b.m_Started && !b.m_Destroyed && b.m_GameObject.activeInHierarchy && Has(b, method))
                {
                    Call(b, method);
                }
            }
        }

        internal static void Tick(float dt)
        {
            Time.BeginFrame(dt);
            Action[] deferred = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (Action a in deferred) a();
            Input.BeginFrame();

            foreach (Component c in s_PendingStart.ToArray())
            {
                s_PendingStart.Remove(c);
                Behaviour b = c as Behaviour;
                if (b == null || b.m_Started || b.m_Destroyed || !b.m_Enabled) continue;
                b.m_Started = true;
                Call(b, "Start");
            }

            s_FixedAccum += Time.deltaTime;
            // There is no cap on the steps per frame here, unlike Unity's maximum delta time, so
            // one large dt runs every fixed step it covers.
            while (s_FixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                s_FixedAccum -= Time.fixedDeltaTime;
                Time.s_InFixedStep = true;
                CallAll("FixedUpdate");
                Time.s_InFixedStep = false;
            }
            CallAll("Update");
            RunCoroutines();
            CallAll("LateUpdate");
            UpdateSceneLoads();
            // Called once per frame here; Unity calls OnGUI several times per frame, once per GUI
            // event.
            CallAll("OnGUI");
            FlushDestroyQueue();
        }

        // ---- scenes ----

        private static void UpdateSceneLoads()
        {
            foreach (AsyncOperation op in s_SceneLoads.ToArray())
            {
                if (op.m_Progress < 0.9f)
                {
                    // Fixed pacing instead of a real load: progress goes 0.3, 0.6 and 0.9 over
                    // three frames, and the switch happens on the first later frame that finds
                    // allowSceneActivation set.
                    op.m_Progress = Math.Min(0.9f, op.m_Progress + 0.3f);
                }
                else if (op.allowSceneActivation)
                {
                    s_SceneLoads.Remove(op);
                    SwitchScene(op.m_Scene);
                    op.m_Progress = 1f;
                    op.m_IsDone = true;
                }
            }
        }

        private static void SwitchScene(string scene)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Transform.m_Parent == null && !go.m_IsAsset && go.m_Scene != DontDestroyScene) DestroyNow(go);
            }
            ActiveScene = scene;
            Action build;
            if (s_SceneBuilders.TryGetValue(scene, out build)) build();
        }

        internal static void Reset(string scene)
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Transform.m_Parent == null) DestroyNow(go);
            }
            s_Objects.Clear();
            s_Components.Clear();
            s_PendingStart.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_SceneLoads.Clear();
            s_Deferred.Clear();
            s_SceneBuilders.Clear();
            s_FixedAccum = 0f;
            ActiveScene = scene;
        }

        // ---- RectTransform conversion ----

        internal static void MakeRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.m_Parent = old.m_Parent;
            rt.m_Children = old.m_Children;
            foreach (Transform child in rt.m_Children) child.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Transform = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
        }

        // ---- Instantiate: clones the tree; references inside it point at the clones ----

        private static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component) srcGo = ((Component)original).m_GameObject;
            // An Object that is neither a GameObject nor a Component comes back as the original
            // itself; Unity's Instantiate returns a new copy.
            if (srcGo == null) return original;

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> clones = new List<Component>();
            GameObject dst = CloneObject(srcGo, null, map, clones);
            dst.name = srcGo.name + "(Clone)";
            foreach (Component c in clones) RemapFields(c, map);
            if (position.HasValue) dst.m_Transform.localPosition = position.Value;
            if (rotation.HasValue) dst.m_Transform.localRotation = rotation.Value;
            ActivateTree(dst);
            return (Object)map[original];
        }

        private static GameObject CloneObject(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> clones)
        {
            GameObject dst = new GameObject(src.name);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.tag = src.tag;
            map[src] = dst;
            dst.m_Components.Clear();
            foreach (Component c in src.m_Components)
            {
                // MemberwiseClone copies every field, private non-serialized ones included, while
                // Unity's Instantiate copies only serialized fields.
                Component cc = (Component)s_MemberwiseClone.Invoke(c, null);
                cc.m_GameObject = dst;
                cc.m_Awoken = false;
                cc.m_Started = false;
                cc.m_Enabled = false;
                cc.m_Destroyed = false;
                map[c] = cc;
                dst.m_Components.Add(cc);
                Transform t = cc as Transform;
                if (t != null)
                {
                    dst.m_Transform = t;
                    t.m_Parent = parent;
                    t.m_Children = new List<Transform>();
                    if (parent != null) parent.m_Children.Add(t);
                }
                else
                {
                    Register(cc);
                    clones.Add(cc);
                }
            }
            foreach (Transform child in src.m_Transform.m_Children) CloneObject(child.m_GameObject, dst.m_Transform, map, clones);
            return dst;
        }

        private static void RemapFields(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.IsInitOnly) continue;
                    object v = f.GetValue(target);
                    object nv = Remap(v, map);
                    if (!ReferenceEquals(v, nv)) f.SetValue(target, nv);
                }
            }
        }

        private static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Delegate d = v as Delegate;
            if (d != null)
            {
                // A listener on an object of the tree calls the clone's object (Unity's persistent calls).
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    object target;
                    result = Delegate.Combine(result, one.Target != null && map.TryGetValue(one.Target, out target)
                        ? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one);
                }
                return result;
            }
            if (v is Object || v is string) return v;
            Type type = v.GetType();
            if (type.IsArray)
            {
                Array src = (Array)v;
                Array copy = (Array)src.Clone();
                map[v] = copy;
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(src.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList copy = (IList)Activator.CreateInstance(type);
                map[v] = copy;
                foreach (object item in src) copy.Add(Remap(item, map));
                return copy;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), true))
            {
                object copy = s_MemberwiseClone.Invoke(v, null);
                map[v] = copy;
                RemapFields(copy, map);
                return copy;
            }
            return v;
        }
    }
}
