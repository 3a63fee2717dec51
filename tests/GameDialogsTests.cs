/*
 * These tests check the in-game dialogs and windows: level-up rewards, legacy save conversion, the
 * help browser, recipe lists, and the market. Each test starts a game, either in a level or just
 * at the start screen. It opens a view through the display manager, a button press, or a world
 * interaction, then reads labels and sprites from the created objects and clicks their buttons.
 * The expected strings come from the game's item and reward data, so changing that data changes
 * these expectations.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Controllers.World;
using Models;
using UI.GameUi.GameDialogs;
using UI.GameUi.GameDialogs.ConvertLegacySaveDialog;
using UI.GameUi.GameWidgets;
using UI.GameUi.Market;
using UI.GameUi.Recipes;
using UI.UiHelpScripts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameDialogsTests : SceneTest
    {
        /// <summary>
        /// Builds the single-entry parameter dictionary that ShowDialogView takes.
        /// </summary>
        private static Dictionary<string, object> Params(string key, object value) => new Dictionary<string, object> { { key, value } };

        /// <summary>
        /// Reaches the map player controller through the data manager's main game logic and global
        /// world controller.
        /// </summary>
        private static Controllers.Map.PlayerController Player(Controllers.GameManager game) =>
            game.DataManager.MainGameLogic.GlobalWorldController.PlayerController;

        [Fact]
        public void LevelUpListsTheXpAndEachRewardItemWithTheHintOnlyForItems()
        {
            var game = StartGameInLevel();
            // For level 2 the XP reward is listed first, followed by each item reward with its
            // icon and count. The hint is shown because the rewards include items.
            var dialog = game.DisplayManager.ShowDialogView("LevelUpDialog", Params("new_level", 2));
            var rewards = dialog.GetComponentsInChildren<UiRewardWidget>();
            Assert.Equal("2", dialog.transform.Find("Level").GetComponent<UILabel>().text);
            Assert.Equal(new[] { "item_xp_point_icon 200", "icon_wood 10", "icon_pistol_ammo 20" }, rewards.Select(r => r.Icon.spriteName + " " + r.CountLabel.text));
            Assert.True(dialog.transform.Find("Hint").GetComponent<UILabel>().enabled);
            Click(dialog, "Ok");

            // Level 1 gives only the XP reward, so the hint label is disabled.
            dialog = game.DisplayManager.ShowDialogView("LevelUpDialog", Params("new_level", 1));
            Assert.Single(dialog.GetComponentsInChildren<UiRewardWidget>());
            Assert.False(dialog.transform.Find("Hint").GetComponent<UILabel>().enabled);
            // After one frame only the new dialog exists, so the one closed with Ok has been
            // destroyed by then.
            EngineLoop.Step(0.1f);
            Assert.Single(Object.FindObjectsOfType<LevelUpDialogView>());
        }

        [Fact]
        public void LegacySaveIsListedAndGrantedOnceWhenALevelLoads()
        {
            Directory.CreateDirectory(DataPath);
            // The line with an unknown item id is dropped, which is why only two list entries
            // appear below.
            File.WriteAllLines(Path.Combine(DataPath, "LegacyInventory.txt"), new[] { "wood 5", "unknown_id 3", "pistol_ammo 12" });
            var game = StartGameInLevel();
            var items = Object.FindObjectsOfType<ConvertLegacySaveListItem>();
            Assert.Equal(new[] { "x5", "x12" }, items.Select(i => i.ItemsCountLabel.text));
            Assert.Equal("icon_wood", items[0].ItemIcon.spriteName);
            var inbox = Player(game).InboxController.Inventory;
            // The converted items go to the inbox inventory, not the player's main inventory.
            Assert.Equal((5, 12), (inbox.HasItemAmount("wood"), inbox.HasItemAmount("pistol_ammo")));

            // Starting again with the same legacy file shows no dialog and leaves wood at 5, so
            // the grant is applied once and is not repeated.
            EngineLoop.Quit();
            EngineLoop.Reset();
            game = StartGameInLevel();
            Assert.Null(Object.FindObjectOfType<ConvertLegacySaveDialog>());
            Assert.Equal(5, Player(game).InboxController.Inventory.HasItemAmount("wood"));
        }

        [Fact]
        public void HelpButtonOpensTheHelpThatGoesDownToAnItemAndBackAndClosingRestoresTheScreen()
        {
            Start();
            // Opening help hides the game screen. The grid shows seven categories, starting with
            // resource mining, and there is no back button at the top level.
            Press("Help");
            var help = Object.FindObjectOfType<UiGameHelpView>();
            var categories = help.CategoryButtonsGrid.GetComponentsInChildren<ButtonController>();
            Assert.Equal((7, "Resource mining", false), (categories.Length, categories[0].Label.text, Screen.gameObject.activeSelf));
            Assert.False(help.BackButton.activeSelf);

            // Choosing a category swaps its grid for the category's item buttons and shows the
            // back button.
            Click(categories.First(b => b.ButtonId == "help_cat-car").gameObject);
            var items = help.CategoryItemsGrid.GetComponentsInChildren<ButtonController>();
            Assert.Equal(new[] { "help_car-common", "help_car-gasoline", "help_car-parts" }, items.Select(b => b.ButtonId));
            Assert.True(help.BackButton.activeSelf && !help.CategoryButtonsGrid.gameObject.activeSelf);
            // Opening an item places exactly one content object and hides the item list.
            Click(items[1].gameObject);
            Assert.Equal(1, help.ContentPlacer.transform.childCount);
            Assert.False(help.CategoryItemsGrid.gameObject.activeSelf);

            // The first back press removes the content, which disappears after a frame, and shows
            // the items again. The second press returns to the categories and hides back. Closing
            // the window brings the game screen back.
            Click(help.BackButton);
            EngineLoop.Step(0.1f);
            Assert.Equal(0, help.ContentPlacer.transform.childCount);
            Assert.True(help.CategoryItemsGrid.gameObject.activeSelf);
            Click(help.BackButton);
            Assert.True(help.CategoryButtonsGrid.gameObject.activeSelf && !help.BackButton.activeSelf);
            Click(help.CloseWindowButton);
            Assert.True(Screen.gameObject.activeSelf);
        }

        [Fact]
        public void RecipesOfATypeShowTheirResultAndIngredients()
        {
            var game = StartGameInLevel();
            var list = (UiRecipesListView)game.DisplayManager.ShowDialogView("RecipesListDialog");
            // Filtering by workbench type leaves two recipes. The first makes engine parts from 4
            // stone and 2 wood, with ingredients listed in that order.
            list.ShowRecipes(ConversionRecipe.RecipeType.Workbench);
            var recipes = list.Grid.GetComponentsInChildren<RecipeItemController>();
            Assert.Equal(2, recipes.Length);
            Assert.Equal("icon_engine_parts", recipes[0].transform.Find("Result").GetComponent<UISprite>().spriteName);
            Assert.Equal(new[] { "icon_stone 4", "icon_wood 2" }, recipes[0].GetComponentsInChildren<RecipeItemIngredientView>()
                .Select(v => v.transform.Find("Icon").GetComponent<UISprite>().spriteName + " " + v.transform.Find("Amount").GetComponent<UILabel>().text));

            var building = Object.Instantiate(Controllers.AssetResourcesManager.LoadPrefabFromReference("BaseBuildingRecipeItem")).GetComponent<BaseBuildingRecipeItem>();
            // The resource id becomes an icon sprite name, so wood gives icon_wood, and the second
            // argument becomes the title text.
            building.ShowResource("wood", "Wall");
            Assert.Equal(("icon_wood", "Wall"), (building.Icon.spriteName, building.Title.text));
        }

        [Fact]
        public void MarketShowsUnlockedItemsAndBuysAndSellsForCoins()
        {
            var game = StartGameInLevel();
            var market = Add<MarketController>("Market");
            // Placing the market at the player's position and turning on the use button is what
            // opens the market panel found next.
            market.transform.position = game.DataManager.MainGameLogic.LevelManager.Player.CachedTransform.position;
            game.DataManager.MainGameLogic.LevelManager.Player.WorldInteractionController.ChangeUseButtonState(true);
            var panel = Object.FindObjectOfType<MarketPanel>();
            // Passing true also returns inactive rows, so all four rows are read. The buy tab
            // shows the first three and the sell tab shows only the fourth.
            var rows = panel.MainGrid.GetComponentsInChildren<MarketItemController>(true);
            Assert.Equal(new[] { "4", "2", "3", "3" }, rows.Select(r => r.Price.text));
            Assert.Equal(new[] { true, true, true, false }, rows.Select(r => r.gameObject.activeSelf));
            Assert.Equal("button_flat_1", panel.BuyCategoryBackground.spriteName);
            Click(panel.SellCategoryButton);
            Assert.Equal(new[] { false, false, false, true }, rows.Select(r => r.gameObject.activeSelf));
            Click(panel.BuyCategoryButton);

            var money = game.DataManager.ShopManager.GameMoney;
            var inventory = Player(game).Inventory;
            // With 6 coins and a price of 4, the first click buys one wood, leaving 2 coins. The
            // second click buys nothing because 2 is less than 4.
            money.Coins = 6;
            Click(rows[0].gameObject);
            Click(rows[0].gameObject);
            Assert.Equal((2, 1), (money.Coins, inventory.HasItemAmount("wood")));

            // Selling one of the two raw meat at price 3 takes coins from 2 to 5 and leaves one
            // meat.
            inventory.AddItem(FactoryManager.ItemBasePool.GetItem("raw_meat"), 2);
            Click(panel.SellCategoryButton);
            Click(rows[3].gameObject);
            Assert.Equal((5, 1), (money.Coins, inventory.HasItemAmount("raw_meat")));
        }
    }
}
