/*
 * One row of the legacy save list. It looks the item up by name in ModelsData.AllItems, shows its
 * icon scaled to 135 by 135, and shows a count label such as "x3".
 */
using Controllers.MainManagers;
using Models.Items;
using UnityEngine;

namespace UI.GameUi.GameDialogs.ConvertLegacySaveDialog
{
    public class ConvertLegacySaveListItem : MonoBehaviour
    {
        public UISprite ItemIcon;
        public UILabel ItemsCountLabel;

        public void Initialize(string itemName, int count)
        {
            // Indexing the dictionary throws KeyNotFoundException if the name is not in AllItems.
            ItemBase item = ModelsManager.ModelsData.AllItems[itemName];

            UiHelpScripts.GameHelper.SetSprite(ItemIcon, item.BaseProperties.Icon);
            UiHelpScripts.GameHelper.SetSpriteSizeByHeight(ItemIcon, 135, 135);

            ItemsCountLabel.text = "x" + count;
        }
    }
}
