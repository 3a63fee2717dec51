/*
 * Loading screen. On show it takes the scene manager's current async load operation. Every frame
 * while that operation is not done, its progress is copied to the bar, and the bar is disabled
 * once the operation ends. HideScreen, which also runs when a level finishes loading, hides the
 * content and bar at once. It then starts a fade that waits one second, lowers the root widget's
 * alpha from 1 to 0 over two seconds, and closes the panel.
 */
using System.Collections;
using Controllers;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.LoadingUi
{
	public class LoaderScreen : UiBasePanelView
	{
		public UITexture LoaderBackgroundImage;
		public GameObject LoaderContent;
		public UiProgressBarController LoadingBar;

		private AsyncOperation _loadLevelAsyncOperation;

		/// <summary>
		/// True while a load is in progress, so the bar is disabled only once after the load ends.
		/// </summary>
		private bool _loadingLevel;

		protected override void OnShow()
		{
			_loadLevelAsyncOperation = GameManager.DataManager.MainGameLogic.GameScenesManager.LoadingAsyncOperation;
		}

		public void SetProgressBarFillAmount(float fillAmount)
		{
			LoadingBar.SetFillAmount(fillAmount);
		}

		public void SetProgressBarFillAmount(float fillAmount , string textToShow)
		{
			LoadingBar.SetFillAmount(fillAmount, textToShow);
		}

		public void HideScreen()
		{
			StartCoroutine(FadeBackground());
			LoaderContent.SetActive(false);
			LoadingBar.Disable();
		}

		/// <summary>
		/// Unity calls this after a scene has loaded.
		/// </summary>
		private void OnLevelWasLoaded(int level)
		{
			HideScreen();
		}

		private IEnumerator FadeBackground()
		{
			yield return new WaitForSeconds(1f);

			float fadeTime = 2f;
			float timeLeft = fadeTime;
			var widget = Root.GetComponent<UIWidget>();
			
			// Alpha falls with the remaining time; for example, with timeLeft at 1 of 2 seconds,
			// alpha is 0.5.
			while (timeLeft > 0)
			{
				widget.alpha = timeLeft/fadeTime;
				yield return new WaitForEndOfFrame();
				timeLeft -= Time.deltaTime;
			}

			Close();
		}
		
		private void Update()
		{
			CheckIfLoadingLevel();
		}

		private void CheckIfLoadingLevel()
		{
			if (_loadLevelAsyncOperation != null && !_loadLevelAsyncOperation.isDone)
			{
				LoadingBar.SetFillAmount(_loadLevelAsyncOperation.progress);
				_loadingLevel = true;
			}
			else if (_loadingLevel)
			{
				_loadingLevel = false;
				LoadingBar.Disable();
			}
		}
	}
}
