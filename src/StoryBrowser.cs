using UnityEngine;

/// <summary>
/// The story browser: shows the stories, calling back on each story shown and when it closes.
/// </summary>
public class StoryBrowser : MonoBehaviour
{
	public static StoryBrowser m_This = null;

	/// <summary>
	/// The index of the story shown, -1 before any.
	/// </summary>
	public int m_StoryIndex = -1;

	private StoryEntryCallback m_EntryCallback;
	private StoryClosedCallback m_ClosedCallback;

	/// <summary>
	/// Registers the browser, which must be active for this to run, then hides it until Open.
	/// </summary>
	void Awake()
	{
		m_This = this;
		gameObject.SetActive( false );
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Shows the browser. entryCallback is called with each story shown and closedCallback when
	/// the close button closes it; either may be null.
	/// </summary>
	public static void Open( StoryEntryCallback entryCallback, StoryClosedCallback closedCallback )
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.m_EntryCallback = entryCallback;
		m_This.m_ClosedCallback = closedCallback;
		m_This.gameObject.SetActive( true );
	}

	public static void ShowStory( int index )
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.m_StoryIndex = index;

		if ( m_This.m_EntryCallback != null )
		{
			bool newState;
			m_This.m_EntryCallback( StoriesManager.GetStoryState( index, out newState ) );
		}
	}

	/// <summary>
	/// Hides the browser without calling the closed callback.
	/// </summary>
	public static void ImmediateClose()
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.gameObject.SetActive( false );
	}

	/// <summary>
	/// The close button's handler: hides the browser and calls the closed callback.
	/// </summary>
	public void OnCloseButtonPressed()
	{
		gameObject.SetActive( false );

		if ( m_ClosedCallback != null )
		{
			m_ClosedCallback();
		}
	}
}
