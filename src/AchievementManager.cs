/*
 * Awake registers the instance and starts an Android integration, which Update ticks each frame;
 * ResetAchievements passes a reset to it only while an instance exists.
 */
using UnityEngine;

/// <summary>
/// Holds the platform's achievement service.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static AchievementManager m_This = null;

	public IAchievementIntegration m_Integration;

	void Awake()
	{
		m_This = this;
		m_Integration = new AndroidAchievementIntegration();
		m_Integration.Initialize();
	}

	void OnDestroy()
	{
		// Cleared so that ResetAchievements does nothing once the instance is gone.
		m_This = null;
	}

	void Update()
	{
		m_Integration.Update();
	}

	public static void ResetAchievements()
	{
		if (m_This == null)
			return;

		m_This.m_Integration.Reset();
	}
}
