using UnityEngine;

/// <summary>
/// The sounds of the photography results screen.
/// </summary>
public class PhotographySounds : MonoBehaviour
{
	public enum UISounds
	{
		ResultsShowHistorical,
		ResultsShowYours
	}

	public static PhotographySounds m_This = null;

	public AudioSource m_AudioSource;
	/// <summary>
	/// One clip for each UISounds value, in the enum's order.
	/// </summary>
	public AudioClip[] m_Clips;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	public static void PlayOneShotSound( UISounds sound )
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.m_AudioSource.PlayOneShot( m_This.m_Clips[( int ) sound] );
	}
}
