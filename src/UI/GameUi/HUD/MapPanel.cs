using System.Linq;
using UnityEngine;
using static Controllers.MainManagers.ModelsManager;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The global map on the game screen: its places, the one the player is in marked, and the places of the
    /// backpacks that the loaded scene shows.
    /// </summary>
    public class MapPanel : GameScreenPanel
    {
        public UILabel PlacesLabel;
        public UILabel BackpacksLabel;
        public GameObject CloseButton;

        private void Awake()
        {
            UIEventListener.Get(CloseButton).onClick = go => Hide();
        }

        private void OnEnable()
        {
            var world = Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController;
            string playerPlace = world.GetPlayerPlaceOnGlobalMap().SceneName;
            PlacesLabel.text = string.Join(", ", ModelsData.ScenesData.Values.Where(scene => scene.SceneType == Controllers.GameScenesManagement.GameSceneType.GameLevel)
                .Select(scene => scene.SceneName == playerPlace ? "[" + scene.SceneName + "]" : scene.SceneName));
            BackpacksLabel.text = string.Join(", ", world.GlobalMapView.LocalViews.Select(view => view.transform.position.ToString()));
        }
    }
}
