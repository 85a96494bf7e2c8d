/*
 * Starts a screen fade over m_Duration. A fade-in uses m_Color, which defaults to black; a
 * fade-out takes only the duration, so the color is not used.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_FadeScreen : Action_Base
{
	public float m_Duration;
	public bool m_FadeIn = true;
	public Color m_Color = Color.black;

    public Action_FadeScreen() { }

    public override void Execute()
    {
        base.Execute();
		
		if (m_FadeIn)
		{
			ScreenFader.FadeIn(m_Color, m_Duration, false);
		}
		else
		{
			ScreenFader.FadeOut(m_Duration);
		}
	}
}
