// Stands in for Unity's Animator: a parameter table, layer weights and the state behaviours the scene gives it
// (the host calls their state callbacks).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        UnscaledTime = 2
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public AnimatorUpdateMode updateMode { get; set; }

        public void AddBehaviour(StateMachineBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            return behaviours.OfType<T>().FirstOrDefault();
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            return behaviours.OfType<T>().ToArray();
        }

        T Get<T>(string name)
        {
            return parameters.TryGetValue(name, out object v) && v is T t ? t : default(T);
        }

        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// Stores a plain true that stays until set again, unlike Unity, where a transition that
        /// uses the trigger resets it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeights[layerIndex] = weight;
        }

        /// <summary>
        /// Always an empty array in this stub, unlike Unity, which gives the clips of the layer's
        /// current state.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }
    }

    public struct AnimatorStateInfo
    {
        readonly float normalizedTimeField;

        public AnimatorStateInfo(float normalizedTime)
        {
            normalizedTimeField = normalizedTime;
        }

        public float normalizedTime
        {
            get { return normalizedTimeField; }
        }
    }

    public struct AnimatorClipInfo
    {
    }

    /// <summary>
    /// Derives from Object here; Unity's StateMachineBehaviour derives from ScriptableObject.
    /// </summary>
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
        {
        }
    }
}
