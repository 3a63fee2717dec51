/*
 * Fills one recipe row. It shows the icon of the recipe's first result item, adds one
 * RecipeItemIngredientView child per ingredient with its amount, and then asks the grid to re-lay
 * out.
 */
using Controllers;
using Controllers.MainManagers;
using Models;
using Models.Items;
using UnityEngine;

namespace UI.GameUi.Recipes
{
	public class RecipeItemController : MonoBehaviour
	{
		[SerializeField] private UISprite _resultItemIcon;
		[SerializeField] private UIGrid _recipeItemsGrid;
		
		public void ShowRecipe(ConversionRecipe recipe)
		{
			// The icon's height is read before the sprite swap and passed back to
			// SetSpriteSizeByHeight afterwards, so the new sprite is sized from the icon's earlier
			// height.
			var currentResultItemIconHeight = _resultItemIcon.height;
			UiHelpScripts.GameHelper.SetSprite(_resultItemIcon, GetMainItemProcessing(recipe).BaseProperties.Icon);
			UiHelpScripts.GameHelper.SetSpriteSizeByHeight(_resultItemIcon, currentResultItemIconHeight, currentResultItemIconHeight);
			
			foreach (var resource in recipe.Ingredients)
			{
				var itemUi = CreateIngredientItem();
				itemUi.SetItem(FactoryManager.ItemBasePool.GetItem(resource.Key), resource.Value);				
			}

			// Sets a flag so the grid repositions on its next update instead of immediately.
			_recipeItemsGrid.repositionNow = true;
		}

		private RecipeItemIngredientView CreateIngredientItem()
		{
			var go = AssetResourcesManager.AddChildFromReference(_recipeItemsGrid.gameObject, "RecipeItemIngredientView");
			return go.GetComponent<RecipeItemIngredientView>();
		}

		/// <summary>
		/// Returns the item for the first ResultItems entry, or ItemBaseNull for a null recipe or
		/// an empty result set. Any other result items are ignored.
		/// </summary>
		private ItemBase GetMainItemProcessing(ConversionRecipe recipe)
		{
			if (recipe != null)
			{
				foreach (var resource in recipe.ResultItems)
				{
					return FactoryManager.ItemBasePool.GetItem(resource.Key);
				}
			}

			return ItemBase.ItemBaseNull;
		}
	}
}
