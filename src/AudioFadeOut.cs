using UnityEngine;
using System.Collections;

/// <summary>
/// AudioFadeOut Class
/// for fading out a sound track over a given time.
/// </summary>
public static class AudioFadeOut
{
	/// <summary>
	/// Lowers the volume linearly to zero over FadeTime seconds, then stops the clip and restores
	/// the original volume for later playback.
	/// </summary>
	public static IEnumerator FadeOut (AudioSource audioSource, float FadeTime) 
	{
		float startVolume = audioSource.volume;
		// If the volume starts at zero, the loop is skipped and the clip stops at once.
		while (audioSource.volume > 0) {
			audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
			yield return null;
		}

		audioSource.Stop ();
		audioSource.volume = startVolume;
	}
}
