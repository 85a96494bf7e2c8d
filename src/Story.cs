using System;
using UnityEngine;

/// <summary>
/// A story the player can find; m_Default is the state it shows.
/// </summary>
[Serializable]
public class Story
{
	public StoryState m_Default = new StoryState();
}

/// <summary>
/// What the story browser and the unlock message show of a story.
/// </summary>
[Serializable]
public class StoryState
{
	public string m_StoryID = string.Empty;
	public string m_Title = string.Empty;
	public string m_ThumbLabel = string.Empty;
}

// Callback when closing the story complete.
public delegate void StoryClosedCallback();

// Callback when an entry is called within a story.
public delegate void StoryEntryCallback(StoryState storyState);
