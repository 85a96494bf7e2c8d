/*
 * Sets the global QualitySettings shadow distance to a whole-number value; the change stays until
 * something sets it again.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_AdjustShadowDistance : Action_Base
{
	public int m_newShadowDistance;

    public Action_AdjustShadowDistance() { }

    public override void Execute()
    {
        base.Execute();
		QualitySettings.shadowDistance = m_newShadowDistance;
    }
}
