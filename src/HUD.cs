using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game heads-up display: its pause and photography mode buttons.
/// </summary>
public class HUD : MonoBehaviour
{
	public static HUD m_This = null;

	public Button m_PauseButton;
	public Button m_PhotographyModeButton;
	/// <summary>
	/// Whether the escape key is read; a full screen movie turns it off.
	/// </summary>
	public bool m_GetEscapeInput = true;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}
}
