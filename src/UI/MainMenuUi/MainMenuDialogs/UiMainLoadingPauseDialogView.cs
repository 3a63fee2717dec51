/*
 * Screen shown during the initial load. Its choice buttons stay hidden until the player clicks the
 * root and MainGameLogic.StopLoading returns true. Continue resumes loading. Reset sets the
 * graphics preset to Low, saves the settings and then resumes. New game opens a confirm dialog and
 * starts a new game only when its Yes button is clicked. Each of these paths hides the buttons
 * again.
 */
using System.Collections.Generic;
using Controllers;
using Controllers.MainManagers;
using Models;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.MainMenuUi.MainMenuDialogs
{
	public class UiMainLoadingPauseDialogView : UiBaseScreenView
	{
		public GameObject ButtonsRoot;

		public GameObject ContinueLoadingButton;
		public GameObject NewGameButton;
		public GameObject ResetSettingsButton;

		protected override void OnInitialize()
		{
			ButtonsRoot.SetActive(false);

			// Handlers are assigned rather than added, which replaces any earlier ones.
			UIEventListener.Get(Root).onClick = OnRootClicked;
			UIEventListener.Get(ContinueLoadingButton).onClick = OnContinueLoadingClicked;
			UIEventListener.Get(NewGameButton).onClick = OnStartNewGameClicked;
			UIEventListener.Get(ResetSettingsButton).onClick = OnResetSettingsClicked;
		}

		private void OnContinueLoadingClicked(GameObject go)
		{
			GameManager.DataManager.MainGameLogic.ContinueLoadingGame();
			ButtonsRoot.SetActive(false);
		}

		private void OnStartNewGameClicked(GameObject go)
		{
			var confirmParams = new Dictionary<string , object>
			{
				{"text", "ui-confirm_delete_progress"},
				{"title", "ui-warning"},
				{"depth", 5002},
			};

			// The as-cast expects the ConfirmDialogView to carry a UiConfirmDialogView, so
			// StartNewGame runs only from its Yes button.
			var confirmDialog = GameManager.DisplayManager.ShowDialogView("ConfirmDialogView", confirmParams);
			(confirmDialog as UiConfirmDialogView).OnConfirm += StartNewGame;
		}

		private void OnResetSettingsClicked(GameObject go)
		{
			GameManager.DataManager.ResourcesManager.SettingsManager.CurrentPreset.GraphicsSettings.SetPreset(GameSettings.GraphicsPresets.Low);
			// Settings are saved before loading continues, so the Low preset is stored.
			GameManager.DataManager.ResourcesManager.SettingsManager.SaveSettings();

			GameManager.DataManager.MainGameLogic.ContinueLoadingGame();
			ButtonsRoot.SetActive(false);
		}

		private void OnRootClicked(GameObject go)
		{
			if(GameManager.DataManager.MainGameLogic.StopLoading())
			{
				ButtonsRoot.SetActive(true);
			}
		}

		private void StartNewGame()
		{
			GameManager.DataManager.MainGameLogic.StartNewGame();
			ButtonsRoot.SetActive(false);
		}
	}
}
