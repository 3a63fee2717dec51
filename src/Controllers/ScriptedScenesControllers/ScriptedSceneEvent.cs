/*
 * Base class for a scripted scene step, found and keyed by EventId. Initialize must run before
 * StartEvent in subclasses that use the controller. Both virtual hooks do nothing by default.
 */
using UnityEngine;

namespace Controllers.ScriptedScenesControllers
{
    public class ScriptedSceneEvent : MonoBehaviour
    {
        public string EventId;
        
        protected ScriptedSceneController _scriptedSceneController;
        
        public System.Action OnEventFinished;
        
        public void Initialize(ScriptedSceneController scriptedSceneController)
        {
            _scriptedSceneController = scriptedSceneController;
        }

        public virtual void StartEvent()
        {
        }
        
        public virtual void SkipEvent()
        {
        }
    }
}
