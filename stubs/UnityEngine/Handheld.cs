// Stand-in for Unity's UnityEngine.Handheld: playing a full-screen movie only logs it and returns.
namespace UnityEngine
{
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode,
            FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie: " + path + " " + controlMode + " " + scalingMode);
            return true;
        }
    }
}
