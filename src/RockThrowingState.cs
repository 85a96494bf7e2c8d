/*
 * Phases of rock throwing, implicitly numbered 0, 1 and 2 in order.
 */
using UnityEngine;

public enum RockThrowingState
{
	Idle,
	Throwing,
	PickingUp,
};
