// Stand-in for the Unity engine (UnityEngine): the object model — Object, GameObject, components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Models Object, GameObject and the component classes on plain fields, handing lifecycle,
    /// activation, destruction and cloning to Engine; a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        // A destroyed object compares equal to null, as in Unity.
        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            // A non-root object is handled through its root here; Unity warns when given a
            // non-root object.
            if (go != null) go.transform.root.gameObject.m_Scene = Engine.DontDestroyScene;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Scene;
        internal bool m_IsAsset;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Scene = Engine.ActiveScene;
            Engine.Register(this);
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform { get { return m_Transform; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            Engine.OnActiveChanged(this, before);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return m_Transform;
            if (type == typeof(RectTransform))
            {
                if (!(m_Transform is RectTransform)) Engine.MakeRectTransform(this);
                return m_Transform;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.Register(c);
            if (activeInHierarchy) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                Collect(child.m_GameObject, includeInactive, found);
            }
        }

        // Find and the tag look-ups see active objects only, as Unity's do. A name with '/' is a
        // path of parent names ending at the object ("/Main/X" starts at a root).
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && PathIs(go.m_Transform, name)) return go;
            }
            return null;
        }

        private static bool PathIs(Transform t, string path)
        {
            int cut = path.LastIndexOf('/');
            if (cut < 0) return t.m_GameObject.name == path;
            if (t.m_GameObject.name != path.Substring(cut + 1)) return false;
            if (cut == 0) return t.m_Parent == null;
            return t.m_Parent != null && PathIs(t.m_Parent, path.Substring(0, cut));
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                // An undefined tag just finds nothing here; Unity throws for a tag not defined in
                // the tag manager.
                if (go.activeInHierarchy && go.tag == tag) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.LiveObjects())
            {
                if (go.activeInHierarchy && go.tag == tag) found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Enabled;   // OnEnable has run and OnDisable has not

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name
        {
            get { return m_GameObject.name; }
            set { m_GameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool m_EnabledFlag = true;

        public bool enabled
        {
            get { return m_EnabledFlag; }
            set
            {
                if (value == m_EnabledFlag) return;
                m_EnabledFlag = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy && m_Awoken)
                {
                    if (value) Engine.Enable(this);
                    else Engine.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_EnabledFlag && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (!m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.m_Done = true;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal Type m_Type0;

        /// <summary>
        /// Takes only one required type; Unity's attribute also has constructors for two or three.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
