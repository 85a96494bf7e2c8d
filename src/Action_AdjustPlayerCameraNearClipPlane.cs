/*
 * Sets the player camera's near clip plane to m_setClipVal when run, with no clamping.
 */
using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_AdjustPlayerCameraNearClipPlane : Action_Base
{
	public float m_setClipVal;

    public Action_AdjustPlayerCameraNearClipPlane() { }

    public override void Execute()
    {
        base.Execute();
		
		PlayerCamera.m_This.m_Camera.nearClipPlane = m_setClipVal;
    }
}
