using System.Linq;
using Controllers;
using Models;
using UI.GameUi.Recipes;
using UnityEngine;
using static Controllers.MainManagers.ModelsManager;

namespace UI.GameUi.HUD
{
    /// <summary>
    /// The player's craft on the game screen: a row for each workbench recipe, and a click on it makes the recipe
    /// from the inventory.
    /// </summary>
    public class CraftPanel : GameScreenPanel
    {
        public UIGrid Grid;
        public GameObject CloseButton;

        private void Awake()
        {
            UIEventListener.Get(CloseButton).onClick = go => Hide();
            foreach (var recipe in ModelsData.ConversionRecipe.Values.Where(r => r.Types.Contains(ConversionRecipe.RecipeType.Workbench)))
            {
                GameObject row = AssetResourcesManager.AddChildFromReference(Grid.gameObject, "RecipeItem");
                row.GetComponent<RecipeItemController>().ShowRecipe(recipe);
                UIEventListener.Get(row).onClick = go => Craft(recipe);
            }
            Grid.Reposition();
        }

        /// <summary>
        /// The ingredients are taken and the results added, what does not fit into the inbox; with too few
        /// ingredients nothing changes and the log says so.
        /// </summary>
        private void Craft(ConversionRecipe recipe)
        {
            var player = Controllers.GameManager.Instance.DataManager.MainGameLogic.GlobalWorldController.PlayerController;
            if (recipe.Ingredients.Any(ingredient => player.Inventory.HasItemAmount(ingredient.Key) < ingredient.Value))
            {
                Controllers.GameManager.Instance.DataManager.MainGameLogic.LevelManager.Player.PlayerUiController.ShowLogText(Localization.Get("ui-not_enough_resources"));
                return;
            }
            foreach (var ingredient in recipe.Ingredients)
            {
                player.Inventory.RemoveItem(ingredient.Key, ingredient.Value);
            }
            player.InboxController.AddToInventory(recipe.ResultItems.ToDictionary(result => FactoryManager.ItemBasePool.GetItem(result.Key),
                result => player.Inventory.AddItem(FactoryManager.ItemBasePool.GetItem(result.Key), result.Value)));
        }
    }
}
