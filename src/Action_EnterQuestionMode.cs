/*
 * Moves DialogChoiceZoom's shared instance into or out of question mode. StartZoom first applies
 * any non-null mocap overrides, sets the head orientation and body rotation, and optionally sets
 * an animation name. It then enters question mode with a facial expression, FOV and optional
 * camera, while EndZoom only exits.
 */
using System;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_EnterQuestionMode : Action_Base
{
	public enum DialogChoiceAction
	{
		StartZoom,
		EndZoom
	}
	
	public DialogChoiceZoom m_Zoomer;
	public DialogChoiceAction m_Action;
	public bool m_UseAltAnim;
	public GameObject m_NewMocapReza;
	public Transform m_NewMocapRootBone;
	public Animator m_NewMocapAnimator;
	public bool m_UseBodyRotation = true;
	public string m_AltAnimName = String.Empty;
	
	public float m_LeftRightLook;
	public float m_UpDownLook;

	private int m_SelectedFacefxInt = -1;	
	public string m_ExpressionFacefx;

	private int m_SelectedCamInt = -1;
	public float m_QuestionFOV = 35.0f;
	public bool m_UseAltCam;
	public CameraControlBase m_AltQuestionCam;

    public Action_EnterQuestionMode() { }

    /// <summary>
    /// Enter the dialog choice question mode, do various things to mocaps etc
    /// </summary>
    public override void Execute()
    {
        base.Execute();
		
		switch(m_Action)
		{
			case DialogChoiceAction.StartZoom:
				// Null overrides leave the singleton's previous values in place, so choices from
				// earlier actions carry over.
				if (m_NewMocapReza != null)
				{
					DialogChoiceZoom.m_This.m_MocapReza = m_NewMocapReza;
				}
				
				if (m_NewMocapAnimator != null)
				{
					DialogChoiceZoom.m_This.m_MocapRezaAnimator = m_NewMocapAnimator;
				}
				
				if (m_NewMocapRootBone != null)
				{
					DialogChoiceZoom.m_This.m_MocapRezaRootBone = m_NewMocapRootBone;
				}
				
				if (DialogChoiceZoom.m_This.m_QuestionRezaAnimator != null)
				{
					// The up-down value is passed first, then left-right; this is skipped when the
					// question animator is unset.
					DialogChoiceZoom.m_This.SetHeadOrientation(m_UpDownLook, m_LeftRightLook);
				}
				
				DialogChoiceZoom.m_This.m_RotateToBodyAngle = m_UseBodyRotation;
				
				// With the flag off, the override name is left as it was, not cleared.
				if (m_UseAltAnim)
				{
					DialogChoiceZoom.m_This.m_OverrideAnimationName = m_AltAnimName;
				}
				
				// The alternate camera is passed only when m_UseAltCam is set; otherwise null goes
				// in.
				DialogChoiceZoom.m_This.EnterQuestionMode(m_ExpressionFacefx, m_QuestionFOV, m_UseAltCam ? m_AltQuestionCam : null);
				break;
			case DialogChoiceAction.EndZoom:
				DialogChoiceZoom.m_This.ExitQuestionMode();
				break;
		}
    }
}
