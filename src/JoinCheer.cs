/// <summary>
/// The crowd's cheer, which the player can join only while it is enabled.
/// </summary>
public static class JoinCheer
{
	public static bool m_CheerEnabled = false;
	public static bool m_InCheer = false;

	public static void EnableCheer()
	{
		m_CheerEnabled = true;
	}

	/// <summary>
	/// Disables the cheer and leaves it.
	/// </summary>
	public static void DisableCheer()
	{
		m_CheerEnabled = false;
		m_InCheer = false;
	}

	public static void EnterCheer()
	{
		if (m_CheerEnabled)
		{
			m_InCheer = true;
		}
	}
}
