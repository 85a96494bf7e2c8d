/*
 * Turns the progress bar on if needed, then increments it by either a ratio or a fixed percent.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_IncrementSlider : Action_Base
{
	public bool m_UseRatio;
	public float m_Percent;
	public float m_Increment;
	public float m_MaxValue;

    public Action_IncrementSlider() { }

    public override void Execute()
    {
        base.Execute();
		
		if (!ProgressBar.Activated)
		{
			ProgressBar.Activated = true;
		}
		
		if (m_UseRatio)
		{
			// Ratio mode adds m_Increment / m_MaxValue, so 5 and 20 give 0.25; a zero max gives
			// infinity or NaN instead of an exception.
			float ratio = m_Increment/m_MaxValue;
			ProgressBar.IncrementProgress(ratio);
		}
		else
		{
			ProgressBar.IncrementProgress(m_Percent);
		}
    }
}
