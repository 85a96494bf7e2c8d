using UnityEngine;

/// <summary>
/// The on-screen progress bar. Its shown state and progress are kept statically; the bar's game
/// object follows the shown state.
/// </summary>
public class ProgressBar : MonoBehaviour
{
	public static ProgressBar m_This = null;

	/// <summary>
	/// Progress from 0 to 1.
	/// </summary>
	public static float m_Progress = 0f;

	private static bool m_Activated = false;

	/// <summary>
	/// Shows or hides the bar.
	/// </summary>
	public static bool Activated
	{
		get { return m_Activated; }
		set
		{
			m_Activated = value;
			if (m_This != null)
			{
				m_This.gameObject.SetActive(value);
			}
		}
	}

	void Awake()
	{
		m_This = this;
		gameObject.SetActive(m_Activated);
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Grows the progress by amount, kept within 0..1.
	/// </summary>
	public static void IncrementProgress(float amount)
	{
		m_Progress = Mathf.Clamp(m_Progress + amount, 0f, 1f);
	}
}
