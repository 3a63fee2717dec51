/*
 * Keypad key that passes its configured Symbol to the door dialog's AddSymbol when pressed.
 */
using UnityEngine;

namespace UI.GameUi.InteractiveItemDialogs.PasscodeDoor
{
    public class KeypadButton : MonoBehaviour
    {
	    public DoorWithCodeDialogView View;
	    public char Symbol;

		public void OnButtonPressed()
		{
			View.AddSymbol(Symbol);
		}
	}
}
