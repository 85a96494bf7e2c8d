/*
 * Activates the referenced Compress, first switching its GameObject on when it isn't active in the
 * hierarchy.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_CompressWound : Action_Base
{
	public Compress m_Compress;

    public Action_CompressWound() { }

    public override void Execute()
    {
        base.Execute();
		
		// SetActive sets only this object's own flag; an inactive parent still keeps it inactive
		// in the hierarchy.
		if(!m_Compress.gameObject.activeInHierarchy){
			m_Compress.gameObject.SetActive(true); 
		}
		m_Compress.Activate();
    }
}
