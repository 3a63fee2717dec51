using System;
using static Controllers.MainManagers.ModelsManager;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Controllers.GameScenesManagement
{
    /// <summary>
    /// Loads scenes by name, with the loader following each load, and tells when a load is complete, with the
    /// loaded scene's data.
    /// </summary>
    public class GameScenesManager : MonoBehaviour
    {
        public event Action<GameSceneData> OnSceneLoadComplete;

        public AsyncOperation LoadingAsyncOperation { get; private set; }

        public GameSceneData CurrentSceneData { get; private set; }

        public void Initialize()
        {
            CurrentSceneData = ModelsData.ScenesData["SceneLoading"];
        }

        public void LoadLevelOnAsync(string sceneName)
        {
            LoadingAsyncOperation = SceneManager.LoadSceneAsync(sceneName);
            GameManager.Instance.DisplayManager.SetLoaderContents(0f, "connection_to_server");
            LoadingAsyncOperation.completed += operation =>
            {
                CurrentSceneData = ModelsData.ScenesData[sceneName];
                OnSceneLoadComplete?.Invoke(CurrentSceneData);
            };
        }
    }
}
