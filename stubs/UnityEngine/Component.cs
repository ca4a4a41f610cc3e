// Stands in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Component passes name, tag, transform and component lookups on to its GameObject.
    /// Behaviour.enabled sends OnEnable or OnDisable through Runtime only after the component is
    /// awoken on an active scene object. MonoBehaviour hands coroutines and Invoke timers to
    /// Runtime, which keys them by owner and method name.
    /// </summary>
    public class Component : Object
    {
        internal GameObject gameObjectField;
        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        public GameObject gameObject
        {
            get { return gameObjectField; }
        }

        public Transform transform
        {
            get { return gameObjectField.transform; }
        }

        public override string name
        {
            get { return gameObjectField.name; }
            set { gameObjectField.name = value; }
        }

        /// <summary>
        /// The tag can only be read here, unlike Unity, where Component.tag can also be set.
        /// </summary>
        public string tag
        {
            get { return gameObjectField.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObjectField.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObjectField.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            return gameObjectField.GetComponentInChildren(type, includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObjectField.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (value == enabledField)
                {
                    return;
                }
                enabledField = value;
                if (destroyed || gameObjectField == null || gameObjectField.asset || !awoken || !gameObjectField.activeInHierarchy)
                {
                    return;
                }
                if (value)
                {
                    Runtime.Enable(this);
                }
                else
                {
                    Runtime.Disable(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledField && enabledState && gameObjectField.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Runtime.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Runtime.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            Coroutine c = Runtime.StartCoroutine(this, routine);
            if (c != null)
            {
                c.method = methodName;
            }
            return c;
        }

        // Stops this behaviour's coroutines that were started by that name.
        public void StopCoroutine(string methodName)
        {
            Runtime.StopCoroutines(c => c.owner == this && c.method == methodName);
        }

        public void Invoke(string methodName, float time)
        {
            Runtime.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Runtime.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke(string methodName)
        {
            Runtime.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Runtime.invokes.Any(i => i.owner == this && i.method == methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    /// <summary>
    /// WaitForSeconds, WaitForEndOfFrame and Coroutine do not derive from YieldInstruction here,
    /// unlike Unity.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int steppedFrame = -1;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
