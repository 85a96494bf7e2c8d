using UnityEngine;
using Xunit;

public class TimelineTests : EngineTest
{
	static ActionSet GravitySet(float time, float gravity)
	{
		ActionSet set = new ActionSet();
		set.Time = time;
		set.m_Actions = new Action_Base[] { new Action_ChangeGravity { m_Gravity = gravity } };
		return set;
	}

	[Fact]
	public void ColosseumFiresEachActionSetOnceAtItsTime()
	{
		Act act = new Act("Intro") { m_PlayOnStart = true };
		act.AddActionSet(GravitySet(0.5f, -1f));
		act.AddActionSet(GravitySet(1f, -2f));
		Add<Colosseum>(c => c.m_Acts = new[] { act });

		Host.Frames(4, 0.1f);
		Assert.Equal(new Vector3(0f, -9.81f, 0f), Physics.gravity);
		Host.Frames(2, 0.1f);
		Assert.Equal(-1f, Physics.gravity.y);
		Physics.gravity = Vector3.zero;
		Host.Frames(3, 0.1f);
		Assert.Equal(0f, Physics.gravity.y);
		Host.Frames(2, 0.1f);
		Assert.Equal(-2f, Physics.gravity.y);
		Assert.Equal(1, act.LastActionSetExecuted);
	}
}
