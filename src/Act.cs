using System;
using UnityEngine;

/// <summary>
/// Act that represents a timeline/action list (consisting of ActionSets and Actions).
/// </summary>
[Serializable]
public class Act
{

	/// <summary>
	/// The label style for each action set on the timeline.
	/// </summary>
	public enum LabelStyle
	{
		Default = 0,
		LineAbove,
		LineBelow,
		Outline
	}

	//public variables
	public long m_UniqueID;
	public string m_Name;
	public bool m_PlayOnStart;
	public bool m_RunWhilePaused;
	public ActionSet[] m_ActionSets;
	public float m_CutsceneTimer;

	//private variables
	private float m_LastCutsceneTimer;
	private bool m_Finishing;
	private float m_FinishDelay;

	/// <summary>
	/// Initializes a new instance of the <see cref="Act"/> class.
	/// </summary>
	public Act() : this(String.Empty)
	{
	}

	/// <summary>
	///    Initializes a new instance of the <see cref="Act" /> class.
	/// </summary>
	/// <param name="name"> The name.</param>
	public Act(string name)
	{
		m_Name = name;
		// The ID is the current local time as a file time, so two acts built within one clock tick
		// share it.
		m_UniqueID = DateTime.Now.ToFileTime();
		m_PlayOnStart = false;
		m_CutsceneTimer = 0;
		m_LastCutsceneTimer = 0;
		// -1 means no action set has fired since the last play or stop.
		LastActionSetExecuted = -1;
		Playing = false;
		m_Finishing = false;
		
		m_ActionSets = new ActionSet[0];
	}

	/// <summary>
	/// Gets a value indicating whether this act is playing/paused.
	/// </summary>
	/// <value><c>true</c> if playing; otherwise, <c>false</c>.</value>
	public bool Playing { get; private set; }

	/// <summary>
	/// Gets the length of the action set with the highest .Time value
	/// </summary>
	public float Length { get; private set; }

	/// <summary>
	/// Gets the last executed action set.
	/// </summary>
	public int LastActionSetExecuted { get; private set; }

	/// <summary>
	/// Gets the progress.
	/// </summary>
	/// <returns>The progress.</returns>
	public float GetProgress()
	{
		// Past the end the progress clamps to 1; with Length at -1 (no action sets) any positive
		// timer lands here.
		if (m_CutsceneTimer > Length)
		{
			return 1f;
		}

		if (m_CutsceneTimer <= 0.0)
		{
			return 0.0f;
		}
		// Example: timer 1.5 with Length 3 gives 0.5.
		return (m_CutsceneTimer / Length);
	}

	/// <summary>
	/// Should be called by the MonoBehaviour that the Act & associated Timeline is attached to
	/// </summary>
	public void Update()
	{
		if (!Playing)
		{
			return;
		}

		// After the last set fires, playback stays on for the finish delay before it turns itself
		// off.
		if (m_Finishing)
		{
			m_FinishDelay -= Time.deltaTime;
			if (m_FinishDelay <= 0.0f)
			{
				Playing = false;
				m_Finishing = false;
				LastActionSetExecuted = -1;
			}
			return;
		}

		// Time.deltaTime is scaled, so a changed time scale also speeds or slows the timeline.
		m_CutsceneTimer += Time.deltaTime;

		if (m_ActionSets != null)
		{
			int i;
			for (i = 0; i < m_ActionSets.Length; ++i)
			{
				// The window is half-open, from last timer (inclusive) to current timer
				// (exclusive), so each set fires once per play; a set at time 0 fires on the first
				// frame.
				if (m_ActionSets[i].Time >= m_LastCutsceneTimer &&
				    m_ActionSets[i].Time < m_CutsceneTimer)
				{
					m_ActionSets[i].Execute();
					LastActionSetExecuted = i;
				}
			}
		}

		// Strictly greater, so a set whose time equals Length has fired in the frame that passes
		// it before finishing starts.
		if (m_CutsceneTimer > Length)
		{
			m_Finishing = true;
			// Two seconds of scaled time pass before Playing goes false.
			m_FinishDelay = 2;
		}

		m_LastCutsceneTimer = m_CutsceneTimer;
	}

