/*
 * Calls methods on components of this object when its Animator enters, stays in or leaves named
 * states. Reload scans every MonoBehaviour here by reflection for public instance methods tagged
 * StateEnterMethod, StateUpdateMethod or StateExitMethod, and groups them by the hash of the state
 * name. StateMachineUpdate compares each layer's current full-path hash with the one from its last
 * call. On a change it fires exit actions for the old state and enter actions for the new one, and
 * it fires update actions on every call. It runs itself each frame only when autoUpdate is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Linq;

namespace AnimatorStateMachineUtil
{
    public class AnimatorStateMachineUtil : MonoBehaviour
    {
        public bool autoUpdate;

            protected Animator animator;

            protected Lookup<int, Action> stateAction;
            protected Lookup<int, Action> stateActionEnter;
            protected Lookup<int, Action> stateActionExit;

            protected Dictionary<int, string> stateName;

            /// <summary>
            /// Holds the last seen full-path hash per animator layer. Awake sizes it from
            /// layerCount, with each entry starting at 0.
            /// </summary>
            protected int[] currentState;

            public Animator Animator { get { return animator; } }

            void Awake()
            {
                animator = GetComponent<Animator>();
                currentState = new int[animator.layerCount];
                Reload();
            }

            void Update()
            {
                // Without autoUpdate nothing fires until StateMachineUpdate is called from
                // elsewhere.
                if (autoUpdate) StateMachineUpdate();
            }

        void OnValidate()
        {
            // OnValidate runs in the editor when inspector values change. Reloading there rebuilds
            // the tables, but currentState is not resized.
            Reload();
        }

        public void StateMachineUpdate()
        {
            for (int i = 0; i < currentState.Length; ++i)
            {
                int before = currentState[i];
                // The hash must equal StringToHash of an attribute's string, so attributes need
                // the layer-qualified path such as "Base Layer.attack1down".
                int current = animator.GetCurrentAnimatorStateInfo(i).fullPathHash;
                if (before != current)
                {
                    // Exit actions run before enter actions. On the first call the stored 0
                    // differs from the real hash, so the enter actions of the starting state fire
                    // then.
                    if (stateActionExit.Contains(before))
                    {
                        foreach (var action in stateActionExit[before]) action();
                    }
                    if (stateActionEnter.Contains(current))
                    {
                        foreach (var action in stateActionEnter[current]) action();
                    }
                }
                // Update actions run on every call while in the state, including the call that
                // entered it.
                if (stateAction.Contains(current))
                {
                    foreach (var action in stateAction[current]) action();
                }
                currentState[i] = current;
            }
        }

            private void Reload()
            {
                stateName = new Dictionary<int, string>();

                var monoBehaviours = gameObject.GetComponents<MonoBehaviour>();

                var foundStateActionEnter = new List<StateMethod>();
                var foundStateActionExit = new List<StateMethod>();
                var foundStateAction = new List<StateMethod>();

                foreach (var component in monoBehaviours)
                {
                    if (component == null) continue;
                    var type = component.GetType();
                    // DeclaredOnly leaves out inherited methods, so a tagged method declared on a
                    // base class is not bound.
                    var methods = type.GetMethods(
                        System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod);
                    foreach (var method in methods)
                    {
                        object[] attrs = method.GetCustomAttributes(
                            typeof(StateUpdateMethod),
                            true);
                        foreach (StateUpdateMethod attr in attrs)
                        {
                            var args = method.GetParameters();
                            // Only parameterless methods are bound; a tagged method with
                            // parameters is silently skipped.
                            if (args.Length == 0)
                                foundStateAction.Add(BuildStateMethod(attr.state, method, component));
                        }

                        attrs = method.GetCustomAttributes(
                            typeof(StateEnterMethod),
                            true);
                        foreach (StateEnterMethod attr in attrs)
                        {
                            var args = method.GetParameters();
                            if (args.Length == 0)
                                foundStateActionEnter.Add(BuildStateMethod(attr.state, method, component));
                        }

                        attrs = method.GetCustomAttributes(
                            typeof(StateExitMethod),
                            true);
                        foreach (StateExitMethod attr in attrs)
                        {
                            var args = method.GetParameters();
                            if (args.Length == 0)
                                foundStateActionExit.Add(BuildStateMethod(attr.state, method, component));
                        }
                    }
                }
                // ToLookup returns a Lookup, which the cast relies on. A hash with no methods
                // simply makes Contains return false.
                this.stateAction = (Lookup<int, Action>)foundStateAction.ToLookup(p => p.stateHash, p => p.method);
                this.stateActionEnter = (Lookup<int, Action>)foundStateActionEnter.ToLookup(p => p.stateHash, p => p.method);
                this.stateActionExit = (Lookup<int, Action>)foundStateActionExit.ToLookup(p => p.stateHash, p => p.method);
            }

            StateMethod BuildStateMethod(string name, MethodInfo method, MonoBehaviour component)
            {
                var stateHash = Animator.StringToHash(name);

                // A duplicate state name writes the same hash and string again, so it does no
                // harm.
                stateName[stateHash] = name;
                return new StateMethod
                {
                    stateHash = stateHash,
                    method = () => method.Invoke(component, null)
                };
            }
    }

    /// <summary>
    /// AllowMultiple lets one method be tagged for several states, each adding its own entry.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class StateUpdateMethod : System.Attribute
    {
        public string state;
        public StateUpdateMethod(string state)
        {
            this.state = state;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class StateEnterMethod : System.Attribute
    {
        public string state;
        public StateEnterMethod(string state)
        {
            this.state = state;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = true)]
    public class StateExitMethod : System.Attribute
    {
        public string state;
        public StateExitMethod(string state)
        {
            this.state = state;
        }
    }

    public class StateMethod
    {
        public int stateHash;
        public Action method;
    }
}
