using System.Collections.Generic;
using System.Linq;
using Controllers.GameScenesManagement;
using Models;
using Models.Items;
using Models.MarketItems;
using Newtonsoft.Json;
using UnityEngine;

namespace Controllers.MainManagers {
    /// <summary>
    /// Holds the game's models.
    /// </summary>
    public static class ModelsManager {
        /// <summary>
        /// The game's static data, read once from the data files in Resources/Data.
        /// </summary>
        public static class ModelsData {
            private static Dictionary<string, GameSceneData> _scenesData;
            private static Dictionary<string, ItemBase> _allItems;
            private static Dictionary<string, CustomPanelView> _customPanelViews;
            private static LevelsData _levelsData;
            private static Dictionary<string, ConversionRecipe> _conversionRecipe;
            private static Dictionary<string, MarketItem> _marketItems;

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

            public static LevelsData LevelsData => _levelsData ??= Read<LevelsData>("Levels");

            /// <summary>
            /// Every conversion recipe by its name.
            /// </summary>
            public static Dictionary<string, ConversionRecipe> ConversionRecipe => _conversionRecipe ??= Read<Dictionary<string, ConversionRecipe>>("Recipes");

            public static Dictionary<string, MarketItem> MarketItems => _marketItems ??= Read<Dictionary<string, MarketItem>>("MarketItems");

            public static T Read<T>(string dataName) {
                return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("Data/" + dataName).text);
            }
        }
    }
}
