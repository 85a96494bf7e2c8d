using UnityEngine;


/// <summary>
/// Provides static type for different types of damage.
/// </summary>
public enum DamageType
{
    /// <summary>
    /// DirectHit is 0, so unassigned damage reads as a direct hit.
    /// </summary>
    DirectHit,

    Explosion
}
