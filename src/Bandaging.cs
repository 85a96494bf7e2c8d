using UnityEngine;

public class Bandaging : MonoBehaviour
{
	/// <summary>
	/// True once the skinned mesh has been baked.
	/// </summary>
	public bool m_Baked;

	public void BeginSkinnedMeshBake()
	{
		m_Baked = true;
	}
}
