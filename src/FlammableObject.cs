using UnityEngine;

/// <summary>
/// An object that can be set on fire; FlammableGoalParameters lists the ones a goal needs.
/// </summary>
public class FlammableObject : MonoBehaviour
{
}
