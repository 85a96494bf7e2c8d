using System;

[Serializable]
[ActionType(ActionType.Photography)]
public class Action_ChangePhotographyNode : Action_Base
{
	public PhotographyNode m_PhotographyNode;
	
	/// <summary>
	///   This constructor will setup the action for this action.
	/// </summary>
	public Action_ChangePhotographyNode() { }
	
	/// <summary>
	/// Sets the passed in photography node as the player's first person photography node
	/// </summary>
	public override void Execute()
	{
		base.Execute();
		// Only the reference is replaced; the node is not executed here.
		Player.m_This.m_FirstPersonPhotographyNode = m_PhotographyNode;
	}
}
