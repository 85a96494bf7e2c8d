/*
 * Starts the skinned mesh bake on the referenced BloodWipe; an unset reference throws
 * NullReferenceException.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_BloodwipeBakeMesh : Action_Base
{
	public BloodWipe m_Bloodwipe;

	public Action_BloodwipeBakeMesh()
	{
	}
	
	public override void Execute()
	{
		base.Execute();
		m_Bloodwipe.BeginSkinnedMeshBake();
	}
}
