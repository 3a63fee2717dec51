/*
 * Shows the application version, prefixed with "V ", in the label at start.
 */
using UnityEngine;

namespace UI.LoadingUi
{
	public class UiGameVersionLabel : MonoBehaviour
	{
		public UILabel VersionLabel;

		private void Start()
		{
			VersionLabel.text = "V " + Application.version;
		}
	}
}
