/*
 * A timed group of timeline actions: it stores a start time, a length, a priority, a color and an
 * array of Action_Base, and Execute runs every action in array order. Time and Length go through
 * properties that clamp negatives to 0, and Frame gives the same start time counted at 30 frames
 * per second. Clone copies the settings and calls each action's own Clone, so the copy gets its
 * own action objects.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class ActionSet
{
	public enum ActionSetColor
	{
		BLUE = 0,
		DARKBLUE,
		GREEN,
		LIGHTBLUE,
		ORANGE,
		PINK,
		PURPLE,
		RED,
		YELLOW
	}
	
	#region Public Access Fields
	
	[SerializeField]
	private float m_Time;
	[SerializeField]
	private float m_Length;
	public string m_Name;
	
	public int m_Priority;
	
	public ActionSetColor m_Color;
	
	public Action_Base[] m_Actions;
	#endregion	
	
	
	#region Constructors
	public ActionSet()
	{
		m_Name = "New Action Set";
		m_Time = 0f;
		m_Actions = new Action_Base[0];
		m_Length = 1;
	}
	#endregion
	
	#region Accessors
	public float Time
	{
		get
		{
			return m_Time;
		}
		set
		{
			m_Time = Mathf.Max(0, value);
		}
	}

	/// <summary>
	/// Frame and Time share one stored value at 30 per second: a time of 0.5 reads as frame 15, and
	/// setting frame 45 stores 1.5.
	/// </summary>
	public int Frame
	{
		get
		{
			return Mathf.RoundToInt(m_Time / (1f / 30f));
		}
		set
		{
			m_Time = Mathf.Max(0, value * (1f / 30f));
		}
	}

	public float Length
	{
		get
		{
			return m_Length;
		}
		set
		{
			m_Length = Mathf.Max(0, value);
		}
	}
	#endregion
	
	#region Public Functions
	
	public void Execute()
	{
		for(var i = 0; i < m_Actions.Length; i++)
			m_Actions[i].Execute();
	}

	/// <summary>
	/// Moves the action at from to index to and shifts the actions in between by one. For example,
	/// with [a,b,c,d], from 3 and to 1, the loop swaps indices 1 and 3, then 2 and 3, giving
	/// [a,d,b,c]; when from equals to, nothing moves.
	/// </summary>
	public void MoveTo(int from, int to)
	{
		Action_Base temp;
		int i;
		for(i = to; i != from; i+= (int) Mathf.Sign(from - to))
		{
			temp = m_Actions[i];
			m_Actions[i] = m_Actions[from];
			m_Actions[from] = temp;
		}
	}
	
	public ActionSet Clone()
	{
		ActionSet clone = new ActionSet();
		clone.m_Name = m_Name;
		// Goes through the Time setter, so the copied value is clamped again.
		clone.Time = Time;
		clone.m_Actions = new Action_Base[m_Actions.Length];
		clone.m_Priority = m_Priority;
		clone.m_Color = m_Color;
		clone.m_Length = m_Length;
		
		int i;
		for(i = 0; i < m_Actions.Length; i++)
			clone.m_Actions[i] = m_Actions[i].Clone();
		
		return clone;
	}
	
	public void Add()
	{
		m_Actions = ArrayUtil.AddItem(m_Actions, new Action_Base());
	}

	public void InsertAt(int index)
	{
		m_Actions = ArrayUtil.InsertItem(m_Actions, index, new Action_Base());
	}

	public void RemoveAt(int index)
	{
		m_Actions = ArrayUtil.RemoveAt(m_Actions, index);
	}

	/// <summary>
	/// Gets the action set texture via the color enum
	/// </summary>
	/// <returns>the loaded Texture object</returns>
	public Texture GetTexture()
	{
		// The color name is lowercased to build the resource path, so ORANGE loads
		// "Timeline/orange".
		string textureString = "Timeline/" + m_Color.ToString().ToLower();
		Texture texture = Resources.Load(textureString) as Texture;
		return texture;
	}

	/// <summary>
	/// Gets texture for a selected action set
	/// </summary>
	/// <returns>the loaded Texture object</returns>
	public Texture GetSelectedTexture()
	{
		string textureString = "Timeline/selected";
		Texture texture = Resources.Load(textureString) as Texture;
		return texture;
	}
	#endregion
}
