using UnityEngine;

/// <summary>
/// Base of the camera controls. Shakes the camera it controls by the shared shake settings.
/// </summary>
public class CameraControlBase : MonoBehaviour
{
	/// <summary>
	/// The camera this control moves.
	/// </summary>
	public Camera m_Camera;

	/// <summary>
	/// Shared by every camera control; a magnitude of 0 means no shake.
	/// </summary>
	public static float m_ShakeMagnitude = 0f;
	public static float m_ShakeSpeed = 0f;

	private Vector3 m_ShakeOffset = Vector3.zero;

	/// <summary>
	/// Last frame's offset is taken off first, so the camera is back at its rest position before
	/// this frame's offset is added.
	/// </summary>
	protected virtual void LateUpdate()
	{
		if ( m_Camera == null )
		{
			return;
		}

		Transform cameraTransform = m_Camera.transform;
		cameraTransform.localPosition -= m_ShakeOffset;

		// The two axes swing at different rates so the shake does not move along a line.
		float t = Time.time * m_ShakeSpeed;
		m_ShakeOffset = new Vector3( Mathf.Sin( t ), Mathf.Sin( t * 1.3f + 1f ), 0f ) * m_ShakeMagnitude;

		cameraTransform.localPosition += m_ShakeOffset;
	}
}
