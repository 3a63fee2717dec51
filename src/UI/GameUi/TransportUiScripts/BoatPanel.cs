/*
 * Panel hosting the engine and gas tank widgets. A GlobalBoatController found under
 * ShowParams["model"] is handed to both widgets, each before its Initialize call, while a missing
 * or wrong-typed model hides the root.
 */
using Controllers.Map;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.TransportUiScripts
{
	public class BoatPanel : UiBasePanelView
	{
		public BoatEngineWidget EngineWidget;
		public BoatGastankWidget GastankWidget;

		private GlobalBoatController _boatController;

		protected override void OnInitialize()
		{
			// Without ShowParams nothing is set up here, but SetBoatController can still be called
			// directly.
			if (ShowParams != null)
			{
				var model = ShowParams["model"] as GlobalBoatController;

				if (model != null)
				{
					SetBoatController(model);
				}
				else
				{
					Root.SetActive(false);
				}
			}
		}

		public void SetBoatController(GlobalBoatController boatController)
		{
			_boatController = boatController;
			EngineWidget.SetBoatController(_boatController);
			EngineWidget.Initialize();
			GastankWidget.SetBoatController(_boatController);
			GastankWidget.Initialize();
		}
	}
}
