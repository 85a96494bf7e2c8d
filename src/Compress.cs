using UnityEngine;

public class Compress : MonoBehaviour
{
	/// <summary>
	/// True once the compress has been applied.
	/// </summary>
	public bool m_Active;

	public void Activate()
	{
		m_Active = true;
	}
}
