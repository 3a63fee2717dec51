using System.Collections.Generic;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// Keeps objects that the level gave back, by name, to be taken again.
    /// </summary>
    public class ObjectPoolController : MonoBehaviour
    {
        private readonly Dictionary<string, Stack<GameObject>> _pool = new Dictionary<string, Stack<GameObject>>();

        public void Initialize()
        {
            _pool.Clear();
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
