using System.Collections.Generic;
using System.Linq;
using Models.Enums;
using UnityEngine;

namespace Controllers.GameScenesManagement
{
    /// <summary>
    /// One scene's data: its name, type, the content a game level declares and where the player appears.
    /// </summary>
    public class GameSceneData
    {
        public string SceneName;
        public GameSceneType SceneType;
        public Vector3 RespawnPosition;
        public List<LevelContent> LevelContents = new List<LevelContent>();

        /// <summary>
        /// Null when the scene has no content of that type.
        /// </summary>
        public LevelContent GetLevelContent(LevelContentType contentType)
        {
            return LevelContents.FirstOrDefault(content => content.ContentType == contentType);
        }
    }
}
