/*
 * Closes the photography results overlay if it is active and enabled, clears the manager's results
 * flag, and closes the story browser immediately.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ClosePhotographyResultsScreen : Action_Base
{
    public Action_ClosePhotographyResultsScreen() { }

    public override void Execute()
    {
        base.Execute();
		if(PhotographyResultsOverlay.m_This.isActiveAndEnabled){
			PhotographyResultsOverlay.m_This.Close();
		}
		
		PhotographyManager.m_This.m_ShowResults = false;
		StoryBrowser.ImmediateClose();
    }
}
