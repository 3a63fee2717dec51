using System.Collections.Generic;
using System.Linq;
using Controllers.GameScenesManagement;
using Models;
using Models.Items;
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
        private static Dictionary<string, ItemBase> _allItems;
        private static Dictionary<string, CustomPanelView> _customPanelViews;

        /// <summary>
        /// Every scene by its name.
        /// </summary>
        public static Dictionary<string, GameSceneData> ScenesData => _scenesData ??= Read<Dictionary<string, GameSceneData>>("Scenes");

        /// <summary>
        /// Every item kind under each of its names.
        /// </summary>
        public static Dictionary<string, ItemBase> AllItems => _allItems ??=
            Read<List<ItemBase>>("Items").SelectMany(item => item.Names.Select(name => (name, item))).ToDictionary(p => p.name, p => p.item);

        public static Dictionary<string, CustomPanelView> CustomPanelViews => _customPanelViews ??= Read<Dictionary<string, CustomPanelView>>("CustomPanelViews");

        public static T Read<T>(string dataName)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("Data/" + dataName).text);
        }
    }
}
