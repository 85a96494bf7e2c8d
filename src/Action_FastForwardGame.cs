using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
[ActionDisplayName("ChangeGameSpeed")]
public class Action_FastForwardGame : Action_Base
{
	/// <summary>
	/// The speed at which to fast-forward the game.
	/// </summary>
	public float m_Speed;

	/// <summary>
	/// While not in editor, also fastforward the actual game?
	/// </summary>
	public bool m_ApplyToLiveGame;

    /// <summary>
    ///   This constructor will setup the action for this action.
    /// </summary>
    public Action_FastForwardGame()
    {}

    /// <summary>
    ///   Execute this action, setting the game's time scale to the given speed
    /// </summary>
	public override void Execute()
	{
		// Outside the editor nothing runs, not even the base, unless m_ApplyToLiveGame is set.
		if (Application.isEditor || m_ApplyToLiveGame) 
		{
			base.Execute();		
			// Time scale also drives Time.deltaTime, so the timeline itself speeds up or slows
			// down.
			Time.timeScale = m_Speed;
			Debug.Log("Time scale: " + Time.timeScale);
		}
	}
}
