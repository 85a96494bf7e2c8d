using UnityEngine;

/// <summary>
/// Plays the game's music.
/// </summary>
public class MusicManager : MonoBehaviour
{
	public static MusicManager m_This = null;

	public AudioSource m_Music;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Fades the music out over the given seconds.
	/// </summary>
	public static void TransitionToSilence(float seconds)
	{
		if (m_This == null)
			return;

		m_This.StartCoroutine(AudioFadeOut.FadeOut(m_This.m_Music, seconds));
	}
}
