using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tools.FiniteStateMachine
{
    /// <summary>
    /// Runs one state at a time for a main object. Each state type is created once, gets the main object as its
    /// StateParams and is initialized once; a change exits the old state, reports the change, then enters the new.
    /// </summary>
    public class FiniteStateMachine
    {
        private readonly MonoBehaviour _mainObject;
        private readonly Dictionary<Type, FsmBaseState> _states = new Dictionary<Type, FsmBaseState>();
        private FsmBaseState _currentState;

        public event Action<FiniteStateMachine> OnStateChanged;

        public Type CurrentStateType => _currentState?.GetType();

        public FiniteStateMachine(MonoBehaviour mainObject)
        {
            _mainObject = mainObject;
        }

        /// <summary>
        /// Starts the machine. The base has no first state; a machine that has one overrides this.
        /// </summary>
        public virtual void Activate()
        {
        }

        /// <summary>
        /// OnStateChanged comes before Enter, so a state that goes on to another from its Enter is still reported.
        /// </summary>
        public void GoTo<T>() where T : FsmBaseState, new()
        {
            if (!_states.TryGetValue(typeof(T), out FsmBaseState state))
            {
                state = new T { StateParams = _mainObject, StateMachine = this };
                _states[typeof(T)] = state;
                state.Initialize();
            }
            _currentState?.Exit();
            _currentState = state;
            OnStateChanged?.Invoke(this);
            state.Enter();
        }
    }
}
