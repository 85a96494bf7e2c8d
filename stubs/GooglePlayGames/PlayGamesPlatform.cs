// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): activating marks
// the platform as Social's active one; signing out signs Social's local user out.
using UnityEngine;

// The game imports this namespace (and uses nothing in it); the enum gives it a real type.
namespace GooglePlayGames.BasicApi
{
    public enum SignInStatus { Success, NotAuthenticated }
}

namespace GooglePlayGames
{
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

        public void SignOut() => Social.SignOut();
    }
}
