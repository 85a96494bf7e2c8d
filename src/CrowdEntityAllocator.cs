using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a static crowd; every enabled allocator is listed so the camera can draw them all.
/// </summary>
public class CrowdEntityAllocator : MonoBehaviour
{
	public static List<CrowdEntityAllocator> m_StaticCrowdAllocators = new List<CrowdEntityAllocator>();

	/// <summary>
	/// How many times the crowd has been drawn.
	/// </summary>
	public int m_DrawCount;

	void OnEnable()
	{
		m_StaticCrowdAllocators.Add(this);
	}

	void OnDisable()
	{
		m_StaticCrowdAllocators.Remove(this);
	}

	public void DrawStaticCrowds()
	{
		m_DrawCount++;
	}
}
