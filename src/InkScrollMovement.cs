/*
 * Drives the material's _DistortionScrollX linearly from 0 to 1 over m_TimeSpeed seconds, then
 * starts again from 0 through the animator's completion callback, so the scroll repeats.
 */
using UnityEngine;

public class InkScrollMovement : MonoBehaviour {

    public float m_TimeSpeed = 50.0f;

    float m_Scroll = 0.0f;
    FloatAnimator m_ScrollAnimator = new FloatAnimator();

    void Awake()
    {        
        RestartScrolling();
    }
	
	// Update is called once per frame
	void Update () {
        if (m_ScrollAnimator.Updatable())
        {
            m_Scroll = m_ScrollAnimator.Update(Utilities.m_DeltaTime);
            SetScroll(m_Scroll);
        }
        
	}

    void RestartScrolling()
    {
        m_Scroll = m_ScrollAnimator.Set(Tweener.EaseType.Linear, m_TimeSpeed, 0, 0.0f, 1f, RestartScrolling);
    }

    void SetScroll(float s)
    {
        // Renderer.material gives this renderer its own material instance.
        GetComponent<Renderer>().material.SetFloat("_DistortionScrollX", s);
    }
}
