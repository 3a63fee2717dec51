/*
 * Dialog that lists the items recovered from a legacy save and grants them to the player. On
 * initialize it asks LegacySaveConversion for a map of item name to count and looks each name up
 * in the item pool. For each item found, it spawns one list row and records the item with its
 * count in a dictionary, which goes to the player's inbox in a single AddToInventory call. Names
 * that resolve to ItemBaseNull are left out of both the list and the grant.
 */
using GameManager.DataManager.Utilities;
using System.Collections.Generic;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.GameDialogs.ConvertLegacySaveDialog
{
    public class ConvertLegacySaveDialog : UiBaseDialogView
    {
        /// <summary>
        /// The close button.
        /// </summary>
        public GameObject CloseButton;

        /// <summary>
        /// The list view container.
        /// </summary>
        public Transform ListViewContainer;

        private GameObject _listItemPrefab;

        /// <summary>
        /// Raises the initialize event.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(CloseButton).onClick += OnCloseButtonClicked;

            // The row prefab is loaded once and reused by every Instantiate call below.
            _listItemPrefab = Controllers.AssetResourcesManager.LoadPrefabFromReference("ConvertLegacySaveListItem");

            Dictionary<string, int> convertedItems = LegacySaveConversion.ScanAndReturnLegacySaveItems();
            Dictionary<Models.Items.ItemBase, int> convertedItemsDictionary = new Dictionary<Models.Items.ItemBase, int>();

            foreach (KeyValuePair<string, int> convertedItem in convertedItems)
            {

                Models.Items.ItemBase item = Models.FactoryManager.ItemBasePool.GetItem(convertedItem.Key);

                // Only items found in the pool count. For example, a scan of {a:3, b:2} where b is
                // unknown gives one row and grants a x3.
                if (item != Models.Items.ItemBase.ItemBaseNull)
                {
					convertedItemsDictionary.Add(item, convertedItem.Value);
					
                    var itemGameObject = Instantiate(_listItemPrefab, ListViewContainer);
					
                    ConvertLegacySaveListItem convertLegacySaveListItem = itemGameObject.GetComponent<ConvertLegacySaveListItem>();

                    if (convertLegacySaveListItem != null)
                    {
                        // The row receives the raw name and count, not the ItemBase, and looks the
                        // item up itself.
                        convertLegacySaveListItem.Initialize(convertedItem.Key, convertedItem.Value);
                    }
                }
            }

            // The items are added during initialization, before the player presses close, and the
            // call is made even when the dictionary is empty.
            GameManager.DataManager.MainGameLogic.GlobalWorldController.PlayerController.InboxController.AddToInventory(convertedItemsDictionary);
        }

        /// <summary>
        /// Ons the close button clicked.
        /// </summary>
        /// <param name="go">Go.</param>
        private void OnCloseButtonClicked(GameObject go)
        {
            Close();
        }
    }
}
