/*
 * Confirm dialog built on the warning dialog: the Yes button runs OnConfirm if it is set and then
 * closes the dialog.
 */
using System;
using Controllers;
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.MainMenuUi.MainMenuDialogs
{
	public class UiConfirmDialogView : UiWarningDialogView
	{
		public GameObject YesButton;

		public Action OnConfirm;

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The assignment replaces any earlier click handler on the button instead of adding
			// another.
			UIEventListener.Get(YesButton).onClick = YesButtonClicked;
		}

		private void YesButtonClicked(GameObject go)
		{
			if(OnConfirm != null)
				OnConfirm.Invoke();

			Close();
		}
	}
}
