/*
 * Dialog that lists conversion recipes. The public ShowRecipes keeps the recipes in
 * ModelsManager.ModelsData.ConversionRecipe whose Types include the requested type. The private
 * overload creates one RecipeItem child per recipe, links it to the scroll view and fills it, then
 * lays out the grid once and resets the scroll.
 */
using System.Collections.Generic;
using Controllers;
using Controllers.MainManagers;
using Models;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.Recipes
{
	public class UiRecipesListView : UiBaseDialogView
	{
		public GameObject CloseButton;

		public UIScrollView ScrollView;
		public UIGrid Grid;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			UIEventListener.Get(CloseButton).onClick += OnCloseButtonClicked;
		}

		public override void OnClose()
		{
			base.OnClose();
			// Removes the close handler added in OnInitialize.
			UIEventListener.Get(CloseButton).onClick -= OnCloseButtonClicked;
		}

		private void OnCloseButtonClicked(GameObject go)
		{
			Close();
		}

		public void ShowRecipes(ConversionRecipe.RecipeType recipeType)
		{
			var list = new List<ConversionRecipe>();
			
			foreach (var conversionRecipeForShow in ModelsManager.ModelsData.ConversionRecipe)
			{
				var recipeTypes = conversionRecipeForShow.Value.Types;
				// A recipe with several types appears in the list for each matching type.
				if (recipeTypes.Contains(recipeType))
				{
					list.Add(conversionRecipeForShow.Value);
				}
			}

			ShowRecipes(list);
		}

		private void ShowRecipes(List<ConversionRecipe> recipes)
		{
			foreach (var recipe in recipes)
			{
				var go = AssetResourcesManager.AddChildFromReference(Grid.gameObject, "RecipeItem");
				go.GetComponent<UIDragScrollView>().scrollView = ScrollView;
				var item = go.GetComponent<RecipeItemController>();
				item.ShowRecipe(recipe);
			}

			// The layout runs once, after every row exists, rather than once per row.
			Grid.Reposition();
			ScrollView.ResetPosition();
		}
	}
}
