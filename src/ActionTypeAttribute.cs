/*
 * Class attribute that tags an action class with an ActionType and maps that type to an editor
 * color.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class)]
public class ActionTypeAttribute : System.Attribute
{
	public Color[] m_ActionTypeColors = new Color[]
	{
		Color.red,						//ActionType.ActionBase
		Color.yellow,					//ActionType.Colosseum
		new Color(0.675f, 0.612f, 0.835f),	//ActionType.WaitEvent
		new Color(0.353f, 0.659f, 0.91f),	//ActionType.Audio
		new Color(0.118f, 0.843f, 0.447f)	//ActionType.Photography
	};
	
	public readonly ActionType m_Type;

	public ActionTypeAttribute(ActionType type)
	{
		m_Type = type;
	}

	public Color TypeColor
	{
		get
		{
			// The enum's number is used as the array index, so the color order must follow the
			// ActionType numbering; any value past the fifth entry throws
			// IndexOutOfRangeException.
			return m_ActionTypeColors[(int)m_Type];
		}
	}	
}
