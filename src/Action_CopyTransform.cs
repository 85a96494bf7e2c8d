/*
 * Copies position, rotation or both from m_TargetTransform onto m_OriginalTransform, in world or
 * local space.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_CopyTransform : Action_Base
{
	public Transform m_OriginalTransform;
	public Transform m_TargetTransform;
	
	public bool m_CopyPosition = false;
	public bool m_CopyRotation = false;
	
	/// <summary>
	/// Local copies take values relative to each transform's own parent, so with different parents
	/// the world results differ.
	/// </summary>
	public bool m_UseLocal = false;

    public Action_CopyTransform() { }

    public override void Execute()
    {
        base.Execute();
		
		// Nothing happens unless both transforms are set; with both copy flags false it also does
		// nothing.
		if (m_OriginalTransform != null && m_TargetTransform != null)
		{
			if (m_CopyPosition)
			{
				if (m_UseLocal)
				{
					m_OriginalTransform.localPosition = m_TargetTransform.localPosition;
				}
				else
				{
					m_OriginalTransform.position = m_TargetTransform.position;
				}
			}
			if (m_CopyRotation)
			{
				if (m_UseLocal)
				{
					m_OriginalTransform.localRotation = m_TargetTransform.localRotation;
				}
				else
				{
					m_OriginalTransform.rotation = m_TargetTransform.rotation;
				}
			}
		}
    }
}
