using UnityEngine;

/// <summary>
/// The dialogue question mode: zooms a camera in on Reza and plays his question expression.
/// </summary>
public class DialogChoiceZoom : MonoBehaviour
{
	public static DialogChoiceZoom m_This = null;

	public GameObject m_MocapReza;
	public Animator m_MocapRezaAnimator;
	public Transform m_MocapRezaRootBone;
	public Animator m_QuestionRezaAnimator;
	public bool m_RotateToBodyAngle;
	/// <summary>
	/// When set, played in place of the expression.
	/// </summary>
	public string m_OverrideAnimationName;

	private Camera m_ZoomedCamera;
	private float m_RestoreFieldOfView;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Zooms the player camera, or altCam's camera when given, to fov and plays the expression.
	/// </summary>
	public void EnterQuestionMode(string expression, float fov, CameraControlBase altCam)
	{
		m_ZoomedCamera = altCam != null ? altCam.m_Camera : PlayerCamera.m_This.m_Camera;
		m_RestoreFieldOfView = m_ZoomedCamera.fieldOfView;
		m_ZoomedCamera.fieldOfView = fov;

		string animationName = string.IsNullOrEmpty(m_OverrideAnimationName) ? expression : m_OverrideAnimationName;
		if (m_QuestionRezaAnimator != null && !string.IsNullOrEmpty(animationName))
		{
			m_QuestionRezaAnimator.Play(animationName);
		}
	}

	/// <summary>
	/// Puts the zoomed camera's fov back.
	/// </summary>
	public void ExitQuestionMode()
	{
		if (m_ZoomedCamera != null)
		{
			m_ZoomedCamera.fieldOfView = m_RestoreFieldOfView;
			m_ZoomedCamera = null;
		}
	}

	/// <summary>
	/// Turns the head by the two angles, in degrees.
	/// </summary>
	public void SetHeadOrientation(float upDown, float leftRight)
	{
		if (m_MocapRezaRootBone != null)
		{
			m_MocapRezaRootBone.localRotation = Quaternion.Euler(upDown, leftRight, 0f);
		}
	}
}
