using System;

[Serializable]
[ActionType(ActionType.Photography)]
public class Action_BlockPhotographyInput : Action_Base
{
    public bool m_BlockInput;

    /// <summary>
    ///   This constructor will setup the action for this action.
    /// </summary>
    public Action_BlockPhotographyInput() { }

    /// <summary>
    /// Block photography input actions
    /// </summary>
    public override void Execute()
    {
        base.Execute();
		// The flag is set on the player singleton and stays until another action changes it.
		Player.m_This.m_BlockPhotographyInput = m_BlockInput;
    }
}
