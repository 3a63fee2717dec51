/*
 * Shows one ingredient: it sets the item's icon, resizes it from the icon's previous height so
 * different sprites keep one height, and writes the amount as plain text.
 */
using Models.Items;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.Recipes
{
	public class RecipeItemIngredientView : MonoBehaviour
	{
		[SerializeField] private UISprite _itemIcon;
		[SerializeField] private UILabel _itemAmount;

		public void SetItem(ItemBase item, int amount)
		{
			var currentItemIconHeight = _itemIcon.height;
			GameHelper.SetSprite(_itemIcon, item.BaseProperties.Icon);
			GameHelper.SetSpriteSizeByHeight(_itemIcon, currentItemIconHeight, currentItemIconHeight);
			_itemAmount.text = amount.ToString();
		}
	}
}
