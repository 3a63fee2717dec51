/*
 * On each enable, shows a random localized tip from the keys tip_text_0 to tip_text_10, because
 * Random.Range excludes TipsCount.
 */
using Models;
using UnityEngine;

namespace UI.LoadingUi
{
	public class TipTextController : MonoBehaviour
	{
		public UILabel TipText;

		private const int TipsCount = 11;

		private void OnEnable()
		{
			TipText.text = Localization.Get("tip_text_" + UnityEngine.Random.Range(0, TipsCount));
		}
	}
}