	/// <summary>
	/// Play the timeline for this act.
	/// </summary>
	public void Play()
	{
		m_LastCutsceneTimer = 0;
		m_CutsceneTimer = 0;
		// -1 so that a set at time 0 still raises Length; with no sets Length stays -1.
		Length = -1;

		int i;
		for (i = 0; i < m_ActionSets.Length; ++i)
		{
			if (m_ActionSets[i].Time > Length)
			{
				Length = m_ActionSets[i].Time;
			}
		}
		Playing = true;
		m_Finishing = false;
	}

	/// <summary>
	/// Stop the timeline from playing for this act.
	/// </summary>
	public void Stop()
	{
		m_LastCutsceneTimer = 0;
		m_CutsceneTimer = 0;
		LastActionSetExecuted = -1;
		Playing = false;
		m_Finishing = false;
	}

	/// <summary>
	/// Toggles playback on/off (playing/paused)
	/// </summary>
	public void TogglePause()
	{
		Playing = !Playing;
	}

	/// <summary>
	/// Changes paused state
	/// </summary>
	public void Pause(bool pause)
	{
		// True pauses and false resumes.
		Playing = !pause;
	}

	/// <summary>
	/// Adds the action set.
	/// </summary>
	/// <returns>The action set.</returns>
	public ActionSet AddActionSet()
	{
		ActionSet actionSet = new ActionSet();
		m_ActionSets = ArrayUtil.AddItem(m_ActionSets, actionSet);
		return actionSet;
	}

	/// <summary>
	/// Adds the action set.
	/// </summary>
	/// <returns>The action set.</returns>
	/// <param name="other">the action set to add</param>
	public ActionSet AddActionSet(ActionSet other)
	{
		m_ActionSets = ArrayUtil.AddItem(m_ActionSets, other);
		return other;
	}

	/// <summary>
	/// Removes the action set at the given index in the m_ActionSets array.
	/// </summary>
	/// <param name="index">the index to remove at</param>
	public void RemoveAt(int index)
	{
		m_ActionSets = ArrayUtil.RemoveAt(m_ActionSets, index);
	}

	/// <summary>
	/// Bubble Sorts the Action Set array based on the Time property of each set, and has the side effect of always sorting a "tracked index".
	///   So, if you pass in handle to an index within the array, this will return you a new value of its newly sorted index.
	///   This can be -1 when no tracked index object is present.
	/// </summary>
	/// <param name="tracked">a handle to an array index that we need to track sorting for</param>
	/// <returns>what handle got sorted to after sort</returns>
	public int BubbleSort(int tracked)
	{
		ActionSet temp;
		bool finished = true;
		// Repeats whole passes until a pass makes no swap.
		while (finished)
		{
			finished = false;
			for (var i = 0; i < m_ActionSets.Length - 1; i++)
			{
				//if one index is larger than the next index, swap the 2 indices
				if ((m_ActionSets[i].Time) > (m_ActionSets[i + 1].Time) ||
				    ((m_ActionSets[i].Time) == (m_ActionSets[i + 1].Time) &&
				     (m_ActionSets[i].m_Priority) < (m_ActionSets[i + 1].m_Priority)))
				{
					//update the tracked index, so it is always accurate
					if (i == tracked)
					{
						tracked = i + 1;
					}
					else if (i + 1 == tracked)
					{
						tracked = i;
					}
					temp = m_ActionSets[i + 1];
					m_ActionSets[i + 1] = m_ActionSets[i];
					m_ActionSets[i] = temp;
					finished = true;
				}
			}
		}
		return tracked;
	}

	/// <summary>
	/// Clone with the default name
	/// </summary>
	/// <returns>the cloned Act object</returns>
	public Act Clone()
	{
		// The clone gets a fresh ID and a stopped state; only the name and deep-cloned action sets
		// carry over.
		Act newAct = new Act(m_Name);
		newAct.m_ActionSets = new ActionSet[m_ActionSets.Length];
		for (int i = 0; i < m_ActionSets.Length; ++i)
		{
			newAct.m_ActionSets[i] = m_ActionSets[i].Clone();
		}
		return newAct;
	}

	/// <summary>
	/// Clone with a specified name
	/// </summary>
	/// <param name="name">the name of the new Act object</param>
	/// <returns>the cloned Act object</returns>
	public Act Clone(string name)
	{
		Act newAct = Clone();
		newAct.m_Name = name;
		return newAct;		
	}
}
