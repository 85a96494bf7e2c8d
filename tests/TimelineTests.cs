/*
 * Tests the act timeline: action sets firing at their times, acts played by name and while paused,
 * progress with pause and stop, and editing of sets and actions. Each test builds acts from
 * gravity-changing action sets, adds a Colosseum through the EngineTest base, steps the host by
 * fixed frame times, then checks Physics.gravity or act state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimelineTests : EngineTest
{
	/// <summary>
	/// Builds a set that fires one gravity change at the given time, so a firing shows up in
	/// Physics.gravity.
	/// </summary>
	static ActionSet GravitySet(float time, float gravity)
	{
		var set = new ActionSet();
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
		// Four 0.1 s frames stay short of the first set at 0.5 s, so gravity keeps Unity's default
		// of -9.81.
		Host.Frames(4, 0.1f);
		Assert.Equal(-9.81f, Physics.gravity.y);
		Host.Frames(2, 0.1f);
		Assert.Equal(-1f, Physics.gravity.y);
		// Zeroing gravity and seeing it stay zero shows the 0.5 s set does not fire a second time.
		Physics.gravity = Vector3.zero;
		Host.Frames(3, 0.1f);
		Assert.Equal(0f, Physics.gravity.y);
		Host.Frames(2, 0.1f);
		Assert.Equal(-2f, Physics.gravity.y);
		Assert.Equal(1, act.LastActionSetExecuted);
	}

	[Fact]
	public void PlayActAndPausedGame()
	{
		Act[] acts = { new Act("A"), new Act("B") { m_RunWhilePaused = true }, new Act("A") };
		foreach (Act act in acts)
			act.AddActionSet(GravitySet(5f, 0f));
		Add<GameManager>();
		GameManager.m_ForcedScene = "Arena";
		GameManager.LoadForced();
		Assert.True(Host.RunUntil(GameManager.InGame));
		Add<Colosseum>(c => c.m_Acts = acts);
		Colosseum.PlayAct("A");
		Colosseum.PlayAct("B");
		// Both playing acts advance 2 × 0.25 = 0.5 s. After the pause only B, which runs while
		// paused, reaches 1. The second act named "A" stays at 0, so PlayAct("A") started only one
		// act.
		Host.Frames(2, 0.25f);
		GameManager.Pause(true);
		Host.Frames(2, 0.25f);
		Assert.Equal(new[] { 0.5f, 1f, 0f }, acts.Select(a => a.m_CutsceneTimer));
	}

	[Fact]
	public void ActProgressPauseFinishAndStop()
	{
		Act act = new Act("A") { m_PlayOnStart = true };
		act.AddActionSet(GravitySet(0f, -3f));
		act.AddActionSet(GravitySet(1f, -1f));
		Add<Colosseum>(c => c.m_Acts = new[] { act });
		Host.Frames(2, 0.25f);
		// Sets span 0 to 1 s, so 0.5 s elapsed gives progress 0.5.
		Assert.Equal((0.5f, -3f), (act.GetProgress(), Physics.gravity.y));
		act.Pause(true);
		Host.Frames(2, 0.25f);
		act.Pause(false);
		// Unpausing and then toggling pauses the act again, so the next frame leaves progress at
		// 0.5.
		act.TogglePause();
		Host.Frame(0.25f);
		Assert.Equal((0.5f, false), (act.GetProgress(), act.Playing));
		act.TogglePause();
		Host.Frames(2, 0.25f);
		Assert.Equal(-3f, Physics.gravity.y);
		// Eight more frames reach the 1 s set. The frame after that ends the act and resets
		// LastActionSetExecuted to -1.
		Host.Frames(8, 0.25f);
		Assert.Equal((-1f, true, 1f), (Physics.gravity.y, act.Playing, act.GetProgress()));
		Host.Frame(0.25f);
		Assert.Equal((false, -1), (act.Playing, act.LastActionSetExecuted));
		act.Play();
		Host.Frame(0.25f);
		act.Stop();
		Host.Frame(0.25f);
		Assert.Equal((0f, false), (act.GetProgress(), act.Playing));
	}

	[Fact]
	public void EditingSetsAndActions()
	{
		Act act = new Act("A");
		act.AddActionSet().Time = 3f;
		act.AddActionSet(GravitySet(1f, -1f)).m_Priority = 1;
		act.AddActionSet(GravitySet(1f, -2f)).m_Priority = 2;
		act.AddActionSet().Frame = 45;
		Assert.Equal((3, -1), (act.BubbleSort(0), act.BubbleSort(-1)));
		Assert.Equal(new[] { 2, 1, 0, 0 }, act.m_ActionSets.Select(s => s.m_Priority));
		act.RemoveAt(2);
		act.m_ActionSets[0].m_Color = ActionSet.ActionSetColor.RED;
		Act copy = act.Clone("B");
		ActionSet set = act.m_ActionSets[0], clone = copy.m_ActionSets[0];
		// Cloning copies each action instead of sharing it.
		Assert.NotSame(set.m_Actions[0], clone.m_Actions[0]);
		Assert.Equal(("B", 3, 3f, 1f, 2, -2f, ActionSet.ActionSetColor.RED), (copy.m_Name, copy.m_ActionSets.Length, copy.m_ActionSets[2].Time, clone.Time, clone.m_Priority, ((Action_ChangeGravity)clone.m_Actions[0]).m_Gravity, clone.m_Color));
		// Inserting and adding grow the set from one action to three, which MoveTo then reorders.
		set.InsertAt(0);
		set.Add();
		Action_Base[] was = set.m_Actions.ToArray();
		set.MoveTo(0, 2);
		Assert.Equal(new[] { was[1], was[2], was[0] }, set.m_Actions);
		set.MoveTo(2, 0);
		set.RemoveAt(1);
		Assert.Equal(new[] { was[0], was[2] }, set.m_Actions);
		// Negative time and frame clamp to 0. A time of 1.5 s maps to frame 45, which is 30 frames
		// per second.
		set.Time = -1f;
		set.Frame = -3;
		Assert.Equal(0f, set.Time);
		set.Time = 1.5f;
		Assert.Equal(45, set.Frame);
		Assert.Equal(("red", "selected"), (set.GetTexture().name, set.GetSelectedTexture().name));
		GameObject go = new GameObject("go");
		// The null deactivate list comes back empty in the clone, and each clone gets lists
		// separate from the original's.
		var bulk = new Action_BulkSetActive { m_ActivateObjects = { go }, m_DeactivateObjects = null };
		var bulkClone = (Action_BulkSetActive)bulk.Clone();
		var delete = new Action_DeleteObjects { m_Gameobjects = { go } };
		var deleteClone = (Action_DeleteObjects)delete.Clone();
		bulkClone.m_ActivateObjects.Clear();
		deleteClone.m_Gameobjects.Clear();
		Assert.Equal((1, 1, 0), (bulk.m_ActivateObjects.Count, delete.m_Gameobjects.Count, bulkClone.m_DeactivateObjects.Count));
		Assert.True(new ActionTypeAttribute(ActionType.Photography).TypeColor == new Color(0.118f, 0.843f, 0.447f));
	}
}
