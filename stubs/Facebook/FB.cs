// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init initializes at once and calls back;
// ActivateApp logs; FB.HideUnity lets the host act as the SDK hiding or showing the game.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        static HideUnityDelegate hideUnity;

        static FB() { Host.OnReset += () => { IsInitialized = false; hideUnity = null; }; }

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            hideUnity = onHideUnity;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("FB.ActivateApp");

        // Stand-in only: the SDK hides (false) or shows (true) the game.
        public static void HideUnity(bool shown) => hideUnity?.Invoke(shown);
    }
}
