using UnityEngine;

/// <summary>
/// A set of clips to pick from.
/// </summary>
public class AudioClipHolder : MonoBehaviour
{
	public AudioClip[] m_AudioClips;

	/// <summary>
	/// Picks a clip at random; index receives its place in m_AudioClips.
	/// </summary>
	public AudioClip GetRandomAudioClip(ref int index)
	{
		index = Random.Range(0, m_AudioClips.Length);
		return m_AudioClips[index];
	}
}
