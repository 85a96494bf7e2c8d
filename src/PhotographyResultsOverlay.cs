/*
 * Shows the result screen after a photo is taken. Open closes PhotographyOverlay, resets and opens
 * the results panel, gives it the captured texture and rates the score. A story ID, set beforehand
 * through SetAssociatedStoryId, is resolved to an index that decides whether the stories button
 * appears. Pressing that button fades picture and sound out, pauses the game and opens
 * StoryBrowser with UnPause as its close callback, which fades everything back in. Close clears
 * the camera image and the story state and restores the pause button. m_This is assigned only in
 * Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PhotographyResultsOverlay : BaseUI
{
	public static PhotographyResultsOverlay m_This;
	public Image m_AccuracyBox = null;
	public LocalizerText m_AccuracyText = null;
	public LocalizerText m_PhotoDescriptionText = null;
	public LocalizerText m_PhotoTitle = null;
	public PhotographyResultsUI m_PhotoResults = null;
	public Button m_StoriesButton = null;
	public ButtonColorOnPressed m_BackButtonColor = null;

	/// <summary>
	/// An empty ID and index -1 both mean no story; Close resets both.
	/// </summary>
	string m_associatedStory = string.Empty;
	int m_associatedStoryIndex = -1;

	public override void Start()
	{
		base.Start();
		m_This = this;
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		m_This = null;
	}

	protected override void _open()
	{
		base._open();
		m_BackButtonColor.Reset();
		ActivatePhotographyResults( true );
	}

	protected override void _close()
	{
		base._close();
		ActivatePhotographyResults( false );
	}

	public void Open( Texture2D image, int score )
	{
		PhotographyOverlay.Close();

		// RewindResult runs before _open so the panel starts in the state where the player's photo
		// is in front.
		m_This.m_PhotoResults.RewindResult();
		m_This._open();

		m_This.m_PhotoResults.ChangeRender2TexturePhoto( image );

		// The stories button is only shown when the ID resolves to an index.
		if ( !String.IsNullOrEmpty( m_associatedStory ) )
		{
			int index = StoriesManager.GetStoryIndexFromID( m_associatedStory );

			if ( index != -1 )
			{
				m_associatedStoryIndex = index;
			}

			m_StoriesButton.gameObject.SetActive( index != -1 );
		}
		else
		{
			m_StoriesButton.gameObject.SetActive( false );
		}

		HUD.m_This.m_PauseButton.gameObject.SetActive( false );

		// The integer score is passed as the float accuracy used by the thresholds in
		// ChangeAccuracyText.
		ChangeAccuracyText( score );
	}

	public override void Close()
	{
		// Clearing the camera image before rewinding and closing means a later Open always gets a
		// fresh texture passed in.
		CameraManager.m_This.ClearImage();
		m_This.m_PhotoResults.RewindResult();
		m_This._close();

		m_associatedStory = String.Empty;
		m_associatedStoryIndex = -1;

		HUD.m_This.m_PauseButton.gameObject.SetActive( true );
	}

	public void OnShowStoryButtonPressed()
	{
		if ( m_associatedStoryIndex != -1 )
		{
			// The button stays disabled until UnPause turns it back on, so a second press can't
			// start another transition.
			m_StoriesButton.interactable = false;

			StartCoroutine( TransitionToStoryBrowser() );
		}
	}

	/// <summary>
	/// All the fades use unscaledDeltaTime, so they run regardless of Time.timeScale.
	/// </summary>
	IEnumerator TransitionToStoryBrowser()
	{
		ColorAnimator fadeAnimator = new ColorAnimator();
		FloatAnimator volumeAnimator = new FloatAnimator();

		ScreenFader.m_This.m_FadeImage.gameObject.SetActive( true );

		ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, Color.clear, Color.black );
		AudioListener.volume = volumeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, 1f, 0f );

		// The loop ends as soon as either animator finishes; both last 0.5 s.
		while ( fadeAnimator.Updatable() && volumeAnimator.Updatable() )
		{
			ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Update( Time.unscaledDeltaTime );
			AudioListener.volume = volumeAnimator.Update( Time.unscaledDeltaTime );

			yield return null;
		}

		GameManager.Pause( true );

		StoryBrowser.Open( null, UnPause );
		StoryBrowser.ShowStory( m_associatedStoryIndex );

		// Audio is paused rather than left silent, and volume goes back to 1 so the pause alone
		// silences the story browser.
		AudioListener.pause = true;
		AudioListener.volume = 1f;

		ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, Color.black, Color.clear );

		while ( fadeAnimator.Updatable() )
		{
			ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Update( Time.unscaledDeltaTime );

			yield return null;
		}

		ScreenFader.m_This.m_FadeImage.gameObject.SetActive( false );
	}

	public static void ActivatePhotographyResults( bool activate )
	{
		if ( activate )
		{
			HUD.m_This.m_PhotographyModeButton.gameObject.SetActive( false );
			HUD.m_This.m_PauseButton.gameObject.SetActive( false );
			HUD.m_This.m_PauseButton.transform.parent.gameObject.SetActive( false );
		}
		else
		{
			HUD.m_This.m_PhotographyModeButton.gameObject.SetActive( true );
			HUD.m_This.m_PauseButton.gameObject.SetActive( true );
			HUD.m_This.m_PauseButton.transform.parent.gameObject.SetActive( true );
		}
	}

	/// <summary>
	/// For example, 85 gives "Fantastic", 60 gives "Good" and 59.9 gives "Bad". Nothing changes
	/// when the text reference is null.
	/// </summary>
	public static void ChangeAccuracyText( float accuracy )
	{
		if ( m_This.m_AccuracyText != null )
		{
			string langKey = "";
			if ( accuracy >= 80f )
			{
				langKey = "Fantastic";
			}
			else if ( accuracy >= 60f )
			{
				langKey = "Good";
			}
			else
			{
				langKey = "Bad";
			}

			m_This.m_AccuracyText.UpdateLanguageLocalization( langKey );
		}
	}

	public static void SetAssociatedStoryId( string storyId )
	{
		m_This.m_associatedStory = storyId;
	}

	public static void ChangePhotoTitleText( string title )
	{
		m_This.m_PhotoTitle.UpdateLanguageLocalization( title );
	}

	public static void ChangePhotoDescriptionText( string description )
	{
		m_This.m_PhotoDescriptionText.UpdateLanguageLocalization( description );
	}

	/// <summary>
	/// The target's act plays before the image is removed. StopAllCoroutines also ends any story
	/// fade that is still running.
	/// </summary>
	public void RemoveImage()
	{
		if ( PhotographyManager.m_This.m_Target != null &&
			!string.IsNullOrEmpty( PhotographyManager.m_This.m_Target.m_ActToPlayOnPhoto ) )
		{
			Colosseum.PlayAct( PhotographyManager.m_This.m_Target.m_ActToPlayOnPhoto );
		}

		CameraManager.RemoveImage();

		StopAllCoroutines();
	}

	public void PostImageToFacebook()
	{
	}

	/// <summary>
	/// Passed to StoryBrowser.Open as the callback that undoes TransitionToStoryBrowser.
	/// </summary>
	private void UnPause()
	{
		m_StoriesButton.interactable = true;

		GameManager.Pause( false );

		StartCoroutine( TransitionUnPause() );
	}

	/// <summary>
	/// Mirrors TransitionToStoryBrowser. It fades to black, closes the story browser while the
	/// screen is covered, then unpauses audio and raises the volume from 0 to 1 during the fade
	/// back in.
	/// </summary>
	IEnumerator TransitionUnPause()
	{
		ColorAnimator fadeAnimator = new ColorAnimator();
		FloatAnimator volumeAnimator = new FloatAnimator();

		ScreenFader.m_This.m_FadeImage.gameObject.SetActive( true );

		ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, Color.clear, Color.black );

		while ( fadeAnimator.Updatable() )
		{
			ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Update( Time.unscaledDeltaTime );

			yield return null;
		}

		StoryBrowser.ImmediateClose();

		ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, Color.black, Color.clear );

		AudioListener.pause = false;
		AudioListener.volume = volumeAnimator.Set( Tweener.EaseType.Linear, 0.5f, 0f, 0f, 1f );

		while ( fadeAnimator.Updatable() && volumeAnimator.Updatable() )
		{
			ScreenFader.m_This.m_FadeImage.color = fadeAnimator.Update( Time.unscaledDeltaTime );
			AudioListener.volume = volumeAnimator.Update( Time.unscaledDeltaTime );

			yield return null;
		}

		ScreenFader.m_This.m_FadeImage.gameObject.SetActive( false );
	}
}
