/*
 * Panel for a turret, showing an ammo inventory panel, four target-category buttons and an upgrade
 * button. OnInitialize reads the TurretController from ShowParams["controller"] and subscribes to
 * its model-view event link, and OnClose unsubscribes. While subscribed, an
 * "upgrade_state_changed" message shows or hides the upgrade button according to its bool body.
 * Each target button passes a fixed index, 0 for the animal button through 3 for the
 * enemy-humanoid button, to the controller. All four backgrounds are then recoloured from the
 * controller's LifeFormTargetFinder flags, so the panel reads its state back instead of tracking
 * it.
 */
using Controllers;
using Controllers.Characters.LifeForm;
using UI.GameUi.GameInventory;
using UI.UiBaseControllers;
using UnityEngine;
using Controllers.MainManagers.ModelViewEvent;
using Controllers.Mechanics.Turret;

namespace UI.GameUi.Mechanics
{
	public class TurretPanel : UiBasePanelView, IModelViewSubscriber
	{
		[SerializeField] private InventorySlotsPanel _ammoInventoryPanel;
		[SerializeField] private GameObject _animalButton;
		[SerializeField] private UISprite _animalButtonBackground;
		[SerializeField] private GameObject _animalPredatorButton;
		[SerializeField] private UISprite _animalPredatorButtonBackground;
		[SerializeField] private GameObject _humanoidButton;
		[SerializeField] private UISprite _humanoidButtonBackground;
		[SerializeField] private GameObject _enemyHumanoidButton;
		[SerializeField] private UISprite _enemyHumanoidButtonBackground;
		[SerializeField] private GameObject _upgradeButton;

		private TurretController _turretController;
		
		/// <summary>
		/// Both colours come from the colour scheme data by key and are read once, at
		/// initialization.
		/// </summary>
		private Color _selectedColor;
		private Color _unselectedColor;

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_unselectedColor = Models.StaticData.GameColorSchemesData.GetColor("item_holder_unselected");
			_selectedColor = Models.StaticData.GameColorSchemesData.GetColor("item_holder_selected");

			// The ammo panel receives the same ShowParams as this panel.
			_ammoInventoryPanel.Initialize(ShowParams);
			// The cast throws if the value is not a TurretController, so no click handlers get
			// wired.
			_turretController = (TurretController) ShowParams["controller"];
			_turretController.ModelViewEventLink.Subscribe(this);

			// Shows the finder's current settings before any button is clicked.
			UpdateButtonBackgrounds();

			UIEventListener.Get(_animalButton).onClick += OnAnimalButtonClicked;
			UIEventListener.Get(_animalPredatorButton).onClick += OnAnimalPredatorButtonClicked;
			UIEventListener.Get(_humanoidButton).onClick += OnHumanoidButtonClicked;
			UIEventListener.Get(_enemyHumanoidButton).onClick += OnEnemyHumanoidButtonClicked;
			UIEventListener.Get(_upgradeButton).onClick += OnUpgradeButtonClicked;
		}

		public override void OnClose()
		{
			// Ends the subscription made in OnInitialize so that the closed panel stops receiving
			// messages.
			_turretController.ModelViewEventLink.Unsubscribe(this);
		}

		public void OnNewMessage(string type, object body = null)
		{
			if (type == "upgrade_state_changed")
			{
				// The body must be a bool; any other type makes this cast throw.
				_upgradeButton.SetActive((bool) body);
			}
		}

		#region Targeting

		private void OnAnimalButtonClicked(GameObject go)
		{
			UpdateAndNotifySetting(0);
		}

		private void OnAnimalPredatorButtonClicked(GameObject go)
		{
			UpdateAndNotifySetting(1);
		}

		private void OnHumanoidButtonClicked(GameObject go)
		{
			UpdateAndNotifySetting(2);
		}

		private void OnEnemyHumanoidButtonClicked(GameObject go)
		{
			UpdateAndNotifySetting(3);
		}

		public void OnUpgradeButtonClicked(GameObject go)
		{
			// Does nothing when no controller has been set.
			if (_turretController != null)
			{
				_turretController.Upgrade();
			}
		}

		private void UpdateAndNotifySetting(int position)
		{
			_turretController.OnTargetSettingsChangedAction(position);
			// Backgrounds are recoloured after the controller call so they reflect the finder's
			// updated flags.
			UpdateButtonBackgrounds();
		}

		private void UpdateButtonBackgrounds()
		{
			// Each finder flag drives one button: the selected colour when the flag is set, the
			// unselected colour otherwise.
			LifeFormTargetFinder finder = _turretController.TargetFinder;

			_animalButtonBackground.color = finder.FindAnimals ? _selectedColor : _unselectedColor;
			_animalPredatorButtonBackground.color = finder.FindPredatorAnimals ? _selectedColor : _unselectedColor;
			_humanoidButtonBackground.color = finder.FindHumanoids ? _selectedColor : _unselectedColor;
			_enemyHumanoidButtonBackground.color = finder.FindEnemyHumanoids ? _selectedColor : _unselectedColor;
		}
		#endregion Targeting
	}
}
