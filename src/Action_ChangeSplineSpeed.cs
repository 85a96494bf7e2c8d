/*
 * Points an NPC at a camera path animator and sets both the path speed and the NPC's movement
 * speed to m_SpeedChange, optionally jumping to m_StartPercent first.
 */
using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ChangeSplineSpeed : Action_Base
{
	public CameraPathAnimator m_Animator;
	
	public float m_SpeedChange;
	public NPC m_NPC;
	
	public bool m_StartAtNewPercent;
	public float m_StartPercent;
	
    public Action_ChangeSplineSpeed() { }

    public override void Execute()
    {
        base.Execute();
		
		// Nothing changes unless both references are set.
		if (m_Animator != null && m_NPC != null)
		{
			m_Animator.pathSpeed = m_SpeedChange;
			if (m_StartAtNewPercent)
			{
				m_Animator.percentage = m_StartPercent;
			}
			m_NPC.m_PathAnimator	= m_Animator;
			m_NPC.ChangeMovementSpeed(m_SpeedChange);
		}
    }
}
