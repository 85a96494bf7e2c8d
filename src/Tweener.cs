using System;

/// <summary>
/// The easing curves the data animators use.
/// </summary>
public static class Tweener
{
	public enum EaseType
	{
		Linear,
		ExponentialOut
	}

	/// <summary>
	/// The eased value of t (0..1) for the ease type; 0 gives 0 and 1 gives 1.
	/// </summary>
	public static float Ease(EaseType easeType, float t)
	{
		switch (easeType)
		{
			case EaseType.ExponentialOut:
				// 1 - 2^(-10 t) falls just short of 1 at t = 1, so the end is given exactly.
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
			default:
				return t;
		}
	}
}
