using UnityEngine;

/// <summary>
/// Holds crowd members until they are released into the scene.
/// </summary>
public class CrowdIndividualSpawner : MonoBehaviour
{
	public GameObject[] m_CrowdEntities;

	/// <summary>
	/// Activates each crowd member and detaches it from the spawner.
	/// </summary>
	public void ReleaseCrowdEntities()
	{
		for (int i = 0; i < m_CrowdEntities.Length; i++)
		{
			m_CrowdEntities[i].SetActive(true);
			m_CrowdEntities[i].transform.SetParent(null);
		}
	}
}
