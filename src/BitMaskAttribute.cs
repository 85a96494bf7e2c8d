/*
 * Marker attribute with no members; MatchRootMotionTransform tags its flags field.
 */
using System;  using UnityEngine;

public class BitMaskAttribute : PropertyAttribute {

}
