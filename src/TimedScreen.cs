using UnityEngine;

/// <summary>
/// A screen shown for a fixed time: HeadphoneScreen and SplashScreen each hold one.
/// </summary>
public class TimedScreen
{
	private float m_DisplayTime;
	private float m_OpenedAt;
	private bool m_Open;

	public TimedScreen(float displayTime)
	{
		m_DisplayTime = displayTime;
	}

	public void Open()
	{
		m_OpenedAt = Time.time;
		m_Open = true;
	}

	/// <summary>
	/// True once the screen has been open for its display time.
	/// </summary>
	public bool Finished()
	{
		return m_Open && Time.time - m_OpenedAt >= m_DisplayTime;
	}

	public void Close()
	{
		m_Open = false;
	}
}
