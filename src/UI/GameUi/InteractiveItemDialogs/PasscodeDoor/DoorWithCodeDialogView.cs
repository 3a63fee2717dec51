/*
 * Runs the keypad dialog for a code-locked door. Keypad buttons append characters through
 * AddSymbol, and DeleteLastSymbol trims them. Once the typed text reaches the password length,
 * KeypadPressed compares it with the door's password, then opens or closes the door and tints the
 * sprite green or red. The label text is the only input buffer. When the dialog is opened with an
 * "ImTeleport" key, the enter button is shown, and pressing it on an open door also teleports
 * through a TeleportToScene component on the door.
 */
using UI.UiBaseControllers;
using UnityEngine;

namespace UI.GameUi.InteractiveItemDialogs.PasscodeDoor
{
	public class DoorWithCodeDialogView : UiBaseDialogView
	{
		public UILabel PasscodeUiLabel;
		public UISprite PasscodeUiSprite;
		public GameObject TeleportButtonsPanel;
		public GameObject EnterButton;
		public GameObject CloseButton;
		public GameObject NotTeleportButtonsPanel;
		public GameObject CloseButton2;

		private Controllers.Mechanics.DoorWithCode _door;
		/// <summary>
		/// Set only by whether the "ImTeleport" key is present; its value is never read.
		/// </summary>
		private bool _imTeleport;
		private Color _standartColor;


		protected override void OnInitialize()
		{
			base.OnInitialize();
			_door = ShowParams["door"] as Controllers.Mechanics.DoorWithCode;

			if (ShowParams.ContainsKey("ImTeleport"))
				_imTeleport = true;

			if (_imTeleport)
			{
				TeleportButtonsPanel.SetActive(true);
				NotTeleportButtonsPanel.SetActive(false);
			}
			else
			{
				TeleportButtonsPanel.SetActive(false);
				NotTeleportButtonsPanel.SetActive(true);
			}

			UIEventListener.Get(CloseButton).onClick += OnCloseButtonClicked;
			UIEventListener.Get(CloseButton2).onClick += OnCloseButtonClicked;
			UIEventListener.Get(EnterButton).onClick += OnEnterButtonClicked;
			_standartColor = PasscodeUiSprite.color;
			PasscodeUiLabel.text = string.Empty;

			// An already open door shows its stored password and the open colour at once, so no
			// typing is needed.
			if (_door.IsOpen)
			{
				PasscodeUiLabel.text = _door.Password;
				PasscodeUiSprite.color = _door.IsOpen ? Color.green : Color.red;
			}
		}

		private void OnEnterButtonClicked(GameObject go)
		{
			Close();

			if (_door.IsOpen && _imTeleport)
				_door.GetComponent<Controllers.TeleportToScene>().Teleport();
		}

		private void OnCloseButtonClicked(GameObject go)
		{
			Close();
		}

		public void KeypadPressed()
		{
			if (!_door.IsOpen)
			{ 
				// Only a full-length entry is checked. For example, with PasswordLength 4 and "12"
				// typed, the sprite just returns to its starting colour.
				if(PasscodeUiLabel.text.Length == _door.PasswordLength)
				{
					if (PasscodeUiLabel.text == _door.Password)
						_door.Open();
					else
						_door.Close();

					PasscodeUiSprite.color = _door.IsOpen ? Color.green : Color.red;
				}
				else
				{
					PasscodeUiSprite.color = _standartColor;
				}
			}
		}

		public void AddSymbol(char symbol)
		{
			// Input stops at PasswordLength characters, and further presses are ignored.
			if (PasscodeUiLabel.text.Length < _door.PasswordLength)
				PasscodeUiLabel.text = string.Concat(PasscodeUiLabel.text, symbol);
		}

		public void DeleteLastSymbol()
		{
			if (!_door.IsOpen && PasscodeUiLabel.text.Length > 0)
			{
				var str = PasscodeUiLabel.text;
				PasscodeUiLabel.text = str.Remove(str.Length - 1);
			}
		}
	}

}
