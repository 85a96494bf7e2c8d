using UnityEngine;

/// <summary>
/// A character that walks along a camera path.
/// </summary>
public class NPC : MonoBehaviour
{
	public CameraPathAnimator m_PathAnimator;

	/// <summary>
	/// Sets the speed along the path.
	/// </summary>
	public void ChangeMovementSpeed(float speed)
	{
		m_PathAnimator.pathSpeed = speed;
	}
}
