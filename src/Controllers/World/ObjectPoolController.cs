using System.Collections.Generic;
using Controllers.World.Base;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// Keeps objects that the level gave back, by reference name, to be taken again instead of made anew.
    /// </summary>
    public class ObjectPoolController : MonoBehaviour
    {
        private readonly Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

        public void Initialize()
        {
            _pool.Clear();
        }

        /// <summary>
        /// A kept object of that name, or a new one from its prefab; active and told it was taken.
        /// </summary>
        public GameObject Pull(string referenceName, Transform parent)
        {
            GameObject go = _pool.TryGetValue(referenceName, out var kept) && kept.Count > 0
                ? kept.Pop()
                : AssetResourcesManager.InstantiateFromReference(referenceName, null, false);
            go.transform.SetParent(parent, false);
            go.SetActive(true);
            go.GetComponent<IPoolObject>()?.OnObjectGetFromPool();
            return go;
        }

        public void Push(string referenceName, GameObject go)
        {
            go.GetComponent<IPoolObject>()?.OnObjectPooled();
            go.SetActive(false);
            go.transform.SetParent(transform, false);
            if (!_pool.ContainsKey(referenceName))
            {
                _pool[referenceName] = new Stack<GameObject>();
            }
            _pool[referenceName].Push(go);
        }

        public void ClearAll()
        {
            foreach (var objects in _pool.Values)
            {
                foreach (var go in objects)
                {
                    Destroy(go);
                }
            }
            _pool.Clear();
        }
    }
}
