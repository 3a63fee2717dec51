using System.IO;
using Controllers.GameScenesManagement;
using Models.SaveModels;
using Newtonsoft.Json;
using UnityEngine;

namespace Controllers.Save
{
    /// <summary>
    /// Keeps the save model and writes it as one JSON file under the persistent data path.
    /// </summary>
    public class SaveLoadManager : MonoBehaviour
    {
        private SaveModel _saveModel = new SaveModel();

        private static string SavePath => Path.Combine(Application.persistentDataPath, "save.json");

        public void Initialize()
        {
            _saveModel = new SaveModel();
        }

        /// <summary>
        /// Reads the file; without one the save is empty.
        /// </summary>
        public SaveModel GetInitialSavedGameData()
        {
            _saveModel = File.Exists(SavePath) ? JsonConvert.DeserializeObject<SaveModel>(File.ReadAllText(SavePath)) : new SaveModel();
            return _saveModel;
        }

        public SaveModel GetCurrentSaveModel()
        {
            return _saveModel;
        }

        public void ClearSaveModel()
        {
            File.Delete(SavePath);
            _saveModel = new SaveModel();
        }

        /// <summary>
        /// Takes the global world and, in a game level, the level with the player's place into the model and writes
        /// the file at once; no caller asks for a background write.
        /// </summary>
        public void SaveGame(bool isAsync)
        {
            var gameLogic = GameManager.Instance.DataManager.MainGameLogic;
            _saveModel.GlobalWorld = gameLogic.GlobalWorldController.GetModel();
            if (gameLogic.LevelManager.SelectedScene.SceneType == GameSceneType.GameLevel)
            {
                SceneSaveModel sceneSaveModel = gameLogic.LevelManager.GetModel();
                Vector3 place = gameLogic.LevelManager.Player.CachedTransform.position;
                sceneSaveModel.PlayerPosition = new[] { place.x, place.y, place.z };
                _saveModel.AllScenesSaveModel.ScenesData[sceneSaveModel.SceneName] = sceneSaveModel;
            }
            _saveModel.IsEmpty = false;
            File.WriteAllText(SavePath, JsonConvert.SerializeObject(_saveModel, Formatting.Indented));
        }
    }
}
