/*
 * Lays out the results view that compares the player's render-texture photo with a historical
 * photo loaded from Resources. ChangeHistoricalPhoto picks a single-photo, portrait or landscape
 * layout. SwapImages starts two scale tweens that Update applies each frame and reorders siblings
 * so the enlarged picture draws on top. isShowingR2T records which picture is in front, and
 * RewindResult sets it back to the player's photo.
 */
using Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent( typeof( Animation ) )]
public class PhotographyResultsUI : MonoBehaviour
{
	// End Result Photo Placement
	public const float m_EnlargedScale = 1f;
	/// <summary>
	/// The default scale is the smaller of the two; SwapImages tweens each picture between it and
	/// m_EnlargedScale.
	/// </summary>
	public const float m_DefaultScale = 0.68f;
	public const float m_TransitionDuration = 0.35f;
	public const float m_SinglePhotoScale = 1.3f;
	/// <summary>
	/// x offset for the player's photo when both pictures are shown; the single-photo layout
	/// centres it at 0 instead.
	/// </summary>
	private const float ORIGINALXOFFSET = -331f;

	public RawImage m_HistoricalPhoto;                 // we want this to be smaller
	public RawImage m_Render2TexPhoto;
	public Texture2D m_DummyImage = null;

	public RectTransform m_HistoricalRect;          // we want this to be smaller
	public RectTransform m_RawImageRect;            // we want this to be bigger

	public bool m_IsPortrait;

	private bool isSinglePhoto;

	public FloatAnimator m_PhotoScaleAnimator = new FloatAnimator();
	public FloatAnimator m_RawImageScaleAnimator = new FloatAnimator();
	public QuaternionAnimator m_RotationAnimator = new QuaternionAnimator();

	private bool isShowingR2T = true;

	private Vector2 m_HistoricalScale;
	private Vector2 m_HistoricalDimension;

	private bool isVertical;

	private void Start()
	{
		// The original scale and size are cached so the portrait layout can swap their axes and
		// the landscape layout can restore them.
		m_HistoricalScale = m_HistoricalPhoto.rectTransform.localScale;
		m_HistoricalDimension = m_HistoricalPhoto.rectTransform.sizeDelta;
	}

	public void Update()
	{
		// Runs only while both tweens set by SwapImages are still going, and uses scaled time.
		// Each rect gets a uniform x/y scale and keeps z at 1.
		if ( m_PhotoScaleAnimator.Updatable() && m_RawImageScaleAnimator.Updatable() )
		{
			m_PhotoScaleAnimator.Update( Time.deltaTime );
			m_RawImageScaleAnimator.Update( Time.deltaTime );

			Vector3 scale = new Vector3( 1, 1, 1 );

			scale.x = m_RawImageScaleAnimator.CurrentValue;
			scale.y = m_RawImageScaleAnimator.CurrentValue;

			m_RawImageRect.localScale = scale;

			scale.x = m_PhotoScaleAnimator.CurrentValue;
			scale.y = m_PhotoScaleAnimator.CurrentValue;

			m_HistoricalRect.localScale = scale;
		}
	}

