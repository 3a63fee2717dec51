/*
 * Places a backpack view for each global backpack whose saved scene name matches the selected
 * scene. SpawnBagView instantiates the "Backpack" asset under this object, moves it to the saved
 * position, binds it to its controller and registers it with the global map view's local views.
 */
using System.Linq;
using UnityEngine;

namespace Controllers.World.Spawn
{
    /// <summary>
    /// Shows the player's backpacks that lie in the loaded scene.
    /// </summary>
    public class PlayerBagSpawnController : MonoBehaviour
    {
        public void Initialize()
        {
        }

        public void SpawnBagViewsOnSceneLoading()
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            string scene = gameLogic.LevelManager.SelectedScene.SceneName;
            foreach (var backpack in gameLogic.GlobalWorldController.Backpacks.Where(b => b.Model.SceneName == scene))
            {
                SpawnBagView(backpack);
            }
        }

        public void SpawnBagView(Map.GlobalBackpackController backpack)
        {
            var view = AssetResourcesManager.InstantiateFromReference("Backpack", gameObject, false).GetComponent<BackpackSceneView>();
            // Read as x, y, z at indexes 0 to 2.
            float[] position = backpack.Model.Position;
            view.transform.position = new Vector3(position[0], position[1], position[2]);
            view.SetModel(backpack);
            GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.GlobalMapView.LocalViews.Add(view.gameObject);
        }

        /// <summary>
        /// The views go with this object.
        /// </summary>
        public void ManualDestroy()
        {
            // The views were instantiated under this object, so destroying it removes them too.
            Destroy(gameObject);
        }
    }
}
