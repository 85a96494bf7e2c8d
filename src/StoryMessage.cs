using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message shown when a story is unlocked; it hides itself once its time is up.
/// </summary>
public class StoryMessage : MonoBehaviour
{
	public static StoryMessage m_This = null;

	public Text m_Text;

	private float m_TimeLeft = 0f;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Shows text for duration seconds of real time.
	/// </summary>
	public void ShowStory( string text, float duration )
	{
		m_Text.text = text;
		m_TimeLeft = duration;
		gameObject.SetActive( true );
	}

	void Update()
	{
		m_TimeLeft -= Time.unscaledDeltaTime;

		if ( m_TimeLeft <= 0f )
		{
			gameObject.SetActive( false );
		}
	}
}