	public void ChangeHistoricalPhoto( string historicalImage )
	{
		// Looks up "Photos/" plus the name under a Resources folder.
		Texture2D img = Resources.Load( "Photos/" + historicalImage ) as Texture2D;
		// With an empty name or a missing texture, the historical rect is hidden and the player's
		// photo is centred at scale 1.3; SwapImages then does nothing.
		if ( string.IsNullOrEmpty( historicalImage ) || img == null )
		{
			m_HistoricalRect.gameObject.SetActive( false );
			m_RawImageRect.anchoredPosition3D = new Vector3( 0, m_RawImageRect.anchoredPosition3D.y, m_RawImageRect.anchoredPosition3D.z );
			m_RawImageRect.localScale = new Vector3( m_SinglePhotoScale, m_SinglePhotoScale, 1 );
			isSinglePhoto = true;
			m_IsPortrait = false;
			return;
		}

		m_HistoricalRect.rotation = Quaternion.Euler( 0, 0, 0 );
		m_HistoricalPhoto.rectTransform.rotation = Quaternion.Euler( 0, 0, 0 );
		m_HistoricalRect.localScale = new Vector3( m_DefaultScale, m_DefaultScale, 1 );
		m_RawImageRect.localScale = new Vector3( 1, 1, 1 );
		Vector3 pos = m_HistoricalRect.localPosition;

		// Rotating the rect by -90° and the inner image by +90° cancels out, so the picture stays
		// upright while its axes swap with the cached scale and size.
		if ( PortraitList.IsPortrait( historicalImage ) )
		{
			m_HistoricalRect.rotation = Quaternion.Euler( 0, 0, -90f );
			pos.y = 100;
			m_HistoricalRect.localPosition = pos;
			m_HistoricalPhoto.rectTransform.localScale = new Vector3( m_HistoricalScale.y, m_HistoricalScale.x, m_HistoricalPhoto.rectTransform.localScale.z );
			m_HistoricalPhoto.rectTransform.sizeDelta = new Vector2( m_HistoricalDimension.y, m_HistoricalDimension.x );
			m_HistoricalPhoto.rectTransform.localRotation = Quaternion.Euler( 0, 0, 90f );
			m_IsPortrait = true;
		}
		else
		{
			pos.y = 45;
			m_HistoricalRect.localPosition = pos;
			m_HistoricalPhoto.rectTransform.localScale = new Vector3( m_HistoricalScale.x, m_HistoricalScale.y, m_HistoricalPhoto.rectTransform.localScale.z );
			m_HistoricalPhoto.rectTransform.sizeDelta = new Vector2( m_HistoricalDimension.x, m_HistoricalDimension.y );
			m_IsPortrait = false;
		}

		m_HistoricalPhoto.texture = img;
		m_HistoricalRect.gameObject.SetActive( true );
		m_RawImageRect.anchoredPosition3D = new Vector3( ORIGINALXOFFSET, m_RawImageRect.anchoredPosition3D.y, m_RawImageRect.anchoredPosition3D.z );
		isSinglePhoto = false;
		isShowingR2T = false;
	}

	public void ChangeRender2TexturePhoto( Texture2D r2t )
	{
		m_Render2TexPhoto.texture = r2t;
	}

	public void SwapImages()
	{
		if ( isSinglePhoto )
		{
			return;
		}

		if ( isShowingR2T )
		{
			// Each tween starts from the current scale, so swapping in the middle of a transition
			// carries on from where it is; it finishes after 0.35 s.
			m_RawImageScaleAnimator.Set( Tweener.EaseType.ExponentialOut, m_TransitionDuration, 0f, m_RawImageRect.localScale.x, m_DefaultScale );
			m_PhotoScaleAnimator.Set( Tweener.EaseType.ExponentialOut, m_TransitionDuration, 0f, m_HistoricalRect.localScale.x, m_EnlargedScale );

			// In UI layout the last sibling draws on top, so the enlarged picture covers the
			// other.
			m_RawImageRect.SetAsFirstSibling();
			m_HistoricalRect.SetAsLastSibling();

			isShowingR2T = false;

			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowHistorical );
		}
		else
		{
			m_RawImageScaleAnimator.Set( Tweener.EaseType.ExponentialOut, m_TransitionDuration, 0f, m_RawImageRect.localScale.x, m_EnlargedScale );
			m_PhotoScaleAnimator.Set( Tweener.EaseType.ExponentialOut, m_TransitionDuration, 0f, m_HistoricalRect.localScale.x, m_DefaultScale );

			m_RawImageRect.SetAsLastSibling();
			m_HistoricalRect.SetAsFirstSibling();

			isShowingR2T = true;

			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowYours );
		}
	}

	/// <summary>
	/// The clip is chosen by m_IsPortrait, which is set by ChangeHistoricalPhoto.
	/// </summary>
	public void PlayShowHistorical()
	{
		if ( m_IsPortrait )
		{
			GetComponent<Animation>().Play( "ShowHistoricalPortrait" );
			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowHistorical );
		}
		else
		{
			GetComponent<Animation>().Play( "ShowHistorical" );
			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowYours );
		}
	}

	public void PlayShowR2T()
	{
		if ( m_IsPortrait )
		{
			GetComponent<Animation>().Play( "ShowR2TPortrait" );
			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowHistorical );
		}
		else
		{
			GetComponent<Animation>().Play( "ShowR2T" );
			PhotographySounds.PlayOneShotSound( PhotographySounds.UISounds.ResultsShowYours );
		}
	}

	/// <summary>
	/// Resets only the flag; scales and sibling order stay as they were.
	/// </summary>
	public void RewindResult()
	{
		isShowingR2T = true;
	}

}
