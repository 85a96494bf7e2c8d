/*
 * Writes shake magnitude and speed into static fields of CameraControlBase, so the values are
 * shared rather than set on one camera.
 */
using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_CameraShake : Action_Base
{
	public float m_ShakeMagnitude;
	public float m_ShakeSpeed;

    public Action_CameraShake() { }

    public override void Execute()
    {
        base.Execute();

		CameraControlBase.m_ShakeMagnitude = m_ShakeMagnitude; 
		CameraControlBase.m_ShakeSpeed = m_ShakeSpeed; 
    }
}
