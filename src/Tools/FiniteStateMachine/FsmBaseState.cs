namespace Tools.FiniteStateMachine
{
    /// <summary>
    /// Base of a state: StateParams is the machine's main object; the hooks do nothing until overridden.
    /// </summary>
    public class FsmBaseState
    {
        public object StateParams { get; internal set; }

        internal FiniteStateMachine StateMachine { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Enter()
        {
        }

        public virtual void Exit()
        {
        }

        protected void GoTo<T>() where T : FsmBaseState, new()
        {
            StateMachine.GoTo<T>();
        }
    }
}
