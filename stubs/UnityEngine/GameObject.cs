// Stands in for Unity's GameObject: components, activation with the engine's callbacks, tags, layers, finding.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each GameObject starts with a Transform and is registered as live unless it is built in
    /// asset mode. SetActive and AddComponent send Awake, OnEnable or OnDisable through Runtime,
    /// but only for scene objects whose active-in-hierarchy state changes. Lookups skip destroyed
    /// components, and Find searches only live, active objects.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true;
        internal bool asset;
        internal bool dontDestroyOnLoad;
        Transform transformField;

        public GameObject(string name)
        {
            this.name = name;
            asset = Runtime.assetMode;
            transformField = new Transform();
            transformField.gameObjectField = this;
            components.Add(transformField);
            if (!asset)
            {
                Runtime.Register(this);
            }
        }

        public Transform transform
        {
            get { return transformField; }
        }

        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any integer is stored as the layer here, unlike Unity, which logs an error for values
        /// outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfField || destroyed)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelfField = value;
            if (asset)
            {
                return;
            }
            if (!wasActive && activeInHierarchy)
            {
                Runtime.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Runtime.Deactivate(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(r.m_Type0) == null)
                {
                    AddComponent(r.m_Type0);
                }
            }
            if (componentType == typeof(RectTransform))
            {
                if (transformField is RectTransform)
                {
                    return transformField;
                }
                var rect = new RectTransform();
                rect.gameObjectField = this;
                rect.TakeOver(transformField);
                components[components.IndexOf(transformField)] = rect;
                transformField = rect;
                return rect;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObjectField = this;
            components.Add(c);
            if (!asset && activeInHierarchy)
            {
                Runtime.AwakeAndEnable(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var found = new List<Component>();
            Collect(this, type, includeInactive, found);
            return found.ToArray();
        }

        static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.GetComponents(type));
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, type, includeInactive, found);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject go in Runtime.Live())
                {
                    if (go.transform.parent == null && go.name == parts[0] && go.activeInHierarchy)
                    {
                        Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                }
                return null;
            }
            return Runtime.Live().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Runtime.Live().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }
}
