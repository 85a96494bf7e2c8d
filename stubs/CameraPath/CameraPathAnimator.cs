// Stand-in for the camera path plug-in's CameraPathAnimator: moves along a path of pathLength
// units at pathSpeed units a second; percentage (0..1) is the position on it.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public float pathSpeed = 10f;
    public float pathLength = 100f;
    public float percentage;

    void Update()
    {
        if (pathLength > 0f)
            percentage = Mathf.Clamp01(percentage + pathSpeed * Time.deltaTime / pathLength);
    }
}
