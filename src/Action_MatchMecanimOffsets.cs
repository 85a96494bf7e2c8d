/*
 * Moves one transform by how far another has moved. A Copy action stores the watched transform's
 * world position in a static field shared by every instance, and a later Paste action applies the
 * change since then. So a Copy must execute before its matching Paste. None does nothing.
 */
using System;
using UnityEngine;
using FullInspector;

/// <summary>
/// Used to set or match Mecanim transform offsets between to different default spots.
/// </summary>
[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_MatchMecanimOffsets : Action_Base
{
    public bool m_Flip;
    public Transform m_TransformToWatch;
    public Transform m_TransformToOffset;


    public OffsetActionMode m_ActionMode;

    public enum OffsetActionMode
    {
        Copy,
        Paste,
        None
    }

    public float m_SetHeight;

    /// <summary>
    /// If no Copy has run yet, this is Vector3.zero.
    /// </summary>
    public static Vector3 m_CopiedWorldPosition;

    public override void Execute()
    {
        base.Execute();

        if (m_ActionMode == OffsetActionMode.Copy)
        {
            m_CopiedWorldPosition = m_TransformToWatch.position;
            Debug.Log("Copying position:" + m_CopiedWorldPosition);
        }

        if(m_ActionMode == OffsetActionMode.Paste)
        {
            Vector3 currPos = m_TransformToWatch.position;
            Debug.Log("Current position before paste:" + currPos);
            Vector3 deltaVec = Vector3.zero;

            // For example, copied (1,0,2) and current (4,0,5) give a delta of (3,0,3), or
            // (-3,0,-3) when flipped.
            if (!m_Flip)
                deltaVec = currPos - m_CopiedWorldPosition;
            else
                deltaVec = m_CopiedWorldPosition - currPos;

            Debug.Log("Pasting delta position:" + deltaVec);

            Vector3 setPosition = m_TransformToOffset.position;
            setPosition += deltaVec; 
            // Y is replaced with m_SetHeight, so the vertical part of the delta is discarded.
            setPosition.y = m_SetHeight;
            m_TransformToOffset.position = setPosition;

        }
    }
}
