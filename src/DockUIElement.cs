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
	
	void Awake () {
        CalcCamRelativePosition();
	}

	/// <summary>
	/// Recomputed every frame so the element follows resolution changes and camera movement.
	/// </summary>
	void Update () {
        CalcCamRelativePosition();
	}
    
    private void CalcCamRelativePosition()
    {
        // y and z hold screen x and y in pixels, and each case scales them by 0, 0.5 or 1. On a
        // 1920x1080 screen TopMiddle gives (960, 1080).
        float y = Screen.width;
        float z = Screen.height;
        switch (m_DockLocation)
        {
            case DockLocation.TopLeft:
                y *= 0f;
                z *= 1f;
                break;
            case DockLocation.TopMiddle:
                y *= 0.5f;
                z *= 1f;
                break;
            case DockLocation.TopRight:
                y *= 1f;
                z *= 1f;
                break;
            case DockLocation.MiddleLeft:
                y *= 0f;
                z *= 0.5f;
                
                break;
            case DockLocation.ScreenCenter:
                y *= 0.5f;
                z *= 0.5f;
                break;
            case DockLocation.MiddleRight:
                y *= 1f;
                z *= 0.5f;
            
                break;
            case DockLocation.BottomLeft:
                y *= 0f;
                z *= 0f;
                break;
            case DockLocation.BottomMiddle:
                y *= 0.5f;
                z *= 0f;              
                break;
            case DockLocation.BottomRight:
                y *= 1f;
                z *= 0f;                
                break;
        }

        // The offset is in pixels. A z of 0.5 places the element half a world unit in front of
        // m_RenderCamera.
        Vector3 finalPos = new Vector3(y + m_DockLocationOffset.x, z + m_DockLocationOffset.y, 0.5f);
        finalPos = m_RenderCamera.ScreenToWorldPoint(finalPos);        
        transform.position = finalPos;       
    }

}
