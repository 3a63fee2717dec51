/*
 * Tests the in-world panels of interactive objects through the real UI. Each test places an object
 * at the player, activates it and presses use, then clicks panel buttons and checks labels and the
 * object's own state. Nodes must be called before the first Place, because Place starts the level
 * and the nodes are only created when the scene loads. Most tests end in UseAgainAndClose, which
 * checks that a second use opens no second panel and that closing removes the panel together with
 * the player's inventory panel beside it.
 */
using System.Linq;
using Assets.resources.Prefabs.UI.Widgets.ChooseWidget;
using Controllers.Mechanics;
using Controllers.Mechanics.Turret;
using Controllers.World.Spawn;
using Controllers.World.Technics;
using Controllers.World.Technics.SafeHouse;
using Models;
using Models.Interactive.Electricity;
using Models.Interactive.Electricity.Base;
using Models.StaticData;
using UI.GameUi.Electricity;
using UI.GameUi.Farming;
using UI.GameUi.GameDialogs;
using UI.GameUi.InteractiveItemDialogs.PasscodeDoor;
using UI.GameUi.Mechanics;
using UI.UiHelpScripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class InteractivePanelsTests : SceneTest
    {
        /// <summary>
        /// Starts the game into the level and places the object where the player stands, as the scene would.
        /// </summary>
        private T Place<T>(string name) where T : Component
        {
            // The game starts only once per test and later calls reuse it, so a second Place puts
            // its object at the same player position.
            Game ??= StartGameInLevel();
            var go = new GameObject(name);
            // Kept inactive so the caller can set fields before the component's enable logic runs;
            // Use switches it on.
            go.SetActive(false);
            go.transform.position = Player.CachedTransform.position;
            return go.AddComponent<T>();
        }

        private void Use(Component placed)
        {
            // Activation comes first so the object is live when the use button is pressed next to
            // it.
            placed.gameObject.SetActive(true);
            Player.WorldInteractionController.ChangeUseButtonState(true);
        }

        /// <summary>
        /// A second Use gives no second panel; Close removes it, and the inventory beside it goes with it.
        /// </summary>
        private void UseAgainAndClose<T>(Component placed) where T : Component
        {
            Use(placed);
            // Single fails the test if the second use opened another panel of this type.
            Click(Object.FindObjectsOfType<T>().Single(), "Close");
            // Gives the close a tenth of a second to take the panel down before the checks.
            Run(0.1f);
            Assert.Null(Object.FindObjectOfType<T>());
            Assert.False(Screen.PlayerInventoryInteractionPanel.gameObject.activeSelf);
        }

        /// <summary>
        /// Gives the player the items, then clicks their slots in his inventory beside the object's panel.
        /// </summary>
        private void PutIn(params (string item, int amount)[] items)
        {
            foreach (var (item, amount) in items)
            {
                Player.GlobalPlayer.Inventory.AddItem(FactoryManager.ItemBasePool.GetItem(item), amount);
            }
            // Clicks slot i for item i, which relies on each given item taking its own slot, in
            // order, in an otherwise empty inventory.
            for (int i = 0; i < items.Length; i++)
            {
                Click(Screen.PlayerInventoryInteractionPanel, "Slots/" + i);
            }
        }

        /// <summary>
        /// Lists the ids of the choice buttons in grid order, which the tests compare with the node
        /// ids.
        /// </summary>
        private static string[] Items(ChooseWidgetController widget) =>
            widget.ItemsGrid.GetComponentsInChildren<ButtonController>().Select(b => b.ButtonId).ToArray();

        /// <summary>
        /// The nodes come with the scene: they are enabled before the level starts.
        /// </summary>
        private static void Nodes(bool switches, params string[] ids)
        {
            // Added before the level loads so the nodes exist by the time the panel fills its list
            // of choices.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                foreach (var id in ids)
                {
                    var node = new GameObject(id).AddComponent<ElectricityNode>();
                    (node.Id, node.IsSwitch) = (id, switches);
                }
            };
        }

        [Fact]
        public void GeneratorPanelShowsItAndChoosesItsControlUnit()
        {
            // Two control units, with the generator bound to the second, so the widget must list
            // both and preselect pcu-2.
            Nodes(false, "pcu-1", "pcu-2");
            var generator = Place<ElectricGeneratorInteractive>("Generator");
            (generator.Power, generator.FuelConsumption, generator.ParentPcuId) = (5f, 0.5f, "pcu-2");
            Use(generator);
            var panel = Object.FindObjectOfType<GeneratorPanel>();
            Assert.Equal(("5", "0.5"), (panel.transform.Find("Power").GetComponent<UILabel>().text, panel.transform.Find("Fuel").GetComponent<UILabel>().text));
            var widget = panel.GetComponentInChildren<ChooseWidgetController>();
            Assert.Equal(new[] { "pcu-1", "pcu-2" }, Items(widget));
            Assert.Equal("pcu-2", widget.SelectedItem);
            // The first button in the grid is pcu-1; clicking it rebinds the generator to that
            // unit.
            Click(widget.ItemsGrid, "ChooseWidgetItem");
            Assert.Equal("pcu-1", generator.GetParentPcuId());
            UseAgainAndClose<GeneratorPanel>(generator);
        }

        [Fact]
        public void RgbLampPanelChoosesTheSwitchAndSetsTheClickedColour()
        {
            // Made as switches because the lamp's consumer chooses among switches.
            Nodes(true, "switch-a", "switch-b");
            var lamp = Place<ElectricHomeRgbLampInteractive>("Lamp");
            // Light, colours and consumer are set while the lamp is still inactive, before its
            // panel reads them.
            lamp.Light = lamp.gameObject.AddComponent<Light>();
            lamp.Colors = new[] { Color.red, Color.green }.ToList();
            var consumer = lamp.gameObject.AddComponent<ElectricConsumerComponent>();
            (consumer.Consumption, consumer.ParentSwitchId) = (2f, "switch-b");
            Use(lamp);
            var panel = Object.FindObjectOfType<RgbLampPanel>();
            Assert.Equal("2", panel.transform.Find("Consumption").GetComponent<UILabel>().text);
            var widget = panel.GetComponentInChildren<ChooseWidgetController>();
            Assert.Equal(new[] { "switch-a", "switch-b" }, Items(widget));
            Assert.Equal("switch-b", widget.SelectedItem);
            Click(widget.ItemsGrid, "ChooseWidgetItem");
            Assert.Equal("switch-a", consumer.ParentSwitchId);

            var colours = panel.transform.Find("Colors").GetComponentsInChildren<ButtonController>();
            Assert.Equal(2, colours.Length);
            // The second colour button matches the second entry of Colors, green.
            Click(colours[1].gameObject);
            Assert.Equal(Color.green, lamp.Light.color);
            UseAgainAndClose<RgbLampPanel>(lamp);
        }

        [Fact]
        public void GardenBedTakesTheSeedsStartsTheWorkAndGivesTheHarvest()
        {
            var bed = Place<GardenBed>("GardenBed");
            // With a ten-second grow time, progress should be near half at 5 s and the harvest
            // ready after 10.5 s.
            bed.GrowTime = 10f;
            Use(bed);
            // Wood and axe are offered as well; the bed refuses them, so one of each stays with
            // the player while both seeds go in.
            PutIn(("wood", 1), ("axe", 1), ("seeds", 2));
            var panel = Object.FindObjectOfType<GardenBedPanel>();
            Assert.Equal(("seeds x2", ""), (panel.SourceInventoryPanel.ContentLabel.text, panel.OutputInventoryPanel.ContentLabel.text));
            Assert.Equal((1, 1), (Player.GlobalPlayer.Inventory.HasItemAmount("wood"), Player.GlobalPlayer.Inventory.HasItemAmount("axe")));
            // Starting uses one seed and hides the start button until the work ends.
            Click(panel, "Start");
            Assert.Equal("seeds x1", panel.SourceInventoryPanel.ContentLabel.text);
            Assert.False(panel.StartConvertButton.activeSelf);
            Run(5f);
            Assert.InRange(panel.ConvertStatusWidget.ProgressSprite.fillAmount, 0.45f, 0.55f);
            Run(5.5f);
            Assert.Equal("vegetables x3", panel.OutputInventoryPanel.ContentLabel.text);
            Assert.True(panel.StartConvertButton.activeSelf);
            // Clicking the output slot moves all three vegetables into the player's inventory.
            Click(panel, "Output/0");
            Assert.Equal(("", 3), (panel.OutputInventoryPanel.ContentLabel.text, Player.GlobalPlayer.Inventory.HasItemAmount("vegetables")));
            UseAgainAndClose<GardenBedPanel>(bed);
        }

        [Fact]
        public void TurretPanelTogglesTheTargetsAndUpgradesAndTheTurretShootsTheChosenKind()
        {
            var turret = Place<TurretController>("Turret");
            Use(turret);
            PutIn(("pistol_ammo", 5));
            var panel = Object.FindObjectOfType<TurretPanel>();
            Assert.Equal("pistol_ammo x5", panel.transform.Find("Ammo").GetComponent<UILabel>().text);
            // The deer from the second life-form zone is set 10 m from the turret; animals are not
            // yet a target, so after 0.5 s it still has its 80 hit points.
            var deer = Game.DataManager.MainGameLogic.LevelManager.TerrainResourcesManager.BasicLifeFormsSpawnZonesAgregator.Zones[1].Objects.Single();
            deer.transform.position = turret.transform.position + new Vector3(10f, 0f, 0f);
            Run(0.5f);
            Assert.Equal(80f, deer.GetCurrentHp());

            // Choosing animals colours the button as selected; one step later the turret has fired
            // once, taking the deer from 80 to 55 and the ammo from 5 to 4.
            Click(panel, "Animal");
            Assert.True(turret.TargetFinder.FindAnimals);
            Assert.Equal(GameColorSchemesData.GetColor("item_holder_selected"), panel.transform.Find("Animal").GetComponent<UISprite>().color);
            EngineLoop.Step(0.1f);
            Assert.Equal(55f, deer.GetCurrentHp());
            Assert.Equal("pistol_ammo x4", panel.transform.Find("Ammo").GetComponent<UILabel>().text);
            // A second click clears the choice again.
            Click(panel, "Animal");
            Assert.False(turret.TargetFinder.FindAnimals);

            // The first Upgrade click leaves the button shown and the second hides it.
            Click(panel, "Upgrade");
            Assert.True(panel.transform.Find("Upgrade").gameObject.activeSelf);
            Click(panel, "Upgrade");
            Assert.False(panel.transform.Find("Upgrade").gameObject.activeSelf);
            UseAgainAndClose<TurretPanel>(turret);
        }

        [Fact]
        public void SafehouseTerminalTeleportsForFuelToTheCodedTerminal()
        {
            // Both terminals stand at the player at first; the far one is moved 200 m away, given
            // code 9 and activated so the near one can find it.
            var here = Place<SafeHouseTerminalController>("Here");
            var there = Place<SafeHouseTerminalController>("There");
            (there.Code, there.transform.position) = (9, new Vector3(200f, 0f, 50f));
            there.gameObject.SetActive(true);
            Use(here);
            // Six fuel cells go into the near terminal's fuel slot.
            PutIn(("gasoline_cell", 6));
            var panel = Object.FindObjectOfType<SafehouseTerminalPanel>();
            Assert.Equal(Localization.Get("ui-teleport"), panel.transform.Find("Teleport/Label").GetComponent<UILabel>().text);

            // A code that no terminal holds logs the wrong-coordinates message and clears the
            // pressed key.
            Click(panel, "Keys/K1");
            Click(panel, "Teleport");
            Assert.Equal(Localization.Get("ui-wrong-teleport-coordinates"), Player.PlayerUiController.GameScreenView.LogLabel.text);
            Assert.False(panel.transform.Find("Keys/K1/On").gameObject.activeSelf);

            // K0 with K3 gives the code the far terminal holds, so the player is moved there.
            Click(panel, "Keys/K0");
            Click(panel, "Keys/K3");
            Click(panel, "Teleport");
            AssertNear(there.transform.position, Player.CachedTransform.position);
            // The jump uses five of the six cells; the one left is not enough for another, which
            // the label now says.
            Assert.Equal(1, here.FuelSlot.HasItemAmount("gasoline_cell"));
            Assert.Equal(Localization.Get("ui-ecu_state_not_enough_fuel"), panel.transform.Find("Teleport/Label").GetComponent<UILabel>().text);
            // Clicking the fuel slot gives the last cell back to the player.
            Click(panel, "FuelSlot");
            Assert.Equal((0, 1), (here.FuelSlot.HasItemAmount("gasoline_cell"), Player.GlobalPlayer.Inventory.HasItemAmount("gasoline_cell")));
            // At the far terminal that cell goes from inventory slot 0 into its fuel slot.
            Use(there);
            Run(0.1f);
            Click(Screen.PlayerInventoryInteractionPanel, "Slots/0");
            Assert.Equal("1", Object.FindObjectOfType<SafehouseTerminalPanel>().transform.Find("FuelSlot/Amount").GetComponent<UILabel>().text);
            UseAgainAndClose<SafehouseTerminalPanel>(there);
        }

        [Fact]
        public void CodeDoorOpensOnItsPasswordAndAnOpenTeleportDoorLoadsItsScene()
        {
            // Password and teleport component are set while the door is still inactive.
            var door = Place<DoorWithCode>("Door");
            door.Password = "1234";
            door.gameObject.AddComponent<Controllers.TeleportToScene>();
            Use(door);
            // Used twice to check that only one dialog opens.
            Use(door);
            var dialog = Object.FindObjectsOfType<DoorWithCodeDialogView>().Single();
            void Key(string key) => Click(dialog, "Keypad/" + key);
            foreach (var key in new[] { "1", "2", "3", "9" })
            {
                Key(key);
            }
            // A full wrong code turns the sprite red and leaves the door shut.
            Assert.Equal(("1239", Color.red, false), (dialog.PasscodeUiLabel.text, dialog.PasscodeUiSprite.color, door.IsOpen));
            Key("Delete");
            Key("4");
            // Once the right code is in, the door opens and further digits are ignored: 5 does not
            // change the label.
            Key("5");
            Assert.Equal(("1234", Color.green, true), (dialog.PasscodeUiLabel.text, dialog.PasscodeUiSprite.color, door.IsOpen));
            // Delete has no effect once the door is open.
            Key("Delete");
            Assert.Equal("1234", dialog.PasscodeUiLabel.text);

            var oldPlayer = Player;
            // An open door with a teleport loads its scene; the old player is destroyed, compares
            // equal to null in Unity, and a new player exists in Forest.
            Click(dialog, "Teleport/Enter");
            Run(0.5f);
            Assert.True(oldPlayer == null && Player != null);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        }
    }
}
