/*
 * Sets up the social features. It adds ratings and achievements controllers to this GameObject and
 * initializes them with the GameManager instance. It then configures Google Play Games with saved
 * games enabled, makes it the active Social platform, and signs the local user in.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Models.Achievements;
using Models.Ratins;
using UnityEngine;

namespace Controllers
{
    public class SocialManager : MonoBehaviour
    {
        private GameManager _gameManager;

        public RatingsController RatingsController { get; private set; }

        public AchievementsController AchievementsController { get; private set; }

        public bool IsInitialized { get; set; } = false;

        public void Initialize()
        {
            _gameManager = GameManager.Instance;

            RatingsController = gameObject.AddComponent<RatingsController>();
            RatingsController.Init(_gameManager);

            AchievementsController = gameObject.AddComponent<AchievementsController>();
            AchievementsController.Init(_gameManager);

            var config = new PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .Build();
            // The configuration has to be built before it is passed in here, and Activate comes
            // after it, so that the Social calls below go through Play Games.
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.Activate();
            
            // IsInitialized becomes true only from a successful sign-in callback. If the user is
            // already authenticated at this point, it is left as it is.
            if (!Social.localUser.authenticated)
            {
                Social.localUser.Authenticate((success) =>
                {
                    if (success)
                    {
                        IsInitialized = true;
                    }
                });
            }
        }
    }
}
