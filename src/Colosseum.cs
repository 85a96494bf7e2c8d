using UnityEngine;

/// <summary>
/// Holds the scene's acts and runs their timelines.
/// </summary>
public class Colosseum : MonoBehaviour
{
	public static Colosseum m_This = null;

	public Act[] m_Acts;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	void Start()
	{
		for (int i = 0; i < m_Acts.Length; i++)
		{
			if (m_Acts[i].m_PlayOnStart)
			{
				m_Acts[i].Play();
			}
		}
	}

	void Update()
	{
		// While the game is paused only the acts that run while paused go on.
		bool paused = GameManager.m_This != null && GameManager.Paused();
		for (int i = 0; i < m_Acts.Length; i++)
		{
			if (paused && !m_Acts[i].m_RunWhilePaused)
			{
				continue;
			}
			m_Acts[i].Update();
		}
	}

	/// <summary>
	/// Plays the first act with the given name.
	/// </summary>
	public static void PlayAct(string name)
	{
		if (m_This == null)
			return;

		for (int i = 0; i < m_This.m_Acts.Length; i++)
		{
			if (m_This.m_Acts[i].m_Name == name)
			{
				m_This.m_Acts[i].Play();
				return;
			}
		}
	}
}
