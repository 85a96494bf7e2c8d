/*
 * Pins an object to one of nine screen anchors of m_RenderCamera, plus a pixel offset, and
 * recomputes the world position every frame so it follows resolution and camera changes.
 * m_RenderCamera must be assigned.
 */
using UnityEngine;

public class DockUIElement : MonoBehaviour {
    
    public enum DockLocation
    { 
        TopLeft, TopMiddle, TopRight,
        MiddleLeft, ScreenCenter, MiddleRight,
        BottomLeft, BottomMiddle, BottomRight
    }

    public Camera m_RenderCamera;
    public DockLocation m_DockLocation;    
    public Vector3 m_DockLocationOffset;
	
	/// <summary>
	/// Doing this in Awake docks the object before its first rendered frame.
	/// </summary>
	void Awake () {
        CalcCamRelativePosition();
	}

	void Update () {
        CalcCamRelativePosition();
	}
    
    private void CalcCamRelativePosition()
    {
        // x and y are screen pixels, and each case scales them by 0, 0.5 or 1. On a 1920x1080
        // screen TopMiddle gives (960, 1080).
        float x = Screen.width;
        float y = Screen.height;
        // Any value outside the nine cases leaves x and y at the full screen size, the TopRight
        // corner.
        switch (m_DockLocation)
        {
            case DockLocation.TopLeft:
                x *= 0f;
                y *= 1f;
                break;
            case DockLocation.TopMiddle:
                x *= 0.5f;
                y *= 1f;
                break;
            case DockLocation.TopRight:
                x *= 1f;
                y *= 1f;
                break;
            case DockLocation.MiddleLeft:
                x *= 0f;
                y *= 0.5f;
                
                break;
            case DockLocation.ScreenCenter:
                x *= 0.5f;
                y *= 0.5f;
                break;
            case DockLocation.MiddleRight:
                x *= 1f;
                y *= 0.5f;
            
                break;
            case DockLocation.BottomLeft:
                x *= 0f;
                y *= 0f;
                break;
            case DockLocation.BottomMiddle:
                x *= 0.5f;
                y *= 0f;              
                break;
            case DockLocation.BottomRight:
                x *= 1f;
                y *= 0f;                
                break;
        }

        // The x and y of m_DockLocationOffset are added in pixels after the anchor scaling and its
        // z is ignored; the fixed 0.5 depth puts the point half a world unit in front of the
        // camera.
        Vector3 finalPos = new Vector3(x + m_DockLocationOffset.x, y + m_DockLocationOffset.y, 0.5f);
        finalPos = m_RenderCamera.ScreenToWorldPoint(finalPos);        
        transform.position = finalPos;       
    }

}
