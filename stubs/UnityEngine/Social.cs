// Stand-in for Unity's Social API: no sign-in service is reached here, so the local user never signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
    }

    public class LocalUserNotSignedIn : ILocalUser
    {
        public bool authenticated => false;

        /// <summary>
        /// Authenticate always reports false to the callback, and authenticated stays false.
        /// Unity's local platform signs the user in.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            callback?.Invoke(false);
        }
    }

    public class LocalPlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new LocalUserNotSignedIn();
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        public static ISocialPlatform Active
        {
            get => _active ??= new LocalPlatform();
            set => _active = value;
        }

        public static ILocalUser localUser => Active.localUser;
    }
}
