using System;
using UnityEngine;

namespace Tweening
{
	/// <summary>
	/// Tweens a rotation from a start to an end with Quaternion.Slerp, using the timing and looping
	/// that DataAnimator's Setup stores.
	/// </summary>
	[Serializable]
	public class QuaternionAnimator : DataAnimator
	{
		protected Quaternion m_Start = Quaternion.identity;
		protected Quaternion m_End = Quaternion.identity;
		protected Quaternion m_Current = Quaternion.identity;

		public Quaternion CurrentValue { get { return m_Current; } }

		public Quaternion EndValue { get { return m_End; } }

		public Quaternion Set(Tweener.EaseType easeType, float duration, float delay, Quaternion start, Quaternion end, DataAnimatorCallback callback = null)
		{
			return Set(easeType, duration, delay, start, end, 0, false, callback);
		}

		public Quaternion Set(Tweener.EaseType easeType, float duration, float delay, Quaternion start, Quaternion end, int timesToLoop, bool pingPong, DataAnimatorCallback callback)
		{
			Setup(easeType, duration, delay, timesToLoop, pingPong, callback);
			m_Start = start;
			m_End = end;
			m_Current = m_Start;
			return m_Start;
		}

		public Quaternion Update(float deltaTime)
		{
			UpdateAnimation(deltaTime);
			return m_Current;
		}

		protected override void UpdateValue()
		{
			m_Current = Quaternion.Slerp(m_Start, m_End, GetLerp());
		}
	}
}
