using UnityEngine;

/// <summary>
/// The screen shown while a scene loads, with an optional image chosen before the load.
/// </summary>
public static class LoadingScreen
{
	private static string m_ImageOverride = null;
	private static bool m_Shown = false;

	public static void SetImageOverride(string name)
	{
		m_ImageOverride = name;
	}

	public static bool OverrideSet()
	{
		return !string.IsNullOrEmpty(m_ImageOverride);
	}

	/// <summary>
	/// Shows the loading screen with the override image, if any.
	/// </summary>
	public static void StartSequence()
	{
		m_Shown = true;
		Debug.Log("LoadingScreen: " + (OverrideSet() ? m_ImageOverride : "default image"));
	}

	/// <summary>
	/// True once the loading screen is shown.
	/// </summary>
	public static bool SequenceReady()
	{
		return m_Shown;
	}

	/// <summary>
	/// Hides the loading screen and clears the override.
	/// </summary>
	public static void EndSequence()
	{
		m_Shown = false;
		m_ImageOverride = null;
	}
}
