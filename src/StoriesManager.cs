using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stories of the game, found by index or by the ID of their default state.
/// </summary>
public class StoriesManager : MonoBehaviour
{
	public static StoriesManager m_This = null;

	public List<Story> m_Stories = new List<Story>();

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// The index of the first story whose default state has this ID, or -1 when there is none.
	/// </summary>
	public static int GetStoryIndexFromID( string id )
	{
		if ( m_This == null )
		{
			return -1;
		}

		return m_This.m_Stories.FindIndex( story => story.m_Default.m_StoryID == id );
	}

	/// <summary>
	/// The state of the story at index; newState is true once the save profile has it found.
	/// </summary>
	public static StoryState GetStoryState( int index, out bool newState )
	{
		newState = false;

		if ( m_This == null )
		{
			return null;
		}

		newState = SaveManager.GetCurrentSaveProfile().GetStoryState( index ) >= 0;

		return m_This.m_Stories[index].m_Default;
	}
}
