using UnityEngine;

public class AveragePosition : MonoBehaviour {

  public Transform [] m_Transforms;
  public Vector3 m_Offset;

  void Update() {
    MoveToMidpoint();
  }

  public void ForceUpdate()
  {
    MoveToMidpoint();
  }

  /// <summary>
  /// Places this object at the mean of all tracked positions plus m_Offset; every array entry must
  /// be assigned.
  /// With no tracked positions it stays where it is.
  /// </summary>
  public void MoveToMidpoint()
  {
    if (m_Transforms.Length == 0)
    {
      return;
    }
    Vector3 total = Vector3.zero;
    for(int i=0; i<m_Transforms.Length; i++)
    {
      Transform t = m_Transforms[i];
      total += t.position;
    }

    total /= m_Transforms.Length;
    transform.position = total + m_Offset;
  }
}
