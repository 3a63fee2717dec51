using System.Collections.Generic;
using Controllers.GameScenesManagement;
using Newtonsoft.Json;
using UnityEngine;

namespace Controllers.MainManagers.ModelsManager
{
    /// <summary>
    /// The game's static data, read once from the data files in Resources/Data.
    /// </summary>
    public static class ModelsData
    {
        private static Dictionary<string, GameSceneData> _scenesData;

        /// <summary>
        /// Every scene by its name.
        /// </summary>
        public static Dictionary<string, GameSceneData> ScenesData => _scenesData ??= Read<Dictionary<string, GameSceneData>>("Scenes");

        public static T Read<T>(string dataName)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("Data/" + dataName).text);
        }
    }
}
