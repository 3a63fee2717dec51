/*
 * HUD widget for the boat engine. SetBoatController binds a repair-parts slot view to the engine's
 * RepairPartsSlot, wires the repair button to BoatEngine.Repair, and refreshes the slot view
 * whenever the slot's item changes. Once a controller is set, each update draws the engine
 * condition as a fill and as a whole-number label.
 */
using Controllers.Map;
using UI.GameUi.GameInventory;
using UI.GameUi.HUD;
using UnityEngine;

namespace UI.GameUi.TransportUiScripts
{
	public class BoatEngineWidget : UiBaseWidget
	{
		public ItemHolderSlotViewController RepairSlotView;
		public GameObject RepairEngineButton;
		public UILabel EngineConditionLabel;
		public UISprite EngineConditionFilledSprite;

		private GlobalBoatController _boatController;

		public void SetBoatController(GlobalBoatController boatController)
		{
			_boatController = boatController;
			UIEventListener.Get(RepairEngineButton).onClick += RepairEngine;
			RepairSlotView.SetItemHolderSlot(_boatController.BoatEngine.RepairPartsSlot);
			RepairSlotView.Initialize();
			RepairSlotView.ItemHolderSlot.OnItemChange += Refresh;

			Refresh();
		}

		void RepairEngine(GameObject go)
		{
			_boatController.BoatEngine.Repair();
		}

		protected override void OnUpdate(float timeDelta)
		{
			if (_boatController == null)
			{
				return;
			}

			// Condition is read on a 0 to 100 scale. For example, 74.6 gives a fillAmount of 0.746
			// and the label "75".
			EngineConditionFilledSprite.fillAmount = _boatController.BoatEngine.EngineCondition * 0.01f;
			EngineConditionLabel.text = _boatController.BoatEngine.EngineCondition.ToString("F0");
		}

		public void Refresh()
		{
			RepairSlotView.UpdateView();
		}

		private void OnDestroy()
		{
			// Relies on SetBoatController having run, so that the slot view has its
			// ItemHolderSlot.
			RepairSlotView.ItemHolderSlot.OnItemChange -= Refresh;
		}
	}
}
