using UnityEngine;

/// <summary>
/// A character that walks along a camera path.
/// </summary>
public class NPC : MonoBehaviour
{
	public CameraPathAnimator m_PathAnimator;

	/// <summary>
	/// Sets the speed along the path and of the NPC's animation.
	/// </summary>
	public void ChangeMovementSpeed(float speed)
	{
		m_PathAnimator.pathSpeed = speed;

		Animator animator = GetComponent<Animator>();
		if (animator != null)
		{
			animator.speed = speed;
		}
	}
}
