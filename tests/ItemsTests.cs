/*
 * Tests items and their holders, resource respawn, the safe-place check, inventory stacking,
 * experience and levels, and death, often across a save and reload. Restart saves the running
 * game, resets the engine loop, starts a new game and runs 3.1 s so the level is loaded; objects
 * from before it must be fetched again, which is why the tests look zones up afresh and reassign
 * the game. Zone finds a zone by id across the resource and life-form aggregators.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Controllers.MainManagers;
using Controllers.World.Base;
using Controllers.World.Spawn;
using Models;
using Models.Items;
using Models.SaveModels;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

namespace Game.Tests
{
    public class ItemsTests : SceneTest
    {
        private static ItemBase Item(string name) => FactoryManager.ItemBasePool.GetItem(name);

        private static LevelManager Level(Controllers.GameManager game) => game.DataManager.MainGameLogic.LevelManager;

        private static SpawnZone Zone(Controllers.GameManager game, string zoneId)
        {
            var terrain = Level(game).TerrainResourcesManager;
            // First throws, failing the test, if no zone has the id.
            return terrain.ResourceSpawnZonesAgregator.Zones.Concat(terrain.BasicLifeFormsSpawnZonesAgregator.Zones).First(z => z.Data.ZoneId == zoneId);
        }

        private static Controllers.GameManager Restart()
        {
            Controllers.GameManager.Instance.DataManager.MainGameLogic.SaveLoadManager.SaveGame(false);
            EngineLoop.Reset();
            var game = StartGame();
            Run(3.1f);
            return game;
        }

        [Fact]
        public void ItemHoldersKeepAmountConditionAndTheirSave()
        {
            ItemBase wood = Item("log");
            // log and wood name the same item, and an unknown name gives ItemBaseNull instead of
            // null.
            Assert.Same(Item("wood"), wood);
            Assert.Same(ItemBase.ItemBaseNull, Item("unknown"));
            var holder = new ItemHolder(wood, 15, 0.5f);
            Assert.Equal(15, holder.Amount);
            // Condition is clamped into 0 to 1: 1.7 reads back as 1 and -2 as 0.
            holder.Condition = 1.7f;
            Assert.Equal(1f, holder.Condition);
            holder.Condition = -2f;
            Assert.Equal(0f, holder.Condition);

            ItemHolderSaveModel model = holder.GetModel();
            Assert.Equal(("wood", 15, 1f), (model.ItemName, model.Amount, model.Condition));
            // The reload runs under German culture to check that the saved time text reads back
            // the same under another culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var loaded = new ItemHolder(new ItemHolderSaveModel { ItemName = "log", Amount = 3, Condition = 0.4f, LastShowingTime = model.LastShowingTime });
            Assert.Equal((wood, 3, 0.4f, holder.LastShowingTime), (loaded.Item, loaded.Amount, loaded.Condition, loaded.LastShowingTime));
            // With no saved time the holder starts at the current time.
            Assert.InRange((DateTime.Now - new ItemHolder(new ItemHolderSaveModel { ItemName = "wood" }).LastShowingTime).TotalSeconds, -2, 2);

            // A wood stack holds 20: 15 held leaves room for 5, a different item gets 0, and the
            // empty holder takes a full 20.
            Assert.Equal(5, holder.GetFreeItemCapacity(wood));
            Assert.Equal(0, holder.GetFreeItemCapacity(Item("stone")));
            Assert.Equal(20, ItemHolder.ItemHolderNull.GetFreeItemCapacity(wood));
            Assert.Equal("ItemBaseNull", ItemHolder.ItemHolderNull.GetModel().ItemName);

            // The pistol wears 0.01 an hour.
            var pistol = new ItemHolder(new ItemHolderSaveModel { ItemName = "pistol", Amount = 1, Condition = 1f, LastShowingTime = DateTime.Now.AddHours(-10).ToString() });
            // Ten hours wear 0.1, leaving 0.9 with false returned; 200 hours wear 2, more than the
            // full condition, and the call returns true.
            Assert.False(pistol.UpdateConditionByTimeDiff());
            Assert.Equal(0.9f, pistol.Condition, 3);
            pistol = new ItemHolder(new ItemHolderSaveModel { ItemName = "pistol", Amount = 1, Condition = 1f, LastShowingTime = DateTime.Now.AddHours(-200).ToString() });
            Assert.True(pistol.UpdateConditionByTimeDiff());

            // The ammo count survives a round trip through the save model.
            var weapon = new FireWeaponItemHolder(new FireWeaponItemHolder(Item("pistol"), 1, 5).GetModel());
            Assert.Equal(5, weapon.AmmoAmount);
        }

        [Fact]
        public void HitResourceLeavesItsProductsAndComesBackAfterItsTimeAlsoAfterARestore()
        {
            var game = StartGameInLevel();
            SpawnZone pines = Zone(game, "pines");
            SpawnedHitableProducer tree = pines.Objects.First();
            Vector3 place = tree.transform.position;

            // The axe does 20, times 2.5; the tree has 100 hit points.
            tree.Hit(HitMessage.Create(null, Item("axe"), 2.5f));
            // Each hit takes 50, so the second one fells the tree.
            Assert.Equal(50f, tree.GetCurrentHp());
            tree.Hit(HitMessage.Create(null, Item("axe"), 2.5f));
            Assert.False(tree.IsAlive());
            // The felled tree leaves one ground item of 4 wood, is hidden, and the zone lists only
            // its other tree.
            var dropped = Level(game).ItemCreationManager.GroundItems.Single();
            Assert.Equal((Item("wood"), 4), (dropped.ItemHolder.Item, dropped.ItemHolder.Amount));
            Assert.False(tree.gameObject.activeSelf);
            Assert.Single(pines.Objects);

            // Time before the save and after the restore add up: 58 s after the restore the tree
            // is not yet back, 2 s later it stands alive at its old place.
            Run(60f);
            game = Restart();
            pines = Zone(game, "pines");
            Assert.Single(pines.Objects);
            Run(58f);
            Assert.Single(pines.Objects);
            Run(2f);
            Assert.Equal(2, pines.Objects.Count());
            Assert.Contains(pines.Objects, o => o.transform.position == place && o.IsAlive());
        }

        [Fact]
        public void LivePredatorNearThePlayerMakesThePlaceUnsafe()
        {
            var game = StartGameInLevel();
            var level = Level(game);
            Vector3 player = level.Player.CachedTransform.position;
            // Safe while nothing dangerous is near.
            Assert.True(level.IsPlayerInSafePlace());

            var wolf = Zone(game, "wolves").Objects.First();
            // A wolf 6 m away makes it unsafe; 14 m up but only 3 m across is still unsafe, so
            // height does not count; 9 m across is safe.
            wolf.transform.position = player + new Vector3(6f, 0f, 0f);
            Assert.False(level.IsPlayerInSafePlace());
            wolf.transform.position = player + new Vector3(0f, 14f, 3f);
            Assert.False(level.IsPlayerInSafePlace());
            wolf.transform.position = player + new Vector3(9f, 0f, 0f);
            Assert.True(level.IsPlayerInSafePlace());

            wolf.transform.position = player + new Vector3(3f, 0f, 0f);
            // The test expects this hit to kill the wolf, and a dead one no longer makes the place
            // unsafe.
            wolf.Hit(HitMessage.Create(null, Item("pistol"), 3f));
            Assert.True(level.IsPlayerInSafePlace());

            // A deer even 1 m away leaves the place safe.
            Zone(game, "deer").Objects.First().transform.position = player + Vector3.one;
            Assert.True(level.IsPlayerInSafePlace());
        }

        [Fact]
        public void InventoryFillsStacksFirstAndTheInboxKeepsGrantedItems()
        {
            var game = StartGameInLevel();
            var player = game.DataManager.MainGameLogic.GlobalWorldController.PlayerController;
            // AddItem returns 0 when everything fits; 25 wood fill slot 0 to 20 and put 5 in slot
            // 1, 3 stone take slot 2, and 10 more wood top slot 1 up to 15 instead of opening a
            // new stack.
            Assert.Equal(0, player.Inventory.AddItem(Item("wood"), 25));
            player.Inventory.AddItem(Item("stone"), 3);
            player.Inventory.AddItem(Item("wood"), 10);
            Assert.Equal(new[] { 20, 15, 3, 0 }, player.Inventory.Slots.Take(4).Select(s => s.ItemHolder.Amount));
            // Granted items go to the inbox and stay there across the restore; the inventory keeps
            // 20 + 15 = 35 wood.
            player.InboxController.AddToInventory(new Dictionary<ItemBase, int> { { Item("wood"), 3 }, { Item("stone"), 2 } });

            player = Restart().DataManager.MainGameLogic.GlobalWorldController.PlayerController;
            Assert.Equal((3, 2), (player.InboxController.Inventory.HasItemAmount("wood"), player.InboxController.Inventory.HasItemAmount("stone")));
            Assert.Equal(35, player.Inventory.HasItemAmount("wood"));
        }

        [Fact]
        public void ATreeAndAWolfBroughtDownGiveExperienceWhoseThresholdRaisesTheLevelWithItsRewardsAndAllIsSaved()
        {
            Start();
            var player = Player.GlobalPlayer;
            // Nineteen full stacks of stone crowd the inventory; with it this full the test
            // expects the level reward ammo in the inbox.
            player.Inventory.AddItem(Item("stone"), 19 * 20);
            // A pine 1.5 m ahead is felled by one attack, giving 10 experience at level 1 and its
            // wood.
            Zone(Game, "pines").Objects.First().transform.position = Player.CachedTransform.position + new Vector3(0f, 0f, 1.5f);
            Press("Attack");
            Run(1.3f);
            Assert.Equal((1, 10), (player.PlayerSkillsController.PlayerLevel, player.PlayerSkillsController.Experience));
            Player.PlayerEquipmentController.Equip(new FireWeaponItemHolder(Item("pistol"), 1, 3));
            // Shooting the wolf 10 m ahead gives enough experience for level 2, which opens the
            // level-up dialog.
            Zone(Game, "wolves").Objects.Single().transform.position = Player.CachedTransform.position + new Vector3(0f, 0f, 10f);
            Press("Attack");
            Run(1f);
            Assert.Equal("2", Object.FindObjectOfType<UI.GameUi.GameDialogs.LevelUpDialogView>().transform.Find("Level").GetComponent<UILabel>().text);
            Assert.Equal((10, 20), (player.Inventory.HasItemAmount("wood"), player.InboxController.Inventory.HasItemAmount("pistol_ammo")));

            // After the restore the level 2, 40 experience and 200 points are all still there.
            Game = Restart();
            var skills = Player.GlobalPlayer.PlayerSkillsController;
            Assert.Equal((2, 40, 200), (skills.PlayerLevel, skills.Experience, skills.Points));
        }

        [Fact]
        public void AWolfBitesThePlayerAtItsPaceAndAtNoHealthHisThingsStayInABackpackAndHeComesBackWhole()
        {
            Start();
            // A turret with 5 m range stands apart from the wolf, holding five rounds; target
            // settings 0 to 3 are each passed to its change handler.
            var turret = Add<Controllers.Mechanics.Turret.TurretController>("Turret");
            (turret.transform.position, turret.Range) = (new Vector3(12f, 0f, -4f), 5f);
            turret.AmmoInventory.AddItem(Item("pistol_ammo"), 5);
            Enumerable.Range(0, 4).ToList().ForEach(turret.OnTargetSettingsChangedAction);
            Player.GlobalPlayer.Inventory.AddItem(Item("wood"), 5);
            Player.CachedTransform.position = Zone(Game, "wolves").Objects.Single().transform.position + Vector3.right;
            // 1.5 s beside the wolf brings health down to 60, and moving away and restoring keeps
            // it at 60.
            Run(1.5f);
            Assert.Equal(60f, Player.GlobalPlayer.PlayerStatsController.Health);
            Player.CachedTransform.position += new Vector3(10f, 0f, 0f);
            Game = Restart();
            Assert.Equal(60f, Player.GlobalPlayer.PlayerStatsController.Health);

            Vector3 place = Zone(Game, "wolves").Objects.Single().transform.position + Vector3.right;
            // Three more seconds beside the wolf kill the player: he comes back at the turret's
            // spot with full health and no wood, and a backpack where he fell holds the 5 wood and
            // one other item.
            Player.CachedTransform.position = place;
            Run(3f);
            AssertNear(new Vector3(12f, 0f, -4f), Player.CachedTransform.position);
            Assert.Equal((100f, 0), (Player.GlobalPlayer.PlayerStatsController.Health, Player.GlobalPlayer.Inventory.HasItemAmount("wood")));
            AssertNear(place, Object.FindObjectOfType<Controllers.World.BackpackSceneView>().transform.position);
            Assert.Equal(new[] { 5, 1 }, Game.DataManager.MainGameLogic.GlobalWorldController.Backpacks.Single().Model.Items.Select(i => i.Amount));
            // OK closes the after-death dialog, and the turret has not used any of its rounds.
            Click(Object.FindObjectOfType<UI.GameUi.GameDialogs.UiAfterDeathDialog>(), "Ok");
            Run(0.5f);
            Assert.Null(Object.FindObjectOfType<UI.GameUi.GameDialogs.UiAfterDeathDialog>());
            Assert.Equal(5, turret.AmmoInventory.HasItemAmount("pistol_ammo"));
            // After another restore no weapon is equipped.
            Game = Restart();
            Assert.Null(Player.PlayerEquipmentController.EquippedWeapon);
        }
    }
}
