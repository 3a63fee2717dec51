// Stand-in for Google Play Games: no sign-in service is reached here, so the local user never signs in.
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            private bool _enableSavedGames;

            public Builder EnableSavedGames()
            {
                _enableSavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { EnableSavedGames = _enableSavedGames };
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesClientConfiguration Configuration { get; private set; }
        public static PlayGamesPlatform Instance { get; private set; }
        public ILocalUser localUser { get; } = new LocalUserNotSignedIn();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            Instance ??= new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }
    }
}
