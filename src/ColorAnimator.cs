/*
 * Animates a Unity Color by storing a start color and its difference to the end color, then
 * recomputing the current color from the base class's eased lerp factor. Set must come before
 * Update, which advances the shared animation and returns the cached current color.
 */
using UnityEngine;

public class ColorAnimator : DataAnimator
{
    #region Fields
    protected Color m_Start = Color.white;
    protected Color m_Delta = Color.white;
    protected Color m_Current = Color.white;
    #endregion

    #region Properties
    public Color CurrentValue { get { return m_Current; } }
    public Color EndValue { get { return m_Start + m_Delta; } }
    #endregion

    #region Methods
    public Color Set(Tweener.EaseType easeType, float duration, float delay, Color start, Color end, DataAnimatorCallback callback = null)
    {
        // Plays once, with no loops and no ping-pong.
        return Set(easeType, duration, delay, start, end, 0, false, callback);
    }

    public Color Set(Tweener.EaseType easeType, float duration, float delay, Color start, Color end, int timesToLoop, bool pingPong, DataAnimatorCallback callback)
    {
        Setup(easeType, duration, delay, timesToLoop, pingPong, callback);
        m_Start = start;
        m_Current = m_Start;
        // Storing the difference means a lerp of 0 gives the start and 1 gives the end; white to
        // black gives (-1,-1,-1,0).
        m_Delta = end - start;
        return m_Start;
    }

    public Color Update(float deltaTime)
    {
        UpdateAnimation(deltaTime);

        return m_Current;
    }

    protected override void UpdateValue()
    {
        m_Current = m_Start + m_Delta * GetLerp();
    }
    #endregion
}
