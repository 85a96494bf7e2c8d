// Stand-in for Unity's UnityEngine.Camera: a perspective camera (looks along its +z; screen origin bottom-left).
using System.Linq;

namespace UnityEngine;

public class Camera : Behaviour
{
    public static Camera main => allCameras.FirstOrDefault(c => c.CompareTag("MainCamera"));
    public static Camera[] allCameras => Host.Live<Camera>().Where(c => c.isActiveAndEnabled).ToArray();

    public float fieldOfView { get; set; } = 60f;
    public float nearClipPlane { get; set; } = 0.3f;
    public RenderTexture targetTexture { get; set; }
    public int pixelWidth => (object)targetTexture != null ? targetTexture.width : Screen.width;
    public int pixelHeight => (object)targetTexture != null ? targetTexture.height : Screen.height;

    // Half the view's height at distance 1.
    float Slope => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

    /// <summary>
    /// Projects only as a perspective camera that fills the screen; Unity also handles orthographic
    /// cameras and viewport rects.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float h = Slope * position.z, w = h * pixelWidth / pixelHeight;
        var local = new Vector3((position.x / pixelWidth * 2f - 1f) * w, (position.y / pixelHeight * 2f - 1f) * h, position.z);
        return transform.position + transform.rotation * local;
    }
}
