/*
 * Each frame, points this object's forward axis at the player camera.
 */
using UnityEngine;

public class BillboardPlane : MonoBehaviour {

    void Update()
    {       
        if (PlayerCamera.m_This != null)
        {
            transform.LookAt(PlayerCamera.m_This.transform);
        }
    }
}
