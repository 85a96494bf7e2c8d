// Stand-in for Unity's UnityEngine.Social and UnityEngine.SocialPlatforms (ILocalUser, IUserProfile):
// a sign-in service that answers from SOCIAL_SIGNED_IN (default "true") and SOCIAL_USER_ID
// (default "local-player"), records reported progress and logs the achievements page.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public string id => authenticated ? userId : "0";
            string userId;

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !string.Equals(Environment.GetEnvironmentVariable("SOCIAL_SIGNED_IN"), "false",
                    StringComparison.OrdinalIgnoreCase);
                userId = Environment.GetEnvironmentVariable("SOCIAL_USER_ID") ?? "local-player";
                callback?.Invoke(authenticated);
            }
        }

        static LocalUser user = new LocalUser();

        // Stand-in only: every (id, progress) reported, for the host to read.
        public static readonly List<(string id, double progress)> ReportedProgress = new List<(string id, double progress)>();

        // Stand-in only: set when a platform (GooglePlayGames) activates itself.
        public static bool PlatformActive;

        static Social()
        {
            Host.OnReset += () => { user = new LocalUser(); ReportedProgress.Clear(); PlatformActive = false; };
        }

        public static ILocalUser localUser => user;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            ReportedProgress.Add((achievementID, progress));
            callback?.Invoke(user.authenticated);
        }

        public static void ShowAchievementsUI() => Debug.Log("Social.ShowAchievementsUI");

        internal static void SignOut() => user.authenticated = false;
    }
}
