// Stand-in for UnityEngine.GameObject (Unity engine API): components, hierarchy through its
// Transform, tags, layers and active state with Unity's Awake/OnEnable/OnDisable rules.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_Active = true;
        [NonSerialized] internal bool m_IsAsset;
        [NonSerialized] internal bool m_DontDestroy;
        [NonSerialized] internal string m_Tag = "Untagged";
        [NonSerialized] internal int m_Layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            m_Name = name;
            m_IsAsset = asset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!asset) Engine.AddRoot(this);
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag not defined
        /// in the project's tag list.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        /// <summary>
        /// Any int is stored as the layer here, unlike Unity, which rejects a layer outside 0 to 31
        /// with an error.
        /// </summary>
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        public bool activeSelf => m_Active;
        public bool activeInHierarchy => !m_IsAsset && !m_Destroyed && m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Always reports the active scene, unlike Unity, where an object reports the scene it
        /// belongs to, such as the DontDestroyOnLoad scene.
        /// </summary>
        public Scene scene => new Scene(SceneManager.GetActiveScene().name);
        public bool CompareTag(string t) => m_Tag == t;

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            bool now = activeInHierarchy;
            if (!was && now) Engine.Activate(this);
            else if (was && !now) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            Component c = AttachNew(type);
            if (activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        // Adds a component without running its messages (prefab building and cloning).
        internal Component AttachNew(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) m_Transform.BecomeRect();
                return m_Transform;
            }
            foreach (var req in Engine.RequiredComponents(type))
                if (GetComponent(req) == null) AttachNew(req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.InitSerializedDefaults(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type) => m_Components.FirstOrDefault(c => !c.m_Destroyed && c.GetType().Name == type);
        public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray();
        public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            Component c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform t in m_Transform.m_Children)
            {
                c = t.gameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            CollectInChildren(typeof(T), includeInactive, list);
            return list.ToArray();
        }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var list = new List<Component>();
            CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }
        void CollectInChildren<T>(Type type, bool includeInactive, List<T> list)
        {
            // Only the object's own active flag is checked, so a call on an active object under an
            // inactive parent still collects results, where Unity returns nothing unless
            // includeInactive is set.
            if (!includeInactive && !(m_Active && !m_Destroyed)) return;
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add((T)(object)c);
            foreach (Transform t in m_Transform.m_Children.ToArray())
                t.gameObject.CollectInChildren(type, includeInactive, list);
        }

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T));
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy && !m_IsAsset) continue;
                Component c = t.gameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            // A leading "/" anchors the path at a root object; otherwise the first segment may be
            // any active object with that name.
            string p = name.TrimStart('/');
            string[] parts = p.Split('/');
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[0]) continue;
                if (name.StartsWith("/") && go.transform.parent != null) continue;
                if (parts.Length == 1) return go;
                Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined simply gives null here, unlike Unity, which throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.AllGameObjects().FirstOrDefault(g => g.activeInHierarchy && g.m_Tag == tag);

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (activeInHierarchy) Engine.Deactivate(this);
            DestroyTree();
            m_Transform.SetParentRaw(null);
            Engine.RemoveRoot(this);
        }

        void DestroyTree()
        {
            foreach (Transform t in m_Transform.m_Children.ToArray()) t.gameObject.DestroyTree();
            foreach (Component c in m_Components.ToArray()) Engine.DestroyComponent(c, false);
            m_Destroyed = true;
        }
    }
}
