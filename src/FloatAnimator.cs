/*
 * Eases a float between a start and an end value, using the timing, looping and easing that
 * DataAnimator sets up. Set records the range and returns the start value. Update advances the
 * base animation and returns m_Current, which UpdateValue derives from GetLerp.
 */
using UnityEngine;

public class FloatAnimator : DataAnimator {

  protected float m_Start;
  protected float m_Delta;
  protected float m_Current;

  public float CurrentValue { get { return m_Current; } }

  public float EndValue { get { return m_Start + m_Delta; } }

  public float Set(Tweener.EaseType easeType, float duration, float delay, 
                   float start, float end, DataAnimatorCallback callback = null)
  {
    return Set(easeType, duration, delay, start, end, 0, false, callback);
  }

  public float Set(Tweener.EaseType easeType, float duration, float delay, 
                   float start, float end, int timesToLoop, bool pingPong, 
                   DataAnimatorCallback callback)
  {
    
    Setup(easeType, duration, delay, timesToLoop, pingPong, callback);

    m_Start = start;
    m_Current = m_Start;
    m_Delta = end - start;
    return m_Start;    
  }
  
  public float Update(float deltaTime) {
    UpdateAnimation(deltaTime);
    return m_Current;
  }

  protected override void UpdateValue() {
    // With start 2 and end 6 the delta is 4, so a lerp of 0.5 gives 4.
    m_Current = m_Start + m_Delta * GetLerp();    
  }
}
