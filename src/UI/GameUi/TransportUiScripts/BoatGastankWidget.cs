/*
 * HUD widget for the boat's gas tank. SetBoatController binds the fuel slot view to
 * GasTank.FuelSlot and refreshes it on every item change, and each update draws GetFillPercent as
 * the sprite fill.
 */
using Controllers.Map;
using UI.GameUi.GameInventory;
using UI.GameUi.HUD;
using UnityEngine;

namespace UI.GameUi.TransportUiScripts
{
	public class BoatGastankWidget : UiBaseWidget
	{
		public UISprite GastankFuelAmountFilledSprite;
		public ItemHolderSlotViewController FuelSlotView;

		private GlobalBoatController _boatController;

		public void SetBoatController(GlobalBoatController boatController)
		{
			_boatController = boatController;
			FuelSlotView.SetItemHolderSlot(_boatController.GasTank.FuelSlot);
			FuelSlotView.Initialize();
			FuelSlotView.ItemHolderSlot.OnItemChange += Refresh;

			Refresh();
		}

		protected override void OnUpdate(float timeDelta)
		{
			// Skips drawing until a controller is set and reports Initialized.
			if (_boatController == null || !_boatController.Initialized)
			{
				return;
			}

			GastankFuelAmountFilledSprite.fillAmount = _boatController.GasTank.GetFillPercent();
		}

		public void Refresh()
		{
			FuelSlotView.UpdateView();
		}

		private void OnDestroy()
		{
			// Removes the handler added in SetBoatController; it relies on that call having set
			// ItemHolderSlot.
			FuelSlotView.ItemHolderSlot.OnItemChange -= Refresh;
		}
	}
}
