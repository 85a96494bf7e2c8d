using UnityEngine;

/// <summary>
/// Plays the game UI's sounds.
/// </summary>
public class GameUIAudio : MonoBehaviour
{
	public enum GameUIAudioType
	{
		STORY_UNLOCKED
	}

	public AudioSource m_AudioSource;
	/// <summary>
	/// One clip for each GameUIAudioType value, in the enum's order.
	/// </summary>
	public AudioClip[] m_Clips;

	public void PlayGameAudio( GameUIAudioType type )
	{
		m_AudioSource.PlayOneShot( m_Clips[( int ) type] );
	}
}
