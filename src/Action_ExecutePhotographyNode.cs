using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Photography)]
[ActionDisplayName("PhotographyExecuteNode")]
public class Action_ExecutePhotographyNode : Action_Base
{
    public PhotographyNode m_PhotographyNode;

    /// <summary>
    ///   This constructor will setup the action for this action.
    /// </summary>
    public Action_ExecutePhotographyNode() { }

    /// <summary>
    /// Enables photography and executes the photography node.
    /// </summary>
    public override void Execute()
    {
        base.Execute();
		
		// Photography is turned on before the node runs, and m_PhotographyNode has to be set.
		Player.m_This.m_PhotographyEnabled = true;
		m_PhotographyNode.Execute();
    }
}
