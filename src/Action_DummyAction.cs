/*
 * Logs m_outputString to the Unity console each time the action runs.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_DummyAction : Action_Base
{
    public string m_outputString;

    public Action_DummyAction() { }

    public override void Execute()
    {
        base.Execute();
        Debug.Log(m_outputString);
    }
}
