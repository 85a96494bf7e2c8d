using UnityEngine;

/// <summary>
/// Small shared helpers.
/// </summary>
public static class Utilities
{
	/// <summary>
	/// The frame's delta time (scaled).
	/// </summary>
	public static float m_DeltaTime { get { return Time.deltaTime; } }
}
