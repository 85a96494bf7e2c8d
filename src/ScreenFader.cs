using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the screen to a colour and back with a full screen image, shown while it covers.
/// </summary>
public class ScreenFader : MonoBehaviour
{
	public static ScreenFader m_This = null;

	public Image m_FadeImage;

	private ColorAnimator m_FadeAnimator = new ColorAnimator();
	/// <summary>
	/// Whether the fade runs on real time, so it goes on while the game's time is stopped.
	/// </summary>
	private bool m_UnscaledTime = false;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Fades the image in from clear to color over duration seconds, on real time when
	/// unscaledTime is set.
	/// </summary>
	public static void FadeIn( Color color, float duration, bool unscaledTime )
	{
		if ( m_This == null )
		{
			return;
		}

		Color from = color;
		from.a = 0f;

		m_This.m_UnscaledTime = unscaledTime;
		m_This.m_FadeImage.gameObject.SetActive( true );
		m_This.m_FadeImage.color = m_This.m_FadeAnimator.Set( Tweener.EaseType.Linear, duration, 0f, from, color );
	}

	/// <summary>
	/// Fades the image out from its colour to clear over duration seconds, on the same time as
	/// the last fade in, then hides it.
	/// </summary>
	public static void FadeOut( float duration )
	{
		if ( m_This == null )
		{
			return;
		}

		Color from = m_This.m_FadeImage.color;
		Color to = from;
		to.a = 0f;

		m_This.m_FadeImage.color = m_This.m_FadeAnimator.Set( Tweener.EaseType.Linear, duration, 0f, from, to, m_This.HideFadeImage );
	}

	void Update()
	{
		if ( m_FadeAnimator.Updatable() )
		{
			m_FadeImage.color = m_FadeAnimator.Update( m_UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime );
		}
	}

	void HideFadeImage()
	{
		m_FadeImage.gameObject.SetActive( false );
	}
}
