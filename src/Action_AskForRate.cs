/*
 * Writes a log line and then asks GameManager for a rating prompt.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_AskForRate : Action_Base
{
	private const string AppID = "APP_STORE_ID_PLACEHOLDER";
	public bool m_AlwaysShow = false;

    public Action_AskForRate() { }

    /// <summary>
    /// Ask for Rating via our GameManager
    /// </summary>
    public override void Execute()
    { 
        base.Execute();

		Debug.Log ("SHOULD BE SHOWING APP RATING");
		// m_AlwaysShow is passed on unchanged and defaults to false.
		GameManager.AskForRating(m_AlwaysShow);
    }
}
