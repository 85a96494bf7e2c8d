/*
 * Destroys a GameObject when run, either right away or after m_Delay.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_Destroy : Action_Base
{
	public GameObject m_GameObject;
	public float m_Delay = 0;

    public Action_Destroy() { }

    public override void Execute()
    {
        base.Execute();
		
		if (m_GameObject != null)
		{
			// A zero or negative delay uses the call without a delay; a positive delay schedules
			// the destruction.
			if (m_Delay <= 0)
			{
				UnityEngine.Object.Destroy(m_GameObject);
			}
			else
			{
				UnityEngine.Object.Destroy(m_GameObject, m_Delay);
			}
		}
    }
}
