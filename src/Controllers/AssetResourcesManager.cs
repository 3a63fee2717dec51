using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Controllers
{
    /// <summary>
    /// The one table of reference names to resource paths (prefabs and sounds), read once from
    /// Data/AssetReferences, and the helpers that create objects from it.
    /// </summary>
    public static class AssetResourcesManager
    {
        private static Dictionary<string, string> _references;

        private static Dictionary<string, string> _sounds;

        private static Dictionary<string, string> References => _references ??=
            JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("Data/AssetReferences").text);

        /// <summary>
        /// The table's entries whose path lies under "Sounds/".
        /// </summary>
        public static Dictionary<string, string> Sounds => _sounds ??=
            References.Where(pair => pair.Value.StartsWith("Sounds/")).ToDictionary(pair => pair.Key, pair => pair.Value);

        public static GameObject CreateEmptyGameObject(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }

        public static GameObject LoadPrefabFromReference(string referenceName)
        {
            return Resources.Load<GameObject>(References[referenceName]);
        }

        public static GameObject InstantiateFromReference(string referenceName, GameObject parent, bool worldPositionStays)
        {
            return Object.Instantiate(LoadPrefabFromReference(referenceName), parent == null ? null : parent.transform, worldPositionStays);
        }

        public static GameObject AddChildFromReference(GameObject parent, string referenceName)
        {
            return NGUITools.AddChild(parent, LoadPrefabFromReference(referenceName));
        }
    }
}
