/*
 * Shows one resource row: it looks up the item by resName in the ItemBase pool to get its icon and
 * sets the given title text unchanged.
 */
using Controllers;
using UnityEngine;

namespace UI.GameUi.Recipes
{
	public class BaseBuildingRecipeItem : MonoBehaviour
	{
		public UISprite Icon;
		public UILabel Title;

		public void ShowResource(string resName , string title)
		{
			var item = Models.FactoryManager.ItemBasePool.GetItem(resName);
			Title.text = title;
			UiHelpScripts.GameHelper.SetSprite(Icon , item.BaseProperties.Icon);
		}
	}
}
