using UnityEngine;

/// <summary>
/// The game's UI in a mission scene; holds the UI sounds.
/// </summary>
public class GameUI : MonoBehaviour
{
	public static GameUI m_This = null;

	public GameUIAudio m_GameUIAudio;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}
}
