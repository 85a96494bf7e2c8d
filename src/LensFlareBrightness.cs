/*
 * Pulses the flare brightness between m_LowBrightness and m_HighBrightness; PingPong runs over 0
 * to 1, so at m_FadeRate 2 each full cycle takes one second.
 */
using UnityEngine;

public class LensFlareBrightness : MonoBehaviour {

    public LensFlare m_LensFlare;
    public float m_LowBrightness = 0.0f;
    public float m_HighBrightness = 2.0f;
    public float m_FadeRate = 2.0f;

	// Update is called once per frame
	void Update () {
        if(m_LensFlare)
        {
            m_LensFlare.brightness = Mathf.Lerp(m_LowBrightness, m_HighBrightness, Mathf.PingPong(m_FadeRate * Time.time, 1.0f));
        }
	}
}
