/*
 * Scene object for a backpack model. Using it calls the model's PickUp, and it listens to the
 * model's events so it can remove itself when told.
 */
using Controllers.Characters.PlayerControllers;
using Controllers.Map;
using Controllers.MainManagers.ModelViewEvent;
using Models.Interactive.Interfaces;
using UnityEngine;

namespace Controllers.World
{
    public class BackpackSceneView : MonoBehaviour, IBaseInteractive, IModelViewSubscriber
    {
        private GlobalBackpackController _model;

        public void SetModel(GlobalBackpackController dataModel)
        {
            // SetModel must be called before Use or before any message arrives.
            _model = dataModel;
            _model.ModelViewEventLink.Subscribe(this);
        }

        public bool Use(PlayerViewController pvc = null)
        {
            _model.PickUp();

            return true;
        }

        public void ManualDestroy()
        {
            // This unsubscribes first so the model no longer sends to this view. It then drops the
            // view from the global map's LocalViews before destroying the object.
            _model.ModelViewEventLink.Unsubscribe(this);
            GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.GlobalMapView.LocalViews.Remove(gameObject);
            Destroy(gameObject);
        }

        public void OnNewMessage(string type, object body = null)
        {
            switch (type)
            {
                    case "on_manual_destroy":
                    ManualDestroy();
                    break;
            }
        }
    }
}
