// Stands in for Unity's UnityEngine.Object: names, Instantiate (deep tree copy), Destroy, Find, the null test of destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";

        /// <summary>
        /// Reading or setting the name of a destroyed object works here, unlike Unity, which throws
        /// a MissingReferenceException.
        /// </summary>
        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal Object MemberwiseCopy()
        {
            return (Object)MemberwiseClone();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, new Tuple<Vector3, Quaternion>(position, rotation));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Runtime.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            Runtime.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                // A child object, or a component on one, marks its root here. Unity only warns and
                // keeps nothing for objects that are not roots.
                go.transform.root.gameObject.dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Runtime.Live())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    found.Add(go);
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    // Instantiate: copies a whole object tree, remapping references inside it to the copies.
    static class Cloner
    {
        internal static Object Clone(Object original, Tuple<Vector3, Quaternion> pose)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (!(original is GameObject) && !(original is Component))
            {
                return original.MemberwiseCopy();
            }
            GameObject sourceRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root;
            using (Runtime.Building(true))
            {
                root = CopyTree(sourceRoot, map);
            }
            root.name = sourceRoot.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    CopyFields(src, (Component)pair.Value, map);
                }
            }
            Transform rt = root.transform;
            Transform st = sourceRoot.transform;
            if (pose == null)
            {
                rt.localPosition = st.position;
                rt.localRotation = st.rotation;
            }
            if (pose != null)
            {
                rt.position = pose.Item1;
                rt.rotation = pose.Item2;
            }
            Runtime.MarkScene(root);
            if (root.activeInHierarchy)
            {
                Runtime.Activate(root);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name);
            copy.tag = src.tag;
            copy.layer = src.layer;
            copy.activeSelfField = src.activeSelf;
            map[src] = copy;
            if (src.transform is RectTransform && !(copy.transform is RectTransform))
            {
                copy.AddComponent<RectTransform>();
            }
            Transform ct = copy.transform;
            ct.localPosition = src.transform.localPosition;
            ct.localRotation = src.transform.localRotation;
            ct.localScale = src.transform.localScale;
            map[src.transform] = ct;
            if (src.transform is RectTransform srt)
            {
                CopyDeclared(typeof(RectTransform), srt, ct, map);
            }
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component n = copy.components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? copy.AddComponent(c.GetType());
                map[c] = n;
                if (c is Behaviour b)
                {
                    ((Behaviour)n).enabledField = b.enabled;
                }
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.SetParent(ct, false);
            }
            return copy;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
            {
                CopyDeclared(t, src, dst, map);
            }
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
        }

        static void CopyDeclared(Type t, object src, object dst, Dictionary<Object, Object> map)
        {
            // All instance fields except delegates are copied here, including private and
            // non-serialized ones. Unity copies only serialized fields and leaves the rest at
            // their initial values.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
            {
                return v;
            }
            if (v is StateMachineBehaviour behaviour)
            {
                return behaviour.MemberwiseCopy();
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out Object m) ? m : v;
            }
            Type type = v.GetType();
            if (v is Array a)
            {
                Array na = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    na.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                }
                return na;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)v)
                {
                    nl.Add(CopyValue(e, map, depth + 1));
                }
                return nl;
            }
            // Dictionaries are copied here, unlike Unity, which does not serialize them, so an
            // instantiated copy there does not carry a dictionary's entries over.
            if (v is IDictionary d && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in d)
                {
                    nd[e.Key] = CopyValue(e.Value, map, depth + 1);
                }
                return nd;
            }
            if (!type.IsValueType && type.IsDefined(typeof(SerializableAttribute), false) && depth < 10 && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
            {
                object n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                    }
                }
                return n;
            }
            return v;
        }
    }
}
