using System;
using System.Collections.Generic;
using UI.UiHelpScripts;
using UnityEngine;

namespace Assets.resources.Prefabs.UI.Widgets.ChooseWidget
{
    /// <summary>
    /// A list of ids to choose one from: a button each; a click chooses that id and raises OnChoose.
    /// </summary>
    public class ChooseWidgetController : MonoBehaviour
    {
        public UIGrid ItemsGrid;

        public Action<string> OnChoose;

        public string SelectedItem { get; private set; }

        public void Initialize()
        {
            SelectedItem = null;
        }

        public void SetItems(List<string> items)
        {
            foreach (Transform child in ItemsGrid.transform)
            {
                Destroy(child.gameObject);
            }
            foreach (var item in items)
            {
                var button = Controllers.AssetResourcesManager.AddChildFromReference(ItemsGrid.gameObject, "ChooseWidgetItem").GetComponent<ButtonController>();
                button.ButtonId = item;
                button.Label.text = item;
                UIEventListener.Get(button.gameObject).onClick = go => Choose(go.GetComponent<ButtonController>().ButtonId);
            }
            ItemsGrid.Reposition();
        }

        /// <summary>
        /// Shows the id as chosen without raising OnChoose.
        /// </summary>
        public void ChooseAlreadySelectedItem(string item)
        {
            SelectedItem = item;
        }

        private void Choose(string item)
        {
            SelectedItem = item;
            OnChoose?.Invoke(item);
        }
    }
}
