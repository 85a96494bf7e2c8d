using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
[ActionDisplayName("ChangeGravity")]
public class Action_ChangeGravity : Action_Base
{
	/// <summary>
	/// The new value of gravity
	/// </summary>
	public float m_Gravity;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="Action_ChangeGravity"/> class.
	/// </summary>
	public Action_ChangeGravity()
	{}
	
	/// <summary>
	/// Executes the action.
	/// </summary>
	public override void Execute()
	{
		base.Execute();
		
		// Replaces the whole gravity vector; x and z become zero and a negative value pulls down.
		UnityEngine.Physics.gravity = new UnityEngine.Vector3(0.0f, m_Gravity, 0.0f);
	}
}
