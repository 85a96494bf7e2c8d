// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): activating marks
// the platform as Social's active one; signing out signs Social's local user out.
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus { Success, NotAuthenticated }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("PlayGamesPlatform.Activate");
            Social.PlatformActive = true;
            return Instance;
        }

        public SignInStatus Status => Social.localUser.authenticated ? SignInStatus.Success : SignInStatus.NotAuthenticated;

        public void SignOut() => Social.SignOut();
    }
}
