using System;

[System.Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ActivatePauseButton: Action_Base
{
	public bool activated = true;
	
	public Action_ActivatePauseButton ()
	{
	}

	/// <summary>
	/// Execute this action, activate the control menu pause button per the public value
	/// </summary>
	public override void Execute()
	{
		base.Execute();

		// Writes to the HUD singleton, so HUD.m_This must exist when this runs.
		HUD.m_This.m_PauseButton.gameObject.SetActive(activated);
	}
}
