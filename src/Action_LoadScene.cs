/*
 * Runs a scene change when the action executes: it applies any loading-image override, then either
 * loads the menu, optionally flagging credits first, or loads a mission by index or by scene name.
 */
using System;
using UnityEngine;
using FullInspector;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_LoadScene : Action_Base
{
    public string m_SceneToLoad;
    public bool m_IsMenu;
    public bool m_GoToCredits;
    public string m_LoadingImageOverride;
    public int m_MissionIndex;
    public bool m_UseIndex;

    public override void Execute()
    {
        base.Execute();

        // A null or empty override leaves the loading image unchanged.
        if (!string.IsNullOrEmpty(m_LoadingImageOverride))
            LoadingScreen.SetImageOverride(m_LoadingImageOverride);

        if (m_IsMenu)
        {
            // The credits flag is only set on the menu path.
            if (m_GoToCredits)
                GameManager.m_PlayCredits = true;

            GameManager.LoadMenu();


        }
        else
        {
            // m_UseIndex decides which field is used, and the other one is ignored.
            if (m_UseIndex)
                GameManager.LoadMission(m_MissionIndex);
            else
                GameManager.LoadMission(m_SceneToLoad);
        }
    }

}
