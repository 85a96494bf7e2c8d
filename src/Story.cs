using UnityEngine;

// Callback when closing the story complete.
public delegate void StoryClosedCallback();

// Callback when an entry is called within a story.
public delegate void StoryEntryCallback(StoryState storyState);
