using System;
using UnityEngine;

/// <summary>
/// Timing of a tween: delay, duration, loops and ping-pong. Subclasses keep the value and compute
/// it in UpdateValue from GetLerp.
/// </summary>
[Serializable]
public abstract class DataAnimator
{
	protected Tweener.EaseType m_EaseType;
	protected float m_Duration;
	protected bool m_PingPong;
	protected DataAnimatorCallback m_Callback;

	/// <summary>
	/// Time into the current pass, delay left, loops left and whether the pass runs backwards.
	/// </summary>
	protected float m_Time;
	protected float m_DelayLeft;
	protected int m_LoopsLeft;
	protected bool m_Reversed;

	protected bool m_SetUp;
	protected bool m_Finished;

	protected void Setup(Tweener.EaseType easeType, float duration, float delay, int timesToLoop, bool pingPong, DataAnimatorCallback callback)
	{
		m_EaseType = easeType;
		m_Duration = duration;
		m_PingPong = pingPong;
		m_Callback = callback;

		m_Time = 0f;
		m_DelayLeft = delay;
		m_LoopsLeft = timesToLoop;
		m_Reversed = false;
		m_SetUp = true;
		m_Finished = false;
	}

	/// <summary>
	/// True while the animation is set up and not finished.
	/// </summary>
	public bool Updatable()
	{
		return m_SetUp && !m_Finished;
	}

	protected void UpdateAnimation(float deltaTime)
	{
		if (!Updatable())
		{
			return;
		}

		// The delay is used up first; the time left over in this frame goes to the animation.
		if (m_DelayLeft > 0f)
		{
			m_DelayLeft -= deltaTime;
			if (m_DelayLeft > 0f)
			{
				return;
			}
			deltaTime = -m_DelayLeft;
			m_DelayLeft = 0f;
		}

		m_Time += deltaTime;

		// Each finished pass starts another while loops are left; ping-pong turns each one around.
		while (m_Time >= m_Duration && m_LoopsLeft > 0)
		{
			m_Time -= m_Duration;
			m_LoopsLeft--;
			if (m_PingPong)
			{
				m_Reversed = !m_Reversed;
			}
		}

		if (m_Time >= m_Duration)
		{
			m_Time = m_Duration;
			UpdateValue();
			// Marked finished before the callback, so the callback may set the animation again.
			m_Finished = true;
			if (m_Callback != null)
			{
				m_Callback();
			}
			return;
		}

		UpdateValue();
	}

	/// <summary>
	/// The eased position in the current pass, 0 at the start and 1 at the end (backwards on a
	/// reversed pass).
	/// </summary>
	protected float GetLerp()
	{
		float t = m_Duration > 0f ? Mathf.Clamp(m_Time / m_Duration, 0f, 1f) : 1f;
		if (m_Reversed)
		{
			t = 1f - t;
		}
		return Tweener.Ease(m_EaseType, t);
	}

	protected abstract void UpdateValue();
}
