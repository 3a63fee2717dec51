using UnityEngine;

namespace UI.MainMenuUi.MainMenuOthers
{
	/// <summary>
	/// A menu button that shows one of two looks: EnableState when on, DisableState when off.
	/// </summary>
	public class UiMenuButtonWithId : MonoBehaviour
	{
		public GameObject EnableState;
		public GameObject DisableState;
	}
}
