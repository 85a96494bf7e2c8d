/// <summary>
/// The splash screen shown at startup for two seconds.
/// </summary>
public static class SplashScreen
{
	private static TimedScreen m_Screen = new TimedScreen(2f);

	public static void Open()
	{
		m_Screen.Open();
	}

	public static bool Finished()
	{
		return m_Screen.Finished();
	}

	public static void DestroyScreen()
	{
		m_Screen.Close();
	}
}
