using Controllers.MainManagers.ModelViewEvent;

namespace Models.Interactive.Interfaces
{
    /// <summary>
    /// An object that runs a piece of work when started, tells its views of its progress and reports its status.
    /// </summary>
    public interface IStartable
    {
        void StartAction();

        ModelViewEventLink GetModelViewEventLink();

        WorkStatus GetWorkStatus();
    }

    /// <summary>
    /// Whether the work runs, and how far it is (0..1).
    /// </summary>
    public class WorkStatus
    {
        public bool OnProgress;
        public float Progress;
    }
}
