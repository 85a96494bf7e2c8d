using UnityEngine;

/// <summary>
/// Follows a joint with an offset in local space.
/// </summary>
[ExecuteInEditMode]
public class AttachmentJointOffset : MonoBehaviour {

    public Transform m_AttachmentJoint;
    public Transform m_Parent;
    [HideInInspector]
    public Vector3 m_Offset;


	// Update is called once per frame
	void Update () {
        if (m_AttachmentJoint == null || m_Parent == null)
        {
            return;
        }
        transform.position = m_Parent.transform.position + (m_Parent.transform.rotation * m_Offset);
        transform.rotation = m_AttachmentJoint.rotation;
    }

    void OnValidate()
    {
        if (m_AttachmentJoint != null && m_Parent != null)
        {
            Vector3 worldPos = m_AttachmentJoint.position;
            Vector3 localPos = m_Parent.InverseTransformPoint(worldPos);
            m_Offset = localPos;
        }
    }

    void OnDrawGizmos()
    {
    }
}
