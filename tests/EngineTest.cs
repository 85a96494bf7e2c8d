using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine keeps global state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a clean engine and a persistent data folder of its own.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string m_DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		foreach (string setting in new[] { "UNITY_DEBUG_BUILD", "SOCIAL_SIGNED_IN", "SOCIAL_USER_ID", "ANDROID_PERMISSION_GRANTED" })
		{
			Environment.SetEnvironmentVariable(setting, null);
		}
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_DataPath);
		Host.Reset();
	}

	public void Dispose()
	{
		Host.Reset();
		if (Directory.Exists(m_DataPath))
		{
			Directory.Delete(m_DataPath, true);
		}
	}

	/// <summary>
	/// Adds a component whose fields are set before its Awake, as a scene or prefab gives them.
	/// </summary>
	protected static T Add<T>(Action<T> setup = null, GameObject owner = null) where T : Component
	{
		GameObject go = owner ?? new GameObject(typeof(T).Name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		if (setup != null)
		{
			setup(component);
		}
		go.SetActive(true);
		return component;
	}
}
