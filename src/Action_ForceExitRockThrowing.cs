/*
 * Forces the player into idle through Player.ForceIdle when run.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ForceExitRockThrowing : Action_Base
{
    public Action_ForceExitRockThrowing() { }

    public override void Execute()
    {
        base.Execute();
		Player.m_This.ForceIdle();
    }
}
