/*
 * Copies selected position, rotation and scale axes from a target transform onto this object in
 * LateUpdate, so it reads the target after every Update has run. The components come from an array
 * walked in order, and each axis is written back at once. Position axes can carry an offset
 * captured in Awake, while rotation and scale axes are copied as they are.
 */
using UnityEngine;

public class MatchTargetTransformComponent : MonoBehaviour {

    public enum TransformComponent
    {
        PositionX, PositionY, PositionZ,
        RotationX, RotationY, RotationZ,
        ScaleX, ScaleY, ScaleZ
    }
    
    public Transform m_TargetTransform;
    public bool m_KeepOffset = false;

    /// <summary>
    /// Entries run in array order; a repeated entry writes the same axis again.
    /// </summary>
    public TransformComponent[] m_ComponentsToTrack;
    private Vector3 m_InitialOffset = Vector3.zero;   

    void Awake()
    {
        if (m_KeepOffset)
        {
            // World-space gap from the target, fixed at Awake; m_TargetTransform must already be
            // set here when m_KeepOffset is on.
            m_InitialOffset = transform.position - m_TargetTransform.position;
        }
        else
        {
            m_InitialOffset = Vector3.zero;
        }
    }

    void LateUpdate()
    {
        // A target cleared after Awake just stops tracking, and the object keeps its last pose.
        if(m_TargetTransform == null)
        {
            return;
        }
        
        // A null or empty list leaves the transform untouched.
        if (m_ComponentsToTrack != null && m_ComponentsToTrack.Length > 0)
        {
            Vector3 rot = Vector3.zero;
            Vector3 pos = Vector3.zero;
            Quaternion q = Quaternion.identity;

            for (int i = 0; i < m_ComponentsToTrack.Length; ++i)
            {
                switch (m_ComponentsToTrack[i])
                {
                    case TransformComponent.PositionX:
                        pos = transform.position;
                        // With an offset of (1,0,0) and a target x of 5, this object's x becomes
                        // 6.
                        pos.x = m_TargetTransform.position.x + m_InitialOffset.x;
                        transform.position = pos;
                        break;

                    case TransformComponent.PositionY:
                        pos = transform.position;
                        pos.y = m_TargetTransform.position.y + m_InitialOffset.y;
                        transform.position = pos;
                        break;

                    case TransformComponent.PositionZ:
                        pos = transform.position;
                        pos.z = m_TargetTransform.position.z + m_InitialOffset.z;
                        transform.position = pos;
                        break;

                    case TransformComponent.RotationX:
                        // Rotation goes through Euler angles: one angle is replaced and the
                        // rotation is rebuilt from all three.
                        q = transform.rotation;
                        rot = q.eulerAngles;
                        // Unity returns Euler angles in the 0 to 360 range, so a target at -90
                        // degrees reads as 270.
                        rot.x = m_TargetTransform.rotation.eulerAngles.x;
                        q.eulerAngles = rot;
                        transform.rotation = q;
                        break;

                    case TransformComponent.RotationY:
                        q = transform.rotation;
                        rot = q.eulerAngles;
                        rot.y = m_TargetTransform.rotation.eulerAngles.y;
                        q.eulerAngles = rot;
                        transform.rotation = q;
                        break;

                    case TransformComponent.RotationZ:
                        q = transform.rotation;
                        rot = q.eulerAngles;
                        rot.z = m_TargetTransform.rotation.eulerAngles.z;
                        q.eulerAngles = rot;
                        transform.rotation = q;
                        break;

                    case TransformComponent.ScaleX:
                        // Scale copies the target's local scale, not its world scale, with no
                        // offset.
                        rot = transform.localScale;
                        rot.x = m_TargetTransform.localScale.x;
                        transform.localScale = rot;
                        break;

                    case TransformComponent.ScaleY:
                        rot = transform.localScale;
                        rot.y = m_TargetTransform.localScale.y;
                        transform.localScale = rot;
                        break;

                    case TransformComponent.ScaleZ:
                        rot = transform.localScale;
                        rot.z = m_TargetTransform.localScale.z;
                        transform.localScale = rot;
                        break;
                }
            }

        }
    }
}
