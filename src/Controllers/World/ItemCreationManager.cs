using System.Collections.Generic;
using Controllers.World.Base;
using UnityEngine;

namespace Controllers.World
{
    /// <summary>
    /// Puts items on the ground of the level and removes them with the level.
    /// </summary>
    public class ItemCreationManager : MonoBehaviour
    {
        public List<GroundItem> GroundItems { get; } = new List<GroundItem>();

        public void Initialize()
        {
        }

        /// <summary>
        /// Each stack lies on the ground around the position.
        /// </summary>
        public void DropItems(List<ItemHolder> items, Vector3 position)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var groundItem = AssetResourcesManager.CreateEmptyGameObject(items[i].Item.Names[0], transform).AddComponent<GroundItem>();
                groundItem.ItemHolder = items[i];
                groundItem.transform.position = position + Quaternion.Euler(0f, i * 60f, 0f) * Vector3.forward;
                GroundItems.Add(groundItem);
            }
        }

        public void RemoveItem(GroundItem groundItem)
        {
            GroundItems.Remove(groundItem);
            Destroy(groundItem.gameObject);
        }

        public void ManualDestroy()
        {
            Destroy(gameObject);
        }
    }
}
