// Stand-in for the Google Play Games plug-in (GooglePlayGames.PlayGamesPlatform): activating marks
// the platform as Social's active one; signing out signs Social's local user out.
using UnityEngine;

// The game imports this namespace and uses nothing in it; this empty type of our own makes it exist.
namespace GooglePlayGames.BasicApi
{
    static class NamespacePlaceholder { }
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
