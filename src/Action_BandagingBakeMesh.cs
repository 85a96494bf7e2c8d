/*
 * Starts the skinned mesh bake on the referenced Bandaging; an unset reference throws
 * NullReferenceException.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_BandagingBakeMesh : Action_Base
{
	public Bandaging m_Bandaging;

	public Action_BandagingBakeMesh()
	{
	}
	
	public override void Execute()
	{
		base.Execute();
		m_Bandaging.BeginSkinnedMeshBake ();
	}
}
