/*
 * Bobs the object 0.1 units up and down around its start position, with a random integer phase
 * from 0 to 9.
 */
using UnityEngine;

public class Floatmotion : MonoBehaviour {

    Vector3 m_ThisStartPos;
    float m_RandomOffset;

    void Start()
    {
        m_ThisStartPos = transform.position;
        m_RandomOffset = Random.Range(0, 10);

    }

    void Update()
    {
        Vector3 FloatingPos = m_ThisStartPos;
        FloatingPos.y += Mathf.Sin(Time.timeSinceLevelLoad * 0.5f + m_RandomOffset) * 0.1f;
        transform.position = FloatingPos;
    }

}
