/*
 * Makes a light flicker by switching its intensity every m_TimeBetweenFlashes seconds between a
 * near-dark value from 0 to 0.1 and a bright value between m_FlashEnabledMin and
 * m_FlashEnabledMax.
 */
using UnityEngine;

public class CattleProdFlicker : MonoBehaviour {

    public Light m_Light;
    public float m_TimeBetweenFlashes = 0.05f;    
    public float m_FlashEnabledMax = 8.0f;
    public float m_FlashEnabledMin = 7.5f;    
    private bool m_OnOff = false;
    private float m_time = 0;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        m_time += Time.deltaTime;

        if (m_time > m_TimeBetweenFlashes)
        {
            m_OnOff = !m_OnOff;
            if (m_OnOff)
            {
                m_Light.intensity = Random.Range(0.0f, 0.1f);
            }
            else
            {
                m_Light.intensity = Random.Range(m_FlashEnabledMin, m_FlashEnabledMax);
            }

            // Resetting to zero throws away any time past the threshold.
            m_time = 0;
            
        }           
	}
}
