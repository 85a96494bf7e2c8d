/*
 * Copies chosen axes of an Animator's body position and body rotation onto this object each frame.
 * m_ComponentsToFollow is a flags mask, so any mix of the six axes can be picked, and unselected
 * axes keep their current values. With m_KeepOffset, the world-space gap to the Animator's own
 * transform, taken once in Start, is added to the followed position axes; rotation is copied
 * without offset.
 */
using UnityEngine;

public class MatchRootMotionTransform : MonoBehaviour {

    [System.FlagsAttribute] public enum FollowProperty // your custom enumeration
    {
        PositionX = 1 << 0,
        PositionY = 1 << 1,
        PositionZ = 1 << 2,
        RotationX = 1 << 3,
        RotationY = 1 << 4,
        RotationZ = 1 << 5
    };

    public Animator m_Animator;
    [BitMask][SerializeField] public FollowProperty m_ComponentsToFollow;
    public bool m_KeepOffset = false;

    private Vector3 m_InitialOffset = Vector3.zero;

    void Start()
    {
        if(m_KeepOffset)
        {
            // The gap is measured from the Animator's transform, not from its body position, so
            // following also keeps any difference between those two.
            m_InitialOffset = transform.position - m_Animator.transform.position;
        }
        else
        {
            m_InitialOffset = Vector3.zero;
        }
    }
	void Update () {
        Vector3 pos = Vector3.zero;
        Vector3 rot = Vector3.zero;

        // Each flag is tested on its own; a mask of 17, for example, is PositionX plus RotationY
        // and updates only the x position and the y rotation.
        if ((m_ComponentsToFollow & FollowProperty.PositionX) == FollowProperty.PositionX)
        {
            pos = transform.position;
            pos.x = m_Animator.bodyPosition.x + m_InitialOffset.x;
            transform.position = pos;           
        }
        if ((m_ComponentsToFollow & FollowProperty.PositionY) == FollowProperty.PositionY)
        {
            pos = transform.position;
            pos.y = m_Animator.bodyPosition.y + m_InitialOffset.y;
            transform.position = pos;            
        }
        if ((m_ComponentsToFollow & FollowProperty.PositionZ) == FollowProperty.PositionZ)
        {
            pos = transform.position;
            pos.z = m_Animator.bodyPosition.z + m_InitialOffset.z;
            transform.position = pos;            
        }
        if ((m_ComponentsToFollow & FollowProperty.RotationX) == FollowProperty.RotationX)
        {
            rot = transform.eulerAngles;
            rot.x = m_Animator.bodyRotation.eulerAngles.x;
            transform.eulerAngles = rot;            
        }
        if ((m_ComponentsToFollow & FollowProperty.RotationY) == FollowProperty.RotationY)
        {
            rot = transform.eulerAngles;
            rot.y = m_Animator.bodyRotation.eulerAngles.y;
            transform.eulerAngles = rot;           
        }
        if ((m_ComponentsToFollow & FollowProperty.RotationZ) == FollowProperty.RotationZ)
        {
            rot = transform.eulerAngles;
            rot.z = m_Animator.bodyRotation.eulerAngles.z;
            transform.eulerAngles = rot;            
        }

    }
}
