using System;

namespace Tweening
{
	/// <summary>
	/// A rotation tween. PhotographyResultsUI only creates one and never sets it, so it keeps no
	/// rotation and UpdateValue has nothing to compute.
	/// </summary>
	[Serializable]
	public class QuaternionAnimator : DataAnimator
	{
		protected override void UpdateValue()
		{
		}
	}
}
