/*
 * Drives the boot sequence through its loading-screen dialogs: each test creates the game object
 * as the host does, then clicks views and steps the frame loop. It checks the pause menu, the
 * new-game confirmation, the settings reset, the privacy-policy prompt and the social sign-in
 * state. Stored preferences are read back from PlayerPrefs.json in the test's own data folder. The
 * active scene name shows whether loading has moved from Boot to Forest.
 */
using System.IO;
using Controllers;
using UI.GameUi.GameDialogs;
using UI.MainMenuUi.MainMenuDialogs;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class LoadingDialogsTests : SceneTest
    {
        /// <summary>
        /// Reads one key from the preferences file as a string; File.ReadAllText throws if the file
        /// has not been written yet, so this is only called after an action that stores a
        /// preference.
        /// </summary>
        private string SavedPref(string key) =>
            (string)Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(DataPath, "PlayerPrefs.json")))[key];

        /// <summary>
        /// Throws InvalidCastException if a screen other than the loading pause dialog is current.
        /// </summary>
        private static UiMainLoadingPauseDialogView PauseScreen(Controllers.GameManager game) =>
            (UiMainLoadingPauseDialogView)game.DisplayManager.CurrentScreen;

        [Fact]
        public void ClickOnTheLoadingScreenPausesOnlyBeforeLoadingBeginsAndContinueGoesOn()
        {
            var pause = PauseScreen(StartGame());
            // One second in, loading is still waiting, so a click on the screen can still open the
            // pause buttons.
            Run(1f);
            Assert.False(pause.ButtonsRoot.activeSelf);
            Click(pause.Root);
            Assert.True(pause.ButtonsRoot.activeSelf);
            // While paused, five more seconds pass without the scene leaving Boot.
            Run(5f);
            Assert.Equal("Boot", SceneManager.GetActiveScene().name);
            Click(pause.ContinueLoadingButton);
            Assert.False(pause.ButtonsRoot.activeSelf);
            Run(0.5f);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);

            EngineLoop.Reset();
            pause = PauseScreen(StartGame());
            // Run(3.04f) steps 92 frames of 1/30 s, about 3.07 s, just past the 3 s wait. The
            // click therefore comes after loading has begun and must not show the buttons.
            Run(3.04f);
            Click(pause.Root);
            Assert.False(pause.ButtonsRoot.activeSelf);
        }

        [Fact]
        public void NewGameAsksFirstAndYesClearsTheSave()
        {
            var game = StartGame();
            var pause = PauseScreen(game);
            // The save file is written by hand so that its removal can be seen.
            string save = Path.Combine(DataPath, "save.json");
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(save, "{}");
            Click(pause.Root);

            Click(pause.NewGameButton);
            var confirm = Object.FindObjectOfType<UiConfirmDialogView>();
            Assert.Equal(Localization.Get("ui-warning"), confirm.TitleLabel.text);
            Assert.Equal(Localization.Get("ui-confirm_delete_progress"), confirm.TextLabel.text);
            Assert.Equal(5002, confirm.Panel.depth);
            Click(confirm.CloseButton);
            // The closed dialog is expected to be gone only after a frame has run, so one step
            // comes before the lookup.
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<UiConfirmDialogView>());
            Assert.True(File.Exists(save) && pause.ButtonsRoot.activeSelf);

            Click(pause.NewGameButton);
            Click(Object.FindObjectOfType<UiConfirmDialogView>().YesButton);
            Assert.False(File.Exists(save));
            Assert.False(pause.ButtonsRoot.activeSelf);
            EngineLoop.Step(0.1f);
            Assert.Null(Object.FindObjectOfType<UiConfirmDialogView>());
        }

        [Fact]
        public void ResetSettingsStoresTheLowPresetAndGoesOnLoading()
        {
            var pause = PauseScreen(StartGame());
            Click(pause.Root);
            Click(pause.ResetSettingsButton);
            // The reset stores the lowest graphics preset and resumes loading, which reaches
            // Forest half a second later.
            Assert.Equal("Low", SavedPref("GraphicsPreset"));
            Run(0.5f);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void PrivacyPolicyOkStoresTheAcceptanceAndStartsTheDelayedLoading()
        {
            // Log collection starts before the game object exists so that the link-opening lines
            // are caught.
            var log = CollectLog();
            // Unlike StartGame, no acceptance is stored beforehand, so the privacy-policy dialog
            // comes first.
            new GameObject("GameManager").AddComponent<Controllers.GameManager>();
            var dialog = Object.FindObjectOfType<UiAcceptPrivacyPolicyDialog>();

            Click(dialog.OpenPrivacyPolicyButton);
            Click(dialog.OpenTermsAndConditionsButton);
            // Each of the two buttons is expected to log one OpenURL line for the game's website.
            Assert.Equal(2, log.FindAll(line => line.Contains("OpenURL: http://www.game-maker.example")).Count);
            Click(dialog.OkButton);
            Assert.Equal("1.0", SavedPref("AcceptedPrivacyPolicy"));
            // After 2.9 s (87 frames) the dialog is gone but Boot is still active; by 3.4 s the
            // load has reached Forest, which brackets the delayed start near 3 s.
            Run(2.9f);
            Assert.Null(Object.FindObjectOfType<UiAcceptPrivacyPolicyDialog>());
            Assert.Equal("Boot", SceneManager.GetActiveScene().name);
            Run(0.5f);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SignInGoesThroughThePlatformAndTheUserIsNotSignedIn()
        {
            StartGame();
            var social = Object.FindObjectOfType<SocialManager>();
            Assert.NotNull(social.RatingsController);
            // Both the manager's initialized flag and the platform's local user are expected to
            // stay unauthenticated after the start.
            Assert.False(social.IsInitialized || Social.localUser.authenticated);
        }
    }
}
