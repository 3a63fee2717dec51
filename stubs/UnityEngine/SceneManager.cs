// Stand-in for Unity's scene loading: scenes are not written, so a load only advances over a few frames and swaps
// the root objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
            completed?.Invoke(this);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>
    /// A load advances its operation by 0.3 a frame up to 0.9; there it destroys the old
    /// scene's root objects that are not kept, raises sceneLoaded and sends OnLevelWasLoaded.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<string> _sceneNames = new List<string> { "Boot" };
        private static Scene _active = new Scene { name = "Boot", buildIndex = 0 };
        private static string _loading;
        private static AsyncOperation _operation;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            _loading = sceneName;
            _operation = new AsyncOperation();
            return _operation;
        }

        internal static void Advance()
        {
            if (_operation == null)
            {
                return;
            }
            _operation.progress = Mathf.Min(0.9f, _operation.progress + 0.3f);
            if (_operation.progress < 0.9f)
            {
                return;
            }
            foreach (var go in EngineLoop.RootObjects().Where(go => !go._keepOnLoad))
            {
                EngineLoop.DestroyNow(go);
            }
            if (!_sceneNames.Contains(_loading))
            {
                _sceneNames.Add(_loading);
            }
            _active = new Scene { name = _loading, buildIndex = _sceneNames.IndexOf(_loading) };
            var operation = _operation;
            _operation = null;
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
            EngineLoop.Broadcast("OnLevelWasLoaded", _active.buildIndex);
            operation.Complete();
        }

        internal static void Reset()
        {
            _active = new Scene { name = "Boot", buildIndex = 0 };
            _operation = null;
            sceneLoaded = null;
        }
    }
}
