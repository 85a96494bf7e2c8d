/*
 * Calls a named method on a MonoBehaviour through SendMessage, activating its GameObject for the
 * call if it is inactive.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_Invoke : Action_Base
{
	public MonoBehaviour m_Script;
	public string m_Function;

    public Action_Invoke() { }

    public override void Execute()
    {
        base.Execute();
		if (m_Script != null && m_Function != null && m_Function != string.Empty)
		{
			// Unity does not send messages to inactive objects, so the object is switched on
			// first.
			if (!m_Script.gameObject.activeSelf)
			{
				m_Script.gameObject.SetActive(true);
				isDeactivated = true;
			}
            
			m_Script.SendMessage(m_Function);
            
			// isDeactivated records that this call did the activating, so only then is the object
			// switched back off.
			if (isDeactivated)
			{
				m_Script.gameObject.SetActive(false);
				isDeactivated = false;
			}
		}
	}

	private bool isDeactivated;
}
