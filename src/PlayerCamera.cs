using UnityEngine;

/// <summary>
/// The player's camera, with the depth of field that the photography focus slider sets.
/// </summary>
public class PlayerCamera : CameraControlBase
{
	public static PlayerCamera m_This = null;

	/// <summary>
	/// The focus, between m_MinDepthOfField and m_MaxDepthOfField; a photo is sharpest at the
	/// centre of that range.
	/// </summary>
	public float m_DepthOfFieldInterpolation = 0.5f;
	public float m_MinDepthOfField = 0f;
	public float m_MaxDepthOfField = 1f;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Sets the focus from the pointer's screen position: the bottom of the screen gives the
	/// minimum and the top the maximum.
	/// </summary>
	public static void SetCameraFocusDrag( float screenPosition )
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.m_DepthOfFieldInterpolation = Mathf.Lerp( m_This.m_MinDepthOfField, m_This.m_MaxDepthOfField, screenPosition / Screen.height );
	}
}
