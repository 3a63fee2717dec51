using GameManager.DataManager.Utilities;
using Models.Enums;
using UnityEngine;

namespace Controllers.MainManagers {
    /// <summary>
    /// Helpers the game logic runs when a level has loaded, and the offset that item amounts are stored with.
    /// </summary>
    public class GameUtilitiesManager {
        /// <summary>
        /// Drawn once for the run, so amounts stored with it read back while the game runs.
        /// </summary>
        public static readonly int RandomInt = new System.Random().Next(1, 100000);

        /// <summary>
        /// Only with LevelManager.EnableDebug on: reports whether the player and the managers of the level's
        /// content are there.
        /// </summary>
        public void RunTestsOnLevelWasLoaded() {
            LevelManager level = Controllers.GameManager.Instance.DataManager.MainGameLogic.LevelManager;
            if (!level.EnableDebug) {
                return;
            }
            Debug.Log("Level test " + level.SelectedScene.SceneName + ": player " + (level.Player != null ? "placed" : "missing"));
            foreach (LevelContentType contentType in System.Enum.GetValues(typeof(LevelContentType))) {
                if (level.SelectedScene.GetLevelContent(contentType) != null) {
                    bool present = contentType == LevelContentType.Terrain ? level.TerrainResourcesManager != null
                        : contentType == LevelContentType.Constructions ? level.PlayerConstructionsManager != null
                        : contentType == LevelContentType.PrePlacedBuilding ? level.PrePlacedBuildingsManager != null
                        : contentType == LevelContentType.Enviroment ? level.EnvironmentDirector != null
                        : level.VehicleSpawnController != null;
                    Debug.Log("Level test " + contentType + ": " + (present ? "ok" : "manager missing"));
                }
            }
        }

        /// <summary>
        /// The dialog lists and grants the items of an earlier version's save; it opens only when one is there.
        /// </summary>
        public void ShowConvertLegacySaveDialog() {
            if (LegacySaveConversion.HasLegacySave()) {
                Controllers.GameManager.Instance.DisplayManager.ShowDialogView("ConvertLegacySaveDialog", null);
            }
        }
    }
}
