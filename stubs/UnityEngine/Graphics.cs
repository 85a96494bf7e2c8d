// Stand-in for Unity's Graphics (blits only change the active render texture; nothing is drawn) and the
// full-screen movie modes of Handheld.
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) => RenderTexture.active = dest;
        public static void SetRenderTarget(RenderTexture rt) => RenderTexture.active = rt;
    }

    public enum FullScreenMovieControlMode { CancelOnInput, Hidden }

    public enum FullScreenMovieScalingMode { AspectFit, Fill }
}
