using UnityEngine;

/// <summary>
/// Takes the photos: captures the player camera's picture, scores its focus and shows the results.
/// </summary>
public class PhotographyManager : MonoBehaviour
{
	public static PhotographyManager m_This = null;

	/// <summary>
	/// When false, a photo is taken without opening the results screen.
	/// </summary>
	public bool m_ShowResults = true;
	/// <summary>
	/// The node being photographed.
	/// </summary>
	public PhotographyNode m_Target;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Leaves photography: the player can no longer take photos and there is no target.
	/// </summary>
	public static void ExitPhotography()
	{
		if ( m_This == null )
		{
			return;
		}

		if ( Player.m_This != null )
		{
			Player.m_This.m_PhotographyEnabled = false;
		}

		m_This.m_Target = null;
	}

	/// <summary>
	/// Captures the screen the player camera draws into a new texture kept by CameraManager. The
	/// score is 100 with the focus at the centre of the depth of field range, falling evenly to 0
	/// at either end.
	/// </summary>
	public static void Snapshot()
	{
		if ( m_This == null )
		{
			return;
		}

		Texture2D image = new Texture2D( Screen.width, Screen.height );
		image.ReadPixels( new Rect( 0f, 0f, Screen.width, Screen.height ), 0, 0 );
		image.Apply();
		CameraManager.m_This.m_Image = image;

		PlayerCamera camera = PlayerCamera.m_This;
		float centre = ( camera.m_MinDepthOfField + camera.m_MaxDepthOfField ) / 2f;
		float halfRange = ( camera.m_MaxDepthOfField - camera.m_MinDepthOfField ) / 2f;
		float offset = Mathf.Abs( camera.m_DepthOfFieldInterpolation - centre );
		// An empty range has only its centre, which is in focus.
		float accuracy = halfRange > 0f ? 100f * ( 1f - offset / halfRange ) : 100f;
		int score = Mathf.Clamp( Mathf.RoundToInt( accuracy ), 0, 100 );

		if ( m_This.m_ShowResults )
		{
			PhotographyResultsOverlay.m_This.Open( image, score );
		}
	}
}
