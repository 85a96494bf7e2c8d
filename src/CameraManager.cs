using UnityEngine;

/// <summary>
/// Holds the last photo taken.
/// </summary>
public class CameraManager : MonoBehaviour
{
	public static CameraManager m_This = null;

	public Texture2D m_Image;

	void Awake()
	{
		m_This = this;
	}

	void OnDestroy()
	{
		m_This = null;
	}

	/// <summary>
	/// Drops the photo and frees its texture.
	/// </summary>
	public void ClearImage()
	{
		if ( m_Image != null )
		{
			Destroy( m_Image );
		}

		m_Image = null;
	}

	public static void RemoveImage()
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.ClearImage();
	}

	public static void StopCoroutines()
	{
		if ( m_This == null )
		{
			return;
		}

		m_This.StopAllCoroutines();
	}
}
