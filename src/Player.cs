using UnityEngine;

/// <summary>
/// The player: the photography flags and node, and the rock throwing state.
/// </summary>
public class Player : MonoBehaviour
{
	public static Player m_This = null;

	/// <summary>
	/// While set, taking a picture is ignored.
	/// </summary>
	public bool m_BlockPhotographyInput = false;
	public PhotographyNode m_FirstPersonPhotographyNode;
	public bool m_PhotographyEnabled = false;
	public RockThrowingState m_RockThrowingState = RockThrowingState.Idle;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Puts the rock throwing back to idle, whatever it was doing.
	/// </summary>
	public void ForceIdle()
	{
		m_RockThrowingState = RockThrowingState.Idle;
	}
}
