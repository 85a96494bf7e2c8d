/*
 * Keeps the forward axis fixed and rolls the object around it so its up axis leans toward the
 * player camera, or toward Camera.main when that camera is missing or inactive.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraFacingHorizontalBillboard : MonoBehaviour {
	
	void Update () {
        if (PlayerCamera.m_This != null && PlayerCamera.m_This.gameObject.activeInHierarchy)
        {
            transform.LookAt(transform.forward + transform.position, (PlayerCamera.m_This.transform.position - transform.position).normalized);
        }
        else
        {
            transform.LookAt(transform.forward + transform.position, (Camera.main.transform.position - transform.position).normalized);
        }
	}
}
