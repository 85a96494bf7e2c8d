/*
 * Same bob as Floatmotion but smaller and faster: 0.035 units at angular rate 0.9, with an integer
 * phase from 0 to 19.
 */
using UnityEngine;

public class FloatmotionUI : MonoBehaviour {

    Vector3 m_ThisStartPos;
    float m_RandomOffset;

    void Start()
    {
        m_ThisStartPos = transform.position;
        m_RandomOffset = Random.Range(0, 20);

    }

    void Update()
    {
        Vector3 FloatingPos = m_ThisStartPos;
        FloatingPos.y += Mathf.Sin(Time.timeSinceLevelLoad * 0.9f + m_RandomOffset) * 0.035f;
        transform.position = FloatingPos;
    }
}
