/*
 * Drives the scene's car, boat and garage through the button, touch and click inputs a player
 * would use, and checks the controllers and UI they reach. Each test starts the level first and
 * finds the vehicles in the scene instead of creating them. Several tests restart the engine with
 * Quit, Reset and Start to check what the save brings back.
 */
using Controllers.Characters.PlayerControllers;
using Controllers.Map;
using Controllers.World;
using Controllers.World.Boats;
using Controllers.World.Technics;
using Models;
using UI.GameUi.GameDialogs;
using UI.GameUi.TransportUiScripts;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class VehicleTests : SceneTest
    {
        /// <summary>
        /// Looked up again on every access, so after a restart the assertions compare against the
        /// car of the newly loaded scene.
        /// </summary>
        private SceneCarViewController Car => Object.FindObjectOfType<SceneCarViewController>();

        [Fact]
        public void UseEntersTheCarTheStickDrivesItAndExitLeavesIt()
        {
            Start();
            Press("Use");
            // Use from the starting spot seats the player: the interaction controller holds this
            // car, the control panel shows and the stats flag the player as inside a vehicle.
            Assert.Same(Car, Player.WorldInteractionController.CarViewController);
            Assert.True(Screen.CarControlPanel.gameObject.activeSelf && Player.GlobalPlayer.PlayerStatsController.IsInsideVehicle);
            Vector3 start = Car.transform.position;
            // A touch that starts at (200, 400) and moves 100 pixels up acts as the drive stick.
            // Held for one second, it should carry the car 19 to 21.5 units along world z.
            Touch(200, 400, TouchPhase.Began);
            Touch(200, 500, TouchPhase.Moved);
            Run(1f);
            Assert.InRange(Car.transform.position.z - start.z, 19f, 21.5f);
            // The tank starts at 10, as the fuel dialog test reads, so one second of driving is
            // expected to burn about 0.2.
            Assert.InRange(Car.State.Fuel, 9.78f, 9.82f);
            Touch(300, 500, TouchPhase.Moved);
            // Moving the same touch 100 pixels right as well gives full acceleration and full
            // steering. Half a second of that should turn the car to a heading of 40 to 50
            // degrees.
            Assert.Equal((1f, 1f), (Car.DrivingControls.AccelModifier, Car.DrivingControls.SteeringModifier));
            Run(0.5f);
            Assert.InRange(Car.transform.eulerAngles.y, 40f, 50f);
            Touch(300, 500, TouchPhase.Ended);
            // Lifting the finger resets both modifiers to zero.
            Assert.Equal((0f, 0f), (Car.DrivingControls.AccelModifier, Car.DrivingControls.SteeringModifier));

            Car.transform.eulerAngles = new Vector3(0f, 298f, 0f);
            // ExitCar clears the car reference, the panel and the inside-vehicle flag, and a
            // second Use re-enters the same car.
            Press("ExitCar");
            Assert.Null(Player.WorldInteractionController.CarViewController);
            Assert.False(Screen.CarControlPanel.gameObject.activeSelf || Player.GlobalPlayer.PlayerStatsController.IsInsideVehicle);
            Press("Use");
            Assert.Same(Car, Player.WorldInteractionController.CarViewController);
            Press("ExitCar");
            // Out of the car and moved to (100, 0, 100), an ExitCar press sent straight to the
            // input binder still switches a forced-on use button off.
            Player.CachedTransform.position = new Vector3(100f, 0f, 100f);
            Player.WorldInteractionController.ChangeUseButtonState(true);
            Player.InputController.InputPlayerBinder.ButtonPressed("ExitCar");
            Assert.False(Player.WorldInteractionController.UseButtonState);

            // With movement fully locked, Use does nothing even at the car's own position.
            Player.PlayerMovementController.LockState = PlayerLockState.FullLock;
            Player.CachedTransform.position = Car.transform.position;
            Press("Use");
            Assert.Null(Player.WorldInteractionController.CarViewController);
        }

        [Fact]
        public void LightButtonTogglesTheHeadlightAndShowsIt()
        {
            Start();
            Press("Use");
            // Each CarLights press flips the headlight and the panel's lights-on marker together.
            Press("CarLights");
            Assert.True(Car.Headlight.enabled && Screen.CarControlPanel.LightsOnState.activeSelf);
            Press("CarLights");
            Assert.False(Car.Headlight.enabled || Screen.CarControlPanel.LightsOnState.activeSelf);
        }

        [Fact]
        public void FuelDialogSellsTheChosenFuelOnlyForEnoughCoins()
        {
            Start();
            Press("Use");
            Press("CarFuel");
            var dialog = Object.FindObjectOfType<FuelCarDialog>();
            Assert.Equal("10", dialog.NowInTankFuelLabel.text);
            // With 10 in the tank, the slider starts at 1 of 30 addable units. At its top, all 30
            // cost 90 coins, which is 3 each.
            Assert.Equal("1/30", dialog.AddFuelLabel.text);
            dialog.ScrollBar.value = 1f;
            Assert.Equal(("30/30", "90"), (dialog.AddFuelLabel.text, dialog.PriceLabel.text));

            var money = Game.DataManager.ShopManager.GameMoney;
            // 50 coins are short of 90, so the purchase only logs the not-enough-coins message and
            // leaves coins and fuel unchanged.
            money.Coins = 50;
            Click(dialog.BuyFuelButton);
            Assert.Equal(Localization.Get("ui-not_enough_coins"), Screen.LogLabel.text);
            Assert.Equal((50, 10f), (money.Coins, Car.State.Fuel));

            money.Coins = 100;
            // With 100 coins the 30 units are bought. That leaves 10 coins and 40 in the tank, and
            // the label drops to 0/0.
            Click(dialog.BuyFuelButton);
            Assert.Equal((10, 40f, "0/0"), (money.Coins, Car.State.Fuel, dialog.AddFuelLabel.text));
            Assert.Equal(Localization.Get("ui-car_fuel_tank_added") + " 30", Screen.LogLabel.text);
            // The dialog is expected to be gone one engine step after the purchase.
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<FuelCarDialog>());
        }

        [Fact]
        public void BoatTakesThrottleAndSteeringRightsItselfAndItsPanelRepairsTheEngine()
        {
            Start();
            var boat = Object.FindObjectOfType<SceneBoatViewController>();
            // Placed one unit right of the player so that Use targets the boat. Its panel appears
            // after one engine step.
            boat.transform.position = Player.CachedTransform.position + Vector3.right;
            Press("Use");
            EngineLoop.Step(0.1f);
            var panel = Object.FindObjectOfType<BoatPanel>();
            // The scene boat starts with its engine at 60, a fill of 0.6, and its tank at a
            // quarter.
            Assert.Equal("60", panel.EngineWidget.EngineConditionLabel.text);
            Assert.Equal(0.6f, panel.EngineWidget.EngineConditionFilledSprite.fillAmount, 3);
            Assert.Equal(0.25f, panel.GastankWidget.GastankFuelAmountFilledSprite.fillAmount, 3);

            Touch(200, 400, TouchPhase.Began);
            // Dragging to the left screen edge and up gives acceleration 1 and steering −1.
            Touch(0, 650, TouchPhase.Moved);
            Assert.Equal((1f, -1f), (boat.DrivingControls.AccelerationValue, boat.DrivingControls.SteeringValue));
            // On release only acceleration returns to zero and steering stays at −1. Even so, the
            // heading is expected not to change over the next half second.
            Touch(0, 650, TouchPhase.Ended);
            Assert.Equal((0f, -1f), (boat.DrivingControls.AccelerationValue, boat.DrivingControls.SteeringValue));
            float heading = boat.transform.eulerAngles.y;
            Run(0.5f);
            Assert.Equal(heading, boat.transform.eulerAngles.y);
            boat.transform.localEulerAngles = new Vector3(10f, 36f, 5f);
            // RotateBoat zeroes pitch and roll and keeps the 36-degree yaw.
            Press("RotateBoat");
            AssertNear(new Vector3(0f, 36f, 0f), boat.transform.localEulerAngles);

            var inventory = Player.GlobalPlayer.Inventory;
            inventory.AddItem(FactoryManager.ItemBasePool.GetItem("engine_parts"), 3);
            inventory.AddItem(FactoryManager.ItemBasePool.GetItem("gasoline_cell"), 5);
            // Clicking the first two inventory slots moves the engine parts into the repair slot
            // and the five gasoline cells into the fuel slot, which reads 15.
            Click(Screen.PlayerInventoryInteractionPanel, "Slots/0");
            Click(Screen.PlayerInventoryInteractionPanel, "Slots/1");
            Assert.Equal(("3", "15"), (panel.EngineWidget.RepairSlotView.AmountLabel.text, panel.GastankWidget.FuelSlotView.AmountLabel.text));
            // One repair uses one part, taking the count from 3 to 2, and raises the condition
            // from 60 to 85.
            Click(panel.EngineWidget.RepairEngineButton);
            EngineLoop.Step(0.1f);
            Assert.Equal(("85", "2"), (panel.EngineWidget.EngineConditionLabel.text, panel.EngineWidget.RepairSlotView.AmountLabel.text));
            // Clicking the repair slot returns its two parts to the inventory and empties its
            // label. The tank fill is then expected at 0.375.
            Click(panel.EngineWidget.RepairSlotView.gameObject);
            Assert.Equal((2, "", 0.375f), (inventory.HasItemAmount("engine_parts"), panel.EngineWidget.RepairSlotView.AmountLabel.text, panel.GastankWidget.GastankFuelAmountFilledSprite.fillAmount));

            // After a short run, leaving closes both the boat panel and the inventory interaction
            // panel, and Use boards the same boat again.
            Press("ExitBoat");
            Run(0.1f);
            Assert.Null(Object.FindObjectOfType<BoatPanel>());
            Assert.Null(Player.WorldInteractionController.SceneBoatViewController);
            Assert.False(Screen.PlayerInventoryInteractionPanel.gameObject.activeSelf);
            Press("Use");
            Assert.Same(boat, Player.WorldInteractionController.SceneBoatViewController);
        }

        [Fact]
        public void SavedInsideTheCarOrInTheBoatFarAwayTheNextStartIsInIt()
        {
            Start();
            // After entering, quitting, resetting and starting again, the player should load back
            // inside the car.
            Press("Use");
            EngineLoop.Quit();
            EngineLoop.Reset();
            Start();
            Assert.Same(Car, Player.WorldInteractionController.CarViewController);

            Press("ExitCar");
            var boat = Object.FindObjectOfType<SceneBoatViewController>();
            // The boat is boarded from one unit beside it. After the restart, the player is
            // expected at the boat's position.
            Player.CachedTransform.position = boat.transform.position + Vector3.right;
            Press("Use");
            EngineLoop.Quit();
            EngineLoop.Reset();
            Start();
            boat = Object.FindObjectOfType<SceneBoatViewController>();
            Assert.Same(boat, Player.WorldInteractionController.SceneBoatViewController);
            AssertNear(boat.transform.position, Player.CachedTransform.position);

            // A level without constructions and transport loads and saves.
            var forest = Game.DataManager.MainGameLogic.LevelManager.SelectedScene;
            var contents = forest.LevelContents;
            forest.LevelContents = new();
            EngineLoop.Reset();
            Start();
            Game.DataManager.MainGameLogic.SaveLoadManager.SaveGame(false);
            forest.LevelContents = contents;
        }

        [Fact]
        public void GarageRespawnBringsTheCarBackAndCloseOnlyCloses()
        {
            Start();
            // The car is parked at (80, 0, 80) and a garage is added where the player stands, so
            // forcing the use button on opens the garage dialog.
            Car.transform.position = new Vector3(80f, 0f, 80f);
            Add<CarGarageController>("Garage").transform.position = Player.CachedTransform.position;
            Player.WorldInteractionController.ChangeUseButtonState(true);
            // Close leaves the car where it was. Respawn later moves it to (14, 0, -4) and closes
            // the dialog.
            Click(Object.FindObjectOfType<UiCarGarageDialogView>(), "Close");
            EngineLoop.Step(0.1f);
            AssertNear(new Vector3(80f, 0f, 80f), Car.transform.position);
            Player.WorldInteractionController.ChangeUseButtonState(true);
            Click(Object.FindObjectOfType<UiCarGarageDialogView>(), "Respawn");
            EngineLoop.Step(0.1f);
            AssertNear(new Vector3(14f, 0f, -4f), Car.transform.position);
            Assert.Null(Object.FindObjectOfType<UiCarGarageDialogView>());
        }
    }
}
