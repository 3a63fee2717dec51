using System.Collections.Generic;

namespace Models.StaticData
{
    /// <summary>
    /// The scenes a teleport can lead to.
    /// </summary>
    public enum SceneNames
    {
        MAIN_ISLAND_SCENE_NAME
    }

    public static class SceneNamesData
    {
        private static readonly Dictionary<SceneNames, string> Scenes = new Dictionary<SceneNames, string>
        {
            { SceneNames.MAIN_ISLAND_SCENE_NAME, "Forest" }
        };

        /// <summary>
        /// The name of the scene as the scenes data knows it.
        /// </summary>
        public static string GetSceneName(SceneNames sceneName)
        {
            return Scenes[sceneName];
        }
    }
}
