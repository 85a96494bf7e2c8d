/*
 * Emits m_EmitCount particles at once from the referenced system, which defaults to 1; nothing
 * happens if no system is assigned.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_EmitParticles : Action_Base
{
	public ParticleSystem m_ParticleSystem;
	public int m_EmitCount = 1;

    public Action_EmitParticles() { }

    public override void Execute()
    {
        base.Execute();
		if (m_ParticleSystem != null)
		{
        	m_ParticleSystem.Emit(m_EmitCount);
		}
    }
}
