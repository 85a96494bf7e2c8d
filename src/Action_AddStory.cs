/*
 * Unlocks a story when the timeline fires. It finds the story in StoriesManager by its string ID,
 * returns early if the save profile already has a state for it, and records it as found. If that
 * produces a new state, it plays the unlock sound and shows a localized message for four seconds.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_AddStory : Action_Base
{
    public string m_StoryID;
	public int m_StoryInstanceID;

    public Action_AddStory() { }
	
    public override void Execute()
    {
        base.Execute();

        int Index = StoriesManager.m_This.m_Stories.FindIndex(obj => 
			{
				return obj.m_Default.m_StoryID == m_StoryID;
			});

        // FindIndex returns -1 when no story's default ID matches, so the action logs an error and
        // stops.
        if (Index == -1)
        {
            Debug.LogError("AddStory Error: No Such Default Value " + m_StoryID + " in StoriesManager.");
            return;
        }

        Story story = StoriesManager.m_This.m_Stories[Index];
        // A state of 0 or more counts as already found, so the action returns before saving or
        // showing anything.
        if (SaveManager.GetCurrentSaveProfile().GetStoryState(Index) >= 0)
        {
            return;
        }
        
		SaveManager.StoryFound(Index, m_StoryInstanceID);

        bool NewState;
        StoryState state = StoriesManager.GetStoryState(Index, out NewState);	

        if (NewState)
        {
			const string storyUnlockName = "<Story Unlocked>";
			string title = LocalizationManager.LocalizeString(storyUnlockName);

			string unlock = LocalizationManager.LocalizeString("<" + m_StoryID + "_UNLOCK>");
            if (unlock == null) unlock = state.m_ThumbLabel;

			string titleString = LocalizationManager.LocalizeString("<" + m_StoryID + "_TITLE>");
			if (titleString == null) titleString = state.m_Title;

			// The fallback order is the localized unlock text, then the state's thumb label; if
			// that is null or empty, it uses the localized title, then the state's title.
			unlock = string.IsNullOrEmpty(unlock)? titleString: unlock;

			GameUI.m_This.m_GameUIAudio.PlayGameAudio(GameUIAudio.GameUIAudioType.STORY_UNLOCKED);
			StoryMessage.m_This.ShowStory(unlock, 4f);         
        }
    }
}
