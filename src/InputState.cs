/*
 * Phases of a press; None is -1, and Total equals the count of phases 0 to 10.
 */
using UnityEngine;

public enum InputState
{
	None					= -1,
	DownBegin				= 0,
	Down					= 1,
	CheckingTap				= 2,
	Tap						= 3,
	HoldBegin				= 4,
	Hold					= 5,
	HoldEnd					= 6,
	DragBegin				= 7,
	Drag					= 8,
	DragEnd					= 9,
	Pending					= 10,
	Total					= 11,
};
