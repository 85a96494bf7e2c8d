using UnityEngine;
using System;

[Serializable]
[ActionType(ActionType.ActionBase)]
public class Action_Base
{
	public Action_Base()
	{
	}

	/// <summary>
	/// Clone the base action, probably want to override this method in your action
	/// </summary>
	/// <returns>the new Action object</returns>
	public virtual Action_Base Clone()
	{
		// Shallow copy: reference fields such as lists and scene objects are shared with the
		// original.
		return MemberwiseClone() as Action_Base;
	}
	
	/// <summary>
	/// "Runs" the action, very basically.
	/// </summary>
	public virtual void Execute()
	{
	}
}
