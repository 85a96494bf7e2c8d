/*
 * Photography action that holds four groups of camera settings (zoom, focus, rotation and sway),
 * each beside a bool such as m_SetZoom. Zoom and look have separate mouse and touch sensitivities.
 * Execute returns at once and does not call the base Execute.
 */
using System;
using FullInspector;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Photography)]
[ActionDisplayName("PhotographyEnable")]
public class Action_ActivatePhotographyButton : Action_Base
{
	#region Public Access Fields
	
	public bool m_Enable;
	
	public bool m_SetZoom;
	public float m_MinZoom;
	public float m_MaxZoom;
	public float m_MouseZoomSensitivity;
	public float m_TouchZoomSensitivity;
	
	public bool m_SetFocus;
	public float m_MinFocus;
	public float m_MaxFocus;
	public float m_FocusSensitivity;
	public FocusUIType m_VerticalFocus;
	
	public bool m_SetRotation;
	public float m_MaxAngleX;
	public float m_MaxAngleY;
	public float m_BoundsX;
	public float m_BoundsY;
	public float m_MouseLookSensitivity;
	public float m_TouchLookSensitivity;

	public bool m_SetSway;
	public float m_SwaySpeed;
	public float m_SwayMagnitude;
	public float m_SwayDistance;
	
	/// <summary>
	/// Values that m_VerticalFocus can take.
	/// </summary>
	public enum FocusUIType
	{
		Vertical,
		Horizontal
	}
	#endregion
	/// <summary>
	///   This constructor will setup the action for this action.
	/// </summary>
	public Action_ActivatePhotographyButton()
	{}

	/// <summary>
	///   This Execute method will execute this action.
	/// </summary>
	public override void Execute()
	{
		return;
	}
}
