using UnityEngine;

/// <summary>
/// A screen shown for a fixed time at startup. Each screen derives from it with its own type, so
/// each keeps its own static state.
/// </summary>
public abstract class TimedScreen<T> where T : TimedScreen<T>
{
	public const float m_DisplayTime = 2f;

	private static float m_OpenedAt;
	private static bool m_Open;

	public static void Open()
	{
		m_OpenedAt = Time.time;
		m_Open = true;
	}

	/// <summary>
	/// True once the screen has been open for its display time.
	/// </summary>
	public static bool Finished()
	{
		return m_Open && Time.time - m_OpenedAt >= m_DisplayTime;
	}

	public static void DestroyScreen()
	{
		m_Open = false;
	}
}
