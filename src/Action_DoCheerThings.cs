/*
 * Calls one of three static JoinCheer methods, chosen by m_ActionToTake, which defaults to
 * DisableCheer.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_DoCheerThings : Action_Base
{
    public enum CheerActions
    {
        EnableCheer,
        DisableCheer,
        EnterCheer
    }

    public GameObject m_GameObject;
    public bool m_Active;
    public CheerActions m_ActionToTake = CheerActions.DisableCheer;

    public Action_DoCheerThings() { }

    public override void Execute()
    {
		base.Execute();

        // Each enum value calls the static method of the same name; a value outside the enum
        // matches no case, so nothing happens.
        switch(m_ActionToTake)
        {
            case CheerActions.DisableCheer:
                JoinCheer.DisableCheer();
                break;
            case CheerActions.EnableCheer:
				JoinCheer.EnableCheer();
                break;
            case CheerActions.EnterCheer:
                JoinCheer.EnterCheer();
                break;
        }
    }
}
