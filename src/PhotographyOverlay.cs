/*
 * Drives the photography-mode HUD: the exit button, the two reticle pairs, the focus slider and
 * the exposure meter. Other code reaches it through static methods that all go through the
 * instance held in m_This. Open and Close route to _open and _close, which call
 * ActivatePhotographyHUD and ActivateSlider, so the negative reticle is the default whenever the
 * HUD is shown. SetSliderPosition maps a 0–1 value onto both the reticle offset and the slider
 * indicator. OnDragIndicator moves the indicator from pointer input and passes the position to
 * PlayerCamera.SetCameraFocusDrag. OnTakePicture raises Player's input-block flag before calling
 * PhotographyManager.Snapshot.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Object = UnityEngine.Object;

/// <summary>
/// This class handle the Photography Mechanic Overlay
/// </summary>
public class PhotographyOverlay : BaseUI
{
	public GameObject m_TakePictureButton;
	public GameObject m_PhotographyExitButton;
	public Text m_ScoreDisplay;
	public GameObject m_PhotographyOverlayFront;
	public RectTransform m_ReticleNegativeTop;
	public RectTransform m_ReticlePositiveTop;
	public RectTransform m_ReticleNegativeBottom;
	public RectTransform m_ReticlePositiveBottom;
	public RectTransform m_VerticalSlider;
	public RectTransform m_HorizontalSlider;
	public GameObject m_SliderIndicator;
	public GameObject m_PhotoShutter;
	public RectTransform m_ExposureMeterRect;
	public RectTransform m_ExposureIndicator;
	public CanvasGroup m_TargetRingCanvas;
	public CanvasGroup m_FocusMeterCanvas;
	static float m_LastIndicatorPosition = 0f;
	[HideInInspector]
	public float m_NotchTotal = 0.0f;	//total distance travelled by indicator
	[HideInInspector]
	public float m_NotchIncrements = 0.0f;//number of pixels the indicator to move from the lowest notch
	public bool m_UseVerticalSlider = false;
	[HideInInspector]
	public bool m_ShowPhotographyHUD = false;
	[HideInInspector]
	public bool m_InTargetRange = false;

	static int m_PhotographyActiveCount = 0;
	bool m_IsPositive = false;

	/// <summary>
	/// Set in Awake and cleared in OnDestroy; every static method dereferences it, so they can only
	/// run while an instance is alive.
	/// </summary>
	public static PhotographyOverlay m_This = null;

	private void Awake()
	{
		m_This = this;
	}

	public static void ToggleTargetRingTutorial( bool active )
	{
		m_This.m_TargetRingCanvas.gameObject.SetActive( active );
	}

	public static void ToggleFocusMeterTutorial( bool active )
	{
		m_This.m_FocusMeterCanvas.gameObject.SetActive( active );
	}

	public override void Start()
	{
		base.Start();

		// Both notch values are fixed here on Start; for example, a 1080-pixel-high screen gives 5
		// * 1080 / 64 = 84.375 increments.
		m_NotchTotal = 9.0f;
		m_NotchIncrements = 5.0f * Screen.height / 64;

		m_ScoreDisplay.text = String.Empty;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		m_This = null;
	}

	/// <summary>
	/// The exposure indicator starts hidden and stays that way until the first SetExposurePosition
	/// call turns it back on.
	/// </summary>
	protected override void _open()
	{
		base._open();
		ActivatePhotographyHUD( true );
		m_ExposureIndicator.gameObject.SetActive( false );
		m_TakePictureButton.gameObject.SetActive( true );
	}

	/// <summary>
	/// Hides the slider before the HUD, so all three slider objects end up inactive whichever
	/// orientation was in use.
	/// </summary>
	protected override void _close()
	{
		base._close();
		m_TakePictureButton.gameObject.SetActive( false );
		ActivateSlider( false );
		ActivatePhotographyHUD( false );
	}

	public static void Open()
	{
		m_This._open();
	}

	public static void Close()
	{
		m_This._close();
	}

	/// <summary>
	/// ChangeToNegativeReticle runs first and hides the positive pair, so the positive reticle is
	/// never left visible; the negative pair is then set to match activate. Unlike ActivateSlider,
	/// this turns both sliders on or off together.
	/// </summary>
	public static void ActivatePhotographyHUD( bool activate )
	{
		ChangeToNegativeReticle();

		m_This.m_PhotographyExitButton.SetActive( activate );
		m_This.m_ReticleNegativeTop.gameObject.SetActive( activate );
		m_This.m_ReticleNegativeBottom.gameObject.SetActive( activate );
		m_This.m_VerticalSlider.gameObject.SetActive( activate );
		m_This.m_HorizontalSlider.gameObject.SetActive( activate );
		m_This.m_SliderIndicator.SetActive( activate );
		m_This.m_PhotographyOverlayFront.SetActive( activate );
		// With mouse and keyboard the exit button stays hidden even when activate is true; the
		// override must come after the SetActive above to win.
		if ( Globals.m_ActiveControlMethod == ControlMethod.MouseKeyboard )
		{
			m_This.m_PhotographyExitButton.SetActive( false );
		}

		m_This.m_ShowPhotographyHUD = activate;
	}

	public static void ActivatePhotographyExit( bool activate )
	{
		m_This.m_PhotographyExitButton.SetActive( activate );
	}

	/// <summary>
	/// Only one slider orientation is shown at a time, and the indicator is snapped to that
	/// slider's world position.
	/// </summary>
	public static void ActivateSlider( bool activate )
	{
		if ( activate )
		{
			m_This.m_SliderIndicator.SetActive( true );
			if ( m_This.m_UseVerticalSlider )
			{
				m_This.m_SliderIndicator.transform.rotation = Quaternion.identity;
				m_This.m_VerticalSlider.gameObject.SetActive( true );
				m_This.m_HorizontalSlider.gameObject.SetActive( false );
				m_This.m_SliderIndicator.transform.position = m_This.m_VerticalSlider.position;
			}
			else
			{
				// A 90° turn about z lays the indicator along the horizontal track.
				m_This.m_SliderIndicator.transform.rotation = Quaternion.Euler( 0f, 0f, 90f );
				m_This.m_HorizontalSlider.gameObject.SetActive( true );
				m_This.m_VerticalSlider.gameObject.SetActive( false );
				m_This.m_SliderIndicator.transform.position = m_This.m_HorizontalSlider.position;
			}

			// Focus restarts at the midpoint of the camera's range each time the slider opens; for
			// example, min 2 and max 10 give 6.
			PlayerCamera.m_This.m_DepthOfFieldInterpolation = ( PlayerCamera.m_This.m_MinDepthOfField + PlayerCamera.m_This.m_MaxDepthOfField ) / 2f;
		}
		else
		{
			m_This.m_VerticalSlider.gameObject.SetActive( false );
			m_This.m_HorizontalSlider.gameObject.SetActive( false );
			m_This.m_SliderIndicator.SetActive( false );

		}

	}

	/// <summary>
	/// Moves the indicator relative to where it is, in world units, by perc times the slider rect's
	/// height; perc 0.1 on a 200-unit rect moves it 20. Nothing clamps it, so repeated calls keep
	/// adding.
	/// </summary>
	public static void IncrementSlider( float perc )
	{
		if ( m_This.m_UseVerticalSlider )
		{
			m_This.m_SliderIndicator.transform.position +=
				new Vector3( 0f, perc * m_This.m_VerticalSlider.rect.height, 0f );
		}
		else
		{
			m_This.m_SliderIndicator.transform.position +=
				new Vector3( perc * m_This.m_HorizontalSlider.rect.height, 0f, 0f );
		}
	}

	/// <summary>
	/// Places the indicator and the visible reticle pair absolutely from perc rather than adding to
	/// the current position.
	/// </summary>
	public static void SetSliderPosition( float perc )
	{
		RectTransform indicator = m_This.m_SliderIndicator.GetComponent<RectTransform>();

		// Mathf.Lerp clamps perc to 0–1: 0 gives -37.5, 0.5 gives 0 and 1 gives 37.5. The top and
		// bottom pieces get opposite signs, so they slide apart and only line up at 0.5.
		float reticleValue = Mathf.Lerp( -37.5f, 37.5f, perc );

		// Only the pair currently shown moves; m_IsPositive is kept by ChangeToPositiveReticle and
		// ChangeToNegativeReticle.
		if ( m_This.m_IsPositive )
		{
			m_This.m_ReticlePositiveTop.anchoredPosition3D = new Vector3(
				reticleValue,
				m_This.m_ReticlePositiveTop.anchoredPosition3D.y,
				m_This.m_ReticlePositiveTop.anchoredPosition3D.z );

			m_This.m_ReticlePositiveBottom.anchoredPosition3D = new Vector3(
				-reticleValue,
				m_This.m_ReticlePositiveBottom.anchoredPosition3D.y,
				m_This.m_ReticlePositiveBottom.anchoredPosition3D.z );
		}
		else
		{
			m_This.m_ReticleNegativeTop.anchoredPosition3D = new Vector3(
				reticleValue,
				m_This.m_ReticleNegativeTop.anchoredPosition3D.y,
				m_This.m_ReticleNegativeTop.anchoredPosition3D.z );

			m_This.m_ReticleNegativeBottom.anchoredPosition3D = new Vector3(
				-reticleValue,
				m_This.m_ReticleNegativeBottom.anchoredPosition3D.y,
				m_This.m_ReticleNegativeBottom.anchoredPosition3D.z );
		}

		if ( m_This.m_UseVerticalSlider )
		{
			// Setting the anchor min and max to the same point makes anchoredPosition an offset
			// from that point on the parent, and the lerp across the rect's yMin..yMax spans the
			// slider's length.
			indicator.anchorMin = new Vector2( 1, 0.5f );
			indicator.anchorMax = new Vector2( 1, 0.5f );

			indicator.anchoredPosition = new Vector3( m_This.m_VerticalSlider.anchoredPosition3D.x,
				Mathf.Lerp(
				   m_This.m_VerticalSlider.rect.yMin,
				   m_This.m_VerticalSlider.rect.yMax,
				   perc ),
				m_This.m_VerticalSlider.position.z );
		}
		else
		{
			indicator.anchorMin = new Vector2( 0.5f, 0 );
			indicator.anchorMax = new Vector2( 0.5f, 0 );

			indicator.anchoredPosition = new Vector3(

					Mathf.Lerp( m_This.m_HorizontalSlider.rect.yMin, m_This.m_HorizontalSlider.rect.yMax, perc ),
					m_This.m_HorizontalSlider.anchoredPosition3D.y,
					m_This.m_HorizontalSlider.position.z

				);
		}

		// The inclusive 0.45–0.55 band turns the indicator green; for example, 0.5 is green and
		// 0.6 is yellow.
		if ( perc >= 0.45f &&
			  perc <= 0.55f )
		{
			m_This.m_SliderIndicator.GetComponent<Image>().color = Color.green;
		}
		else
		{
			m_This.m_SliderIndicator.GetComponent<Image>().color = Color.yellow;
		}
	}

	public static void ShowIndicator( bool activate )
	{
		m_This.m_SliderIndicator.SetActive( activate );
	}

	/// <summary>
	/// Re-enables the indicator and meter on demand, so callers need no separate show step after
	/// _open has hidden the indicator.
	/// </summary>
	public static void SetExposurePosition( float perc )
	{
		if ( !m_This.m_ExposureIndicator.gameObject.activeInHierarchy )
		{
			m_This.m_ExposureIndicator.gameObject.SetActive( true );
		}

		if ( !m_This.m_ExposureMeterRect.gameObject.activeInHierarchy )
		{
			m_This.m_ExposureMeterRect.gameObject.SetActive( true );
		}

		// x runs across the meter rect's width, so perc 0 sits at its left edge, 0.5 at its centre
		// and 1 at its right edge.
		m_This.m_ExposureIndicator.anchoredPosition = new Vector3( Mathf.Lerp(
				   m_This.m_ExposureMeterRect.rect.xMin,
				   m_This.m_ExposureMeterRect.rect.xMax,
				   perc ),
		m_This.m_ExposureMeterRect.position.y, m_This.m_ExposureMeterRect.position.z );
		Image image = m_This.m_ExposureIndicator.GetComponent<Image>();
		if ( image != null )
		{

			// The exposure band, 0.4–0.6, is wider than the slider's 0.45–0.55.
			if ( perc >= 0.4f &&
				  perc <= 0.6f )
			{
				m_This.m_ExposureIndicator.GetComponent<Image>().color = Color.green;
			}
			else
			{
				m_This.m_ExposureIndicator.GetComponent<Image>().color = Color.yellow;
			}
		}
	}

	/// <summary>
	/// The activeSelf checks only skip SetActive calls that would change nothing; the flag makes
	/// SetSliderPosition move the positive pair from now on.
	/// </summary>
	public static void ChangeToPositiveReticle()
	{
		if ( m_This.m_ReticleNegativeTop.gameObject.activeSelf )
		{
			m_This.m_ReticleNegativeTop.gameObject.SetActive( false );
		}

		if ( m_This.m_ReticleNegativeBottom.gameObject.activeSelf )
		{
			m_This.m_ReticleNegativeBottom.gameObject.SetActive( false );
		}

		if ( !m_This.m_ReticlePositiveTop.gameObject.activeSelf )
		{
			m_This.m_ReticlePositiveTop.gameObject.SetActive( true );
		}

		if ( !m_This.m_ReticlePositiveBottom.gameObject.activeSelf )
		{
			m_This.m_ReticlePositiveBottom.gameObject.SetActive( true );
		}

		m_This.m_IsPositive = true;
	}

	public static void ChangeToNegativeReticle()
	{
		if ( !m_This.m_ReticleNegativeTop.gameObject.activeSelf )
		{
			m_This.m_ReticleNegativeTop.gameObject.SetActive( true );
		}

		if ( !m_This.m_ReticleNegativeBottom.gameObject.activeSelf )
		{
			m_This.m_ReticleNegativeBottom.gameObject.SetActive( true );
		}

		if ( m_This.m_ReticlePositiveTop.gameObject.activeSelf )
		{
			m_This.m_ReticlePositiveTop.gameObject.SetActive( false );
		}

		if ( m_This.m_ReticlePositiveBottom.gameObject.activeSelf )
		{
			m_This.m_ReticlePositiveBottom.gameObject.SetActive( false );
		}

		m_This.m_IsPositive = false;
	}

	public static void SetText( string text )
	{
		m_This.m_ScoreDisplay.text = text;
	}

	/// <summary>
	/// The cast assumes this is wired to a pointer event such as a drag; any other BaseEventData
	/// would throw.
	/// </summary>
	public void OnDragIndicator( BaseEventData baseData )
	{
		PointerEventData data = ( PointerEventData ) baseData;

		if ( data.IsPointerMoving() )
		{
			if ( m_UseVerticalSlider )
			{
				// The indicator moves only while it is inside the bound it is heading towards. It
				// then jumps straight to the pointer's screen coordinate instead of adding the
				// delta.
				if ( ( data.delta.y > 0 && m_SliderIndicator.transform.position.y <= m_VerticalSlider.rect.yMax ) ||
				( data.delta.y < 0 && m_SliderIndicator.transform.position.y >= m_VerticalSlider.rect.yMin ) )
				{
					m_SliderIndicator.transform.position = new Vector3(
						m_SliderIndicator.transform.position.x,
						data.position.y,
						m_SliderIndicator.transform.position.z
					);

					PlayerCamera.SetCameraFocusDrag( data.position.y );
				}
			}
			else
			{
				if ( ( data.delta.x > 0 && m_SliderIndicator.transform.position.x <= m_HorizontalSlider.rect.yMax ) ||
				( data.delta.x < 0 && m_SliderIndicator.transform.position.x >= m_HorizontalSlider.rect.yMin ) )
				{
					m_SliderIndicator.transform.position = new Vector3(
						data.position.x,
						m_SliderIndicator.transform.position.y,
						m_SliderIndicator.transform.position.z
					);

					// Scales x by height / width so the value handed to the camera is on the same
					// scale as a vertical drag's y; on 1920×1080, x = 960 becomes 540.
					PlayerCamera.SetCameraFocusDrag( data.position.x * Screen.height / Screen.width );
				}
			}
		}
	}

	public void OnTakePicture()
	{
		// The flag is raised before Snapshot, so further presses return here while it stays set.
		if ( Player.m_This.m_BlockPhotographyInput )
		{
			return;
		}

		Player.m_This.m_BlockPhotographyInput = true;

		PhotographyManager.Snapshot();
	}
}
