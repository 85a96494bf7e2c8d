/*
 * Schedules destruction of its whole GameObject m_DestroyAfterXSeconds seconds after Start.
 */
using UnityEngine;

public class DestroyAfterXSeconds : MonoBehaviour {

  public float m_DestroyAfterXSeconds;

	void Start () {
    Object.Destroy(gameObject, m_DestroyAfterXSeconds);
	}

}
