/*
 * Plays the player in the loaded Forest level through the game screen's buttons, touches and
 * game-pad axes, stepping the frame loop between inputs. Each test starts the game fresh through
 * Start, which fills Game, then reaches the player, inventory, equipment and level managers
 * through Game.DataManager. Movement is checked by distances over timed runs and combat by the
 * target's hit points and the weapon's ammo. Panels are checked by which game objects are active;
 * the backpack test also quits and restarts the loop to see its state come back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Controllers.Characters.PlayerControllers;
using Controllers.Map;
using Controllers.World;
using Controllers.World.Base;
using Controllers.World.Spawn;
using Models;
using Models.Items;
using Models.SaveModels;
using Newtonsoft.Json;
using UI.GameUi.GameDialogs;
using UI.GameUi.GameInventory;
using UI.GameUi.GameWidgets;
using UI.GameUi.HUD;
using UI.GameUi.Market;
using UI.GameUi.Recipes;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : SceneTest
    {
        /// <summary>
        /// Valid only after Start has set Game.
        /// </summary>
        private Vector3 Position => Player.CachedTransform.position;

        /// <summary>
        /// Looks up an item definition by name from the factory pool; every holder built in these
        /// tests starts from one.
        /// </summary>
        private static ItemBase Item(string name) => FactoryManager.ItemBasePool.GetItem(name);

        [Fact]
        public void LeftHalfDragMovesAndRunsForwardSidewaysSlowerAndNotFromTheBottom()
        {
            Start();
            Vector3 start = Position;
            // Each Touch call is one frame; a 100 px upward drag on the left half keeps the player
            // running forward.
            Touch(200, 400, TouchPhase.Began);
            Touch(200, 500, TouchPhase.Moved);
            Run(1f);
            Assert.True(Player.PlayerMovementController.IsRunning);
            // One second of running is expected to cover 7.5 to 8.5 units forward.
            Assert.InRange(Position.z - start.z, 7.5f, 8.5f);
            Touch(200, 500, TouchPhase.Ended);
            start = Position;
            // After the finger lifts, half a second passes with no movement and the run ends.
            Run(0.5f);
            AssertNear(start, Position);
            Assert.False(Player.PlayerMovementController.IsRunning);

            Touch(200, 400, TouchPhase.Began);
            Touch(300, 400, TouchPhase.Moved);
            Run(1f);
            // The same 100 px drag sideways moves only about 1 unit in a second, far slower than
            // forward.
            Assert.InRange(Position.x - start.x, 0.9f, 1.1f);
            Touch(300, 400, TouchPhase.Ended);

            start = Position;
            // A drag that starts low on the screen, at y = 100, is expected not to move the player
            // at all.
            Touch(200, 100, TouchPhase.Began);
            Touch(200, 200, TouchPhase.Moved);
            Run(0.5f);
            AssertNear(start, Position);
        }

        [Fact]
        public void RightHalfDragTurnsByTheDragOverThreeInches()
        {
            Start();
            // Finger id 1 on the right side of the screen drives turning, not walking.
            Touch(1000, 300, TouchPhase.Began, 1);
            Touch(1096, 300, TouchPhase.Moved, 1);
            // 96 px of 3 x 160 dpi is a fifth of a turn.
            Assert.Equal(72f, Player.CachedTransform.eulerAngles.y, 2);
        }

        [Fact]
        public void GamePadLeftStickMovesUntilReleasedAndRightStickTurns()
        {
            Start();
            Vector3 start = Position;
            // Thirty frames of 1/30 s make one second with both sticks set on every frame.
            for (int i = 0; i < 30; i++)
            {
                Input.SetAxis("Vertical", 1f);
                Input.SetAxis("RightHorizontal", 0.25f);
                EngineLoop.Step(1f / 30f);
            }
            // A quarter tilt for a second is a quarter turn; the full push walks on as the turn goes.
            Assert.Equal(90f, Player.CachedTransform.eulerAngles.y, 2);
            // If the speed is about 8 units per second, as in the touch test, a steady quarter
            // turn per second traces a quarter circle of radius 8 / (π/2) ≈ 5.1, which this range
            // brackets.
            Assert.InRange(Position.x - start.x, 5f, 5.5f);
            start = Position;
            // No axis is set during this half second, and the position must stay put.
            Run(0.5f);
            AssertNear(start, Position);
        }

        [Fact]
        public void JumpRunAndFullLockFollowTheirRules()
        {
            Start();
            var movement = Player.PlayerMovementController;
            // The second press comes 0.2 s into the first jump; the next frame must still lift the
            // player 0.1 to 0.3 units.
            Press("Jump");
            Run(0.2f);
            float y = Position.y;
            Press("Jump");
            EngineLoop.Step(1f / 30f);
            Assert.InRange(Position.y - y, 0.1f, 0.3f);

            // In water mode the run button is expected to be ignored; leaving water mode lets the
            // same press start running.
            movement.InWaterMode = true;
            Press("Run");
            Assert.False(movement.IsRunning);
            movement.InWaterMode = false;
            Press("Run");
            Assert.True(movement.IsRunning);
            Press("StopRun");
            Assert.False(movement.IsRunning);

            Run(1f);
            // Running is started before the full lock, so the following Run press checks that the
            // lock leaves the player not running.
            Press("Run");
            movement.LockState = PlayerLockState.FullLock;
            Vector3 start = Position;
            Press("Run");
            Assert.False(movement.IsRunning);
            // Under the full lock the jump, a forward drag and an axe attack all have no effect:
            // no movement in half a second and no current action.
            Press("Jump");
            Touch(200, 400, TouchPhase.Began);
            Touch(200, 500, TouchPhase.Moved);
            Run(0.5f);
            AssertNear(start, Position);
            Player.PlayerEquipmentController.Equip(new ItemHolder(Item("axe"), 1));
            Press("Attack");
            Assert.Null(Player.CurrentPlayerAction);
        }

        [Fact]
        public void FireWeaponShootsTheTargetInFrontReloadsFromTheInventoryAndRefusesWhileBusy()
        {
            Start();
            var equipment = Player.PlayerEquipmentController;
            // The pistol starts with two rounds, since one shot leaves one; ten spare rounds go
            // into the inventory.
            var pistol = new FireWeaponItemHolder(Item("pistol"), 1, 2);
            equipment.Equip(pistol);
            Player.GlobalPlayer.Inventory.AddItem(Item("pistol_ammo"), 10);
            var terrain = Game.DataManager.MainGameLogic.LevelManager.TerrainResourcesManager;
            // The level's one deer from the deer spawn zone is moved 10 units straight ahead to
            // serve as the target.
            SpawnedHitableProducer deer = terrain.BasicLifeFormsSpawnZonesAgregator.Zones.Single(z => z.Data.ZoneId == "deer").Objects.Single();
            deer.transform.position = Position + new Vector3(0f, 0f, 10f);

            Press("Attack");
            Assert.True(equipment.WeaponView.FireEffect.activeSelf);
            Assert.True(Player.PlayerCameraFxController.BulletTracer.isPlaying);
            // If each shot does the same damage, the deer began at 80: 80 − 25 = 55 here, then 55
            // − 25 = 30 after the second shot.
            Assert.Equal((1, 55f), (pistol.AmmoAmount, deer.GetCurrentHp()));
            // Reload pressed during the shot is refused, so the round stays; the attack, never
            // stopped, fires again by 0.35 s.
            Press("Reload");
            Assert.Equal(1, pistol.AmmoAmount);
            Run(0.35f);
            Assert.Equal((0, 30f), (pistol.AmmoAmount, deer.GetCurrentHp()));
            Run(0.35f);
            Assert.Null(Player.CurrentPlayerAction);

            // From an empty magazine the reload takes seven rounds, leaving 3 of the 10 in the
            // inventory.
            Press("Reload");
            Assert.Equal((7, 3), (pistol.AmmoAmount, Player.GlobalPlayer.Inventory.HasItemAmount("pistol_ammo")));
            // Aim is refused while the reload runs and accepted once it is over after 1.1 s.
            Press("Aim");
            Assert.False(equipment.ManualAim);
            Run(1.1f);
            Press("Aim");
            Assert.True(equipment.ManualAim);

            // The deer stays about 10 units away but about 10 degrees off the line of fire:
            // atan(1.74 / 9.85) ≈ 10.0° and √(1.74² + 9.85²) ≈ 10.0.
            deer.transform.position = Position + new Vector3(1.74f, 0f, 9.85f);
            Press("Attack");
            Press("StopAttack");
            // With manual aim on, the single shot spends a round but misses the off-line deer,
            // whose hit points stay at 30.
            Run(1f);
            Assert.Equal((6, 30f), (pistol.AmmoAmount, deer.GetCurrentHp()));
            Assert.Null(Player.CurrentPlayerAction);
        }

        [Fact]
        public void BackpackIsOnTheMapAndUseKeepsWhatDoesNotFitThenPicksItUpForGood()
        {
            Start();
            // A backpack holding a damaged pistol (4 rounds, condition 0.5) and 5 wood is placed
            // in Forest at (13, 0, -4).
            Game.DataManager.MainGameLogic.GlobalWorldController.Backpacks.Add(new GlobalBackpackController(new BackpackSaveModel
            {
                SceneName = "Forest", Position = new[] { 13f, 0f, -4f },
                Items = { new FireWeaponItemHolder(Item("pistol"), 1, 4, 0.5f).GetModel(), new ItemHolder(Item("wood"), 5).GetModel() }
            }));
            // The backpack is expected to survive a quit and a fresh start, so it must come back
            // from the saved state.
            EngineLoop.Quit();
            EngineLoop.Reset();
            Start();
            Press("Map");
            var map = (MapPanel)Screen.MapPanel;
            // The map lists the known place and the backpack's position with two decimals.
            Assert.Equal(("[Forest]", "(13.00, 0.00, -4.00)"), (map.PlacesLabel.text, map.BackpacksLabel.text));
            Click(map.CloseButton);
            Assert.False(map.gameObject.activeSelf);

            var inventory = Player.GlobalPlayer.Inventory;
            // 19 × 20 stones are meant to fill slots 0 to 18, leaving slot 19 as the only free
            // slot. Use moves the pistol there, keeping its ammo and condition, and the wood stays
            // in the backpack.
            inventory.AddItem(Item("stone"), 19 * 20);
            Press("Use");
            var pistol = (FireWeaponItemHolder)inventory.Slots[19].ItemHolder;
            Assert.Equal((4, 0.5f, 0), (pistol.AmmoAmount, pistol.Condition, inventory.HasItemAmount("wood")));
            // Freeing one stack of 20 gives the wood room. The second Use empties the backpack,
            // which then leaves the scene after a frame and drops off the map list.
            inventory.RemoveItem("stone", 20);
            Press("Use");
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<BackpackSceneView>());
            Press("Map");
            Assert.Equal("", map.BackpacksLabel.text);
            Assert.Equal(5, inventory.HasItemAmount("wood"));
            // The save written afterwards must hold no backpacks, so the emptied one is gone for
            // good.
            Game.DataManager.MainGameLogic.SaveLoadManager.SaveGame(false);
            Assert.Empty(JsonConvert.DeserializeObject<SaveModel>(File.ReadAllText(Path.Combine(DataPath, "save.json"))).GlobalWorld.Backpacks);
        }

        [Fact]
        public void PickUpTakesTheNearestGroundItem()
        {
            Start();
            var items = Game.DataManager.MainGameLogic.LevelManager.ItemCreationManager;
            // Stone lies at the player's feet and wood 30 units away; one PickUp takes only the
            // stone and leaves the wood as the only ground item.
            items.DropItems(new List<ItemHolder> { new ItemHolder(Item("stone"), 3) }, Position);
            items.DropItems(new List<ItemHolder> { new ItemHolder(Item("wood"), 2) }, Position + new Vector3(30f, 0f, 0f));

            Press("PickUp");
            Assert.Equal((3, 0), (Player.GlobalPlayer.Inventory.HasItemAmount("stone"), Player.GlobalPlayer.Inventory.HasItemAmount("wood")));
            Assert.Equal("wood", items.GroundItems.Single().ItemHolder.Item.Names[0]);
        }

        [Fact]
        public void PanelsOpenOneAtATimeFromTheGameScreen()
        {
            Start();
            var inventory = Screen.PlayerInventoryInteractionPanel;
            // Opening one panel closes the other: Craft, then Inventory, then Craft again each
            // leave only the last one active.
            Press("Craft");
            Assert.True(Screen.CraftPanel.gameObject.activeSelf);
            Press("Inventory");
            Assert.False(Screen.CraftPanel.gameObject.activeSelf);
            Assert.True(inventory.gameObject.activeSelf);
            Assert.Same(Player.GlobalPlayer.InboxController.Inventory, inventory.Inbox);
            Press("Craft");
            Assert.False(inventory.gameObject.activeSelf);

            // Equipment opens the same inventory panel in its equipment state, with the custom
            // panel titled by the localized equipment label.
            Press("Equipment");
            Assert.Equal(PlayerInventoryRightButtonBlockState.EquipmentPanel, inventory.RightButtonBlockState);
            Assert.Equal(Localization.Get("ui-equipment"), inventory.CustomPanel.GetComponentInChildren<UILabel>().text);
            Press("Map");
            Assert.True(Screen.MapPanel.gameObject.activeSelf);

            Player.GlobalPlayer.PlayerSkillsController.PlayerLevel = 2;
            // Stats and Shop are each pressed twice; the Single lookup below expects only one
            // market panel after two presses.
            Press("CharacterStats");
            Press("CharacterStats");
            var stats = Object.FindObjectOfType<UiCharacterStatsDialogView>();
            Assert.Equal("2", stats.StatsGridPlacer.GetComponentInChildren<UpgradableStatView>().ValueLabel.text);
            Click(stats.CloseWindowButton);
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<UiCharacterStatsDialogView>());
            // Two clicks on the first offer leave 1 of 5 coins and 1 wood, so only one purchase,
            // costing 4 coins, goes through.
            Game.DataManager.ShopManager.GameMoney.Coins = 5;
            Press("Shop");
            Press("Shop");
            var shop = Object.FindObjectsOfType<MarketPanel>().Single();
            Click(shop.MainGrid.transform.GetChild(0).gameObject);
            Click(shop.MainGrid.transform.GetChild(0).gameObject);
            Assert.Equal((1, 1), (Game.DataManager.ShopManager.GameMoney.Coins, Player.GlobalPlayer.Inventory.HasItemAmount("wood")));
            Click(shop.CloseControl);
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<MarketPanel>());
        }

        [Fact]
        public void InventoryWearsItemsTakesFromTheInboxWhatFitsAndEquipmentTakesAToolInHand()
        {
            Start();
            var inventory = Player.GlobalPlayer.Inventory;
            // The axe was last shown ten hours ago; opening the inventory is expected to drop its
            // condition from 1 to 0.8.
            inventory.Slots[0].SetItemHolder(new ItemHolder(new ItemHolderSaveModel
                { ItemName = "axe", Amount = 1, Condition = 1f, LastShowingTime = System.DateTime.Now.AddHours(-10).ToString() }));
            // Slot 0 holds the axe and 18 × 20 stones fill the next 18 slots, leaving one free
            // slot for the inbox wood.
            inventory.AddItem(Item("stone"), 18 * 20);
            Player.GlobalPlayer.InboxController.Inventory.AddItem(Item("wood"), 30);
            Press("Inventory");
            var panel = Screen.PlayerInventoryInteractionPanel;
            Assert.Equal(0.8f, inventory.Slots[0].ItemHolder.Condition, 3);
            // The inbox clicks move 20 of the 30 wood into the free slot; with no room left, 10
            // stay in the inbox.
            Click(panel, "Inbox/0");
            Click(panel, "Inbox/1");
            Assert.Equal((20, "wood x10"), (inventory.HasItemAmount("wood"), panel.InboxSlots.ContentLabel.text));
            Click(panel.CloseButton);
            Assert.False(panel.gameObject.activeSelf);

            Press("Equipment");
            var axe = inventory.Slots[0].ItemHolder;
            // In equipment mode a click on the axe's slot equips that same holder while it stays
            // in the inventory, and the weapon label names it.
            Click(panel, "Slots/0");
            Assert.Same(axe, Player.PlayerEquipmentController.EquippedWeapon);
            Assert.Equal((1, "Axe"), (inventory.HasItemAmount("axe"), panel.CustomPanel.transform.Find("Weapon").GetComponent<UILabel>().text));
        }

        [Fact]
        public void CraftMakesARecipeFromTheInventoryOrSaysThereIsTooLittle()
        {
            Start();
            var inventory = Player.GlobalPlayer.Inventory;
            // The first recipe, engine parts, needs more than one wood. With 4 stone and 1 wood it
            // fails with a message and takes nothing; with 2 wood it uses all six items.
            inventory.AddItem(Item("stone"), 4);
            inventory.AddItem(Item("wood"), 1);
            Press("Craft");
            GameObject engineParts = Screen.CraftPanel.GetComponentsInChildren<RecipeItemController>()[0].gameObject;
            Click(engineParts);
            Assert.Equal(("Not enough resources", 4), (Screen.LogLabel.text, inventory.HasItemAmount("stone")));
            inventory.AddItem(Item("wood"), 1);
            Click(engineParts);
            Assert.Equal((1, 0, 0), (inventory.HasItemAmount("engine_parts"), inventory.HasItemAmount("stone"), inventory.HasItemAmount("wood")));
        }
    }
}
