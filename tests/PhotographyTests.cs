/*
 * Exercises the photography overlay, results overlay and results UI on a scene built in code.
 * Build creates the HUD, player, camera, managers, an act named Reveal, two stories and the
 * overlay widgets as RectTransform objects, assigns them into the components' fields, then runs
 * one frame. R, UI and G create named, optionally parented UI objects. On reads activeSelf,
 * Accuracy reads the accuracy text, and Sounds counts PlayOneShot log lines for one clip. Tests
 * drive the static overlay API and the snapshot path, then check visibility, positions, colours,
 * ratings and sounds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PhotographyTests : EngineTest
{
	PhotographyOverlay o;
	PhotographyResultsOverlay r;
	PhotographyResultsUI ui;
	HUD hud;
	PlayerCamera cam;
	/// <summary>
	/// The act the photo target plays, kept as a field so a test can check that taking the photo
	/// started it.
	/// </summary>
	Act act = new Act("Reveal");

	/// <summary>
	/// The GameObject is created with a RectTransform, which makes the cast valid; the parent is
	/// applied only when p is not null, using Unity's object-to-bool conversion.
	/// </summary>
	static RectTransform R(string n, Transform p = null)
	{
		var t = (RectTransform)new GameObject(n, typeof(RectTransform)).transform;
		if (p) t.SetParent(p);
		return t;
	}
	static T UI<T>(string n, Transform p = null) where T : Component => R(n, p).gameObject.AddComponent<T>();
	static GameObject G(string n, Transform p) => R(n, p).gameObject;

	void Build()
	{
		// Touch control is set before anything is added, which is why the exit button shows on
		// open; the mouse test switches control before opening.
		Globals.m_ActiveControlMethod = ControlMethod.TouchScreen;
		// The pause button sits under a Bar object, so the tests can check the whole bar is hidden
		// and restored along with it.
		hud = Add<HUD>(h => { h.m_PauseButton = UI<Button>("Pause", R("Bar")); h.m_PhotographyModeButton = UI<Button>("Mode"); });
		Add<Player>();
		// Focus values in the tests lie on this 0 to 10 scale; activating the slider gives 5, its
		// midpoint.
		cam = Add<PlayerCamera>(c => c.m_MaxDepthOfField = 10f);
		// The target names the Reveal act, which is registered through the Colosseum below.
		Add<PhotographyManager>(m => m.m_Target = Add<PhotographyNode>(n => n.m_ActToPlayOnPhoto = "Reveal"));
		Add<CameraManager>();
		Add<Colosseum>(c => c.m_Acts = new[] { act });
		// Only the second story has ID S1, so associating S1 makes the browser open story index 1.
		Add<StoriesManager>(s => s.m_Stories.AddRange(new[] { new Story(), new Story { m_Default = { m_StoryID = "S1" } } }));
		Add<StoryBrowser>();
		Add<ScreenFader>(f => f.m_FadeImage = UI<Image>("Fade"));
		// The clip names Historical and Yours are the names Sounds counts in the results UI tests.
		Add<PhotographySounds>(s => { s.m_AudioSource = s.gameObject.AddComponent<AudioSource>(); s.m_Clips = new[] { new AudioClip { name = "Historical" }, new AudioClip { name = "Yours" } }; });
		var v = R("Overlay");
		o = Add<PhotographyOverlay>(p =>
		{
			p.m_TakePictureButton = G("Take", v); p.m_PhotographyExitButton = G("Exit", v); p.m_ScoreDisplay = UI<Text>("Score", v);
			p.m_PhotographyOverlayFront = G("Front", v); p.m_PhotoShutter = G("Shutter", v);
			p.m_ReticleNegativeTop = R("NT", v); p.m_ReticleNegativeBottom = R("NB", v); p.m_ReticlePositiveTop = R("PT", v); p.m_ReticlePositiveBottom = R("PB", v);
			p.m_VerticalSlider = R("V", v); p.m_HorizontalSlider = R("H", v); p.m_SliderIndicator = UI<Image>("Ind", v).gameObject;
			p.m_ExposureMeterRect = R("Meter", v); p.m_ExposureIndicator = UI<Image>("Exp", v).rectTransform;
			p.m_TargetRingCanvas = UI<CanvasGroup>("Ring", v); p.m_FocusMeterCanvas = UI<CanvasGroup>("Focus", v);
		}, v.gameObject);
		ui = Add<PhotographyResultsUI>(u =>
		{
			u.m_HistoricalRect = R("Hist", u.transform); u.m_HistoricalPhoto = UI<RawImage>("HistPhoto", u.m_HistoricalRect);
			// The historical photo starts landscape, 400 by 300 at half vertical scale, so loading
			// a tall photo visibly swaps both values.
			u.m_HistoricalPhoto.rectTransform.sizeDelta = new Vector2(400, 300); u.m_HistoricalPhoto.rectTransform.localScale = new Vector3(1, .5f, 1);
			u.m_RawImageRect = R("Raw", u.transform); u.m_Render2TexPhoto = UI<RawImage>("RawPhoto", u.m_RawImageRect);
		});
		var w = R("Results");
		r = Add<PhotographyResultsOverlay>(p =>
		{
			// The accuracy label is a LocalizerText wrapping a plain Text; Accuracy reads the
			// wrapped Text.
			var acc = UI<Text>("Accuracy", w); p.m_AccuracyText = acc.gameObject.AddComponent<LocalizerText>(); p.m_AccuracyText.m_Text = acc; p.m_PhotoResults = ui; p.m_StoriesButton = UI<Button>("Stories", w);
			p.m_BackButtonColor = Add<ButtonColorOnPressed>(b => b.m_Button = UI<Button>("Back", w));
		}, w.gameObject);
		// One frame runs the new components' start-up code before any test body.
		Host.Frame();
	}

	string Accuracy => r.m_AccuracyText.m_Text.text;
	static bool On(Component c) => c.gameObject.activeSelf;
	/// <summary>
	/// Matches whole log lines, so each PlayOneShot of that clip counts exactly once.
	/// </summary>
	static int Sounds(string clip) => Host.Log.Count(l => l == "AudioSource.PlayOneShot: " + clip);

	/// <summary>
	/// Opening shows the overlay, the exit and take buttons and the negative reticle, but not the
	/// positive reticle or the exposure needle. Activating the slider sets focus to 5 and, under
	/// touch, shows the horizontal slider. A picture is refused while m_BlockPhotographyInput is
	/// set; once one is taken, input is blocked again and an image exists.
	/// </summary>
	[Fact]
	public void HudOpensFocusesAndTakesAPicture()
	{
		Build();
		PhotographyOverlay.Open();
		Assert.True(On(o) && o.m_PhotographyExitButton.activeSelf && o.m_TakePictureButton.activeSelf && On(o.m_ReticleNegativeTop) && o.m_ShowPhotographyHUD);
		Assert.False(On(o.m_ReticlePositiveTop) || On(o.m_ExposureIndicator));
		cam.m_DepthOfFieldInterpolation = 0f;
		PhotographyOverlay.ActivateSlider(true);
		Assert.Equal(5f, cam.m_DepthOfFieldInterpolation);
		Assert.True(On(o.m_HorizontalSlider) && !On(o.m_VerticalSlider));
		Player.m_This.m_BlockPhotographyInput = true;
		o.OnTakePicture();
		Assert.Null(CameraManager.m_This.m_Image);
		Player.m_This.m_BlockPhotographyInput = false;
		o.OnTakePicture();
		Assert.True(Player.m_This.m_BlockPhotographyInput);
		Assert.NotNull(CameraManager.m_This.m_Image);
	}

	/// <summary>
	/// The slider turns green only from 0.45 to 0.55 inclusive, and the exposure needle only from
	/// 0.4 to 0.6. At slider 0.56 the negative reticles sit at plus and minus 4.5 and the indicator
	/// at x 6. At 0 the positive top reticle moves to -37.5 while the hidden negative ones keep
	/// their last offset. Reactivating the HUD brings the negative reticle back, and exposure 0.61
	/// puts the needle at x 11.
	/// </summary>
	[Fact]
	public void ReticlesSliderAndExposureBands()
	{
		Build();
		PhotographyOverlay.Open();
		var ind = o.m_SliderIndicator.GetComponent<Image>();
		var exp = o.m_ExposureIndicator.GetComponent<Image>();
		foreach (var (p, green) in new[] { (.44f, false), (.45f, true), (.55f, true), (.56f, false) })
		{
			PhotographyOverlay.SetSliderPosition(p);
			Assert.Equal(green ? Color.green : Color.yellow, ind.color);
		}
		Assert.Equal(4.5f, o.m_ReticleNegativeTop.anchoredPosition.x, 3);
		Assert.Equal(-4.5f, o.m_ReticleNegativeBottom.anchoredPosition.x, 3);
		Assert.Equal(6f, ind.rectTransform.anchoredPosition.x, 3);
		PhotographyOverlay.ChangeToPositiveReticle();
		Assert.True(On(o.m_ReticlePositiveTop) && On(o.m_ReticlePositiveBottom) && !On(o.m_ReticleNegativeTop) && !On(o.m_ReticleNegativeBottom));
		PhotographyOverlay.SetSliderPosition(0f);
		Assert.Equal(-37.5f, o.m_ReticlePositiveTop.anchoredPosition.x);
		Assert.Equal(4.5f, o.m_ReticleNegativeTop.anchoredPosition.x, 3);
		PhotographyOverlay.ActivatePhotographyHUD(true);
		Assert.True(On(o.m_ReticleNegativeTop) && !On(o.m_ReticlePositiveTop));
		foreach (var (p, green) in new[] { (.39f, false), (.4f, true), (.6f, true), (.61f, false) })
		{
			PhotographyOverlay.SetExposurePosition(p);
			Assert.Equal(green ? Color.green : Color.yellow, exp.color);
		}
		Assert.True(On(o.m_ExposureIndicator));
		Assert.Equal(11f, o.m_ExposureIndicator.anchoredPosition.x, 3);
	}

	/// <summary>
	/// Under mouse control the exit button stays hidden. IncrementSlider(0.1) moves the indicator
	/// 10 units along the active axis. Drags stop at 480 horizontally or 270 vertically, and
	/// reaching either limit gives focus 2.5 in this setup. Close hides the overlay, buttons,
	/// slider and indicator and clears m_ShowPhotographyHUD.
	/// </summary>
	[Fact]
	public void SliderIncrementDragTutorialsTextAndClose()
	{
		Build();
		Globals.m_ActiveControlMethod = ControlMethod.MouseKeyboard;
		PhotographyOverlay.Open();
		Assert.False(o.m_PhotographyExitButton.activeSelf);
		var ind = o.m_SliderIndicator.transform;
		PhotographyOverlay.ActivateSlider(true);
		PhotographyOverlay.IncrementSlider(0.1f);
		Assert.Equal(new Vector3(10f, 0f, 0f), ind.position);
		o.OnDragIndicator(new PointerEventData(null) { position = new Vector2(480f, -400f), delta = new Vector2(5f, 0f) });
		Assert.Equal((480f, 2.5f), (ind.position.x, cam.m_DepthOfFieldInterpolation));
		o.OnDragIndicator(new PointerEventData(null) { position = new Vector2(960f, 0f), delta = new Vector2(5f, 0f) });
		Assert.Equal(480f, ind.position.x);
		o.m_UseVerticalSlider = true;
		PhotographyOverlay.ActivateSlider(true);
		Assert.True(On(o.m_VerticalSlider) && !On(o.m_HorizontalSlider));
		PhotographyOverlay.IncrementSlider(0.1f);
		Assert.Equal(new Vector3(0f, 10f, 0f), ind.position);
		o.OnDragIndicator(new PointerEventData(null) { position = new Vector2(0f, 270f), delta = new Vector2(0f, 5f) });
		Assert.Equal(270f, ind.position.y);
		Assert.Equal(2.5f, cam.m_DepthOfFieldInterpolation);
		o.OnDragIndicator(new PointerEventData(null) { position = new Vector2(0f, 540f), delta = new Vector2(0f, 5f) });
		Assert.Equal(270f, ind.position.y);
		PhotographyOverlay.ToggleTargetRingTutorial(false);
		PhotographyOverlay.ToggleFocusMeterTutorial(true);
		Assert.True(!On(o.m_TargetRingCanvas) && On(o.m_FocusMeterCanvas));
		PhotographyOverlay.SetText("Nice");
		Assert.Equal("Nice", o.m_ScoreDisplay.text);
		PhotographyOverlay.Close();
		Assert.False(On(o) || o.m_TakePictureButton.activeSelf || On(o.m_VerticalSlider) || o.m_SliderIndicator.activeSelf || o.m_ShowPhotographyHUD);
	}

	/// <summary>
	/// A snapshot at focus 5 captures a 1920 by 1080 image, shows it in the results UI and rates it
	/// Fantastic!. The overlay is swapped for the results, the pause bar and mode button are
	/// hidden, and no story button appears. Close restores the HUD and drops the image.
	/// </summary>
	[Fact]
	public void SnapshotScoresTheFocusAndOpensTheResults()
	{
		Build();
		PhotographyOverlay.Open();
		cam.m_DepthOfFieldInterpolation = 5f;
		PhotographyManager.Snapshot();
		var img = CameraManager.m_This.m_Image;
		Assert.Equal((1920, 1080), (img.width, img.height));
		Assert.Same(img, ui.m_Render2TexPhoto.texture);
		Assert.Equal("Fantastic!", Accuracy);
		Assert.True(On(r) && !On(o) && !On(r.m_StoriesButton));
		Assert.False(On(hud.m_PauseButton) || On(hud.m_PauseButton.transform.parent) || On(hud.m_PhotographyModeButton));
		r.Close();
		Assert.True(On(hud.m_PauseButton) && On(hud.m_PauseButton.transform.parent) && On(hud.m_PhotographyModeButton) && !On(r));
		Assert.Null(CameraManager.m_This.m_Image);
	}

	/// <summary>
	/// Focus 6 still rates Fantastic!, 7 rates Good and 7.1 rates Bad. The story button appears
	/// only for an ID the stories manager knows, and only for the snapshot that follows the
	/// association; a second snapshot after S1 shows none. Pressing the hidden button leaves it
	/// interactable. With m_ShowResults off, the image is kept and the results stay closed.
	/// </summary>
	[Fact]
	public void RatingsStoriesButtonAndResultsOff()
	{
		Build();
		foreach (var (focus, text) in new[] { (6f, "Fantastic!"), (7f, "Good"), (7.1f, "Bad") })
		{
			cam.m_DepthOfFieldInterpolation = focus;
			PhotographyManager.Snapshot();
			Assert.Equal(text, Accuracy);
		}
		PhotographyResultsOverlay.SetAssociatedStoryId("S1");
		PhotographyManager.Snapshot();
		Assert.True(On(r.m_StoriesButton));
		r.Close();
		PhotographyResultsOverlay.SetAssociatedStoryId("S9");
		PhotographyManager.Snapshot();
		Assert.False(On(r.m_StoriesButton));
		r.OnShowStoryButtonPressed();
		Assert.True(r.m_StoriesButton.interactable);
		r.Close();
		PhotographyResultsOverlay.SetAssociatedStoryId("S1");
		PhotographyManager.Snapshot();
		r.Close();
		PhotographyManager.Snapshot();
		Assert.False(On(r.m_StoriesButton));
		r.Close();
		PhotographyManager.m_This.m_ShowResults = false;
		PhotographyManager.Snapshot();
		Assert.True(CameraManager.m_This.m_Image && !On(r));
	}

	/// <summary>
	/// A tall photo swaps size and scale to portrait and raises the historical rect to y 100. A
	/// wide photo restores landscape at y 45 and moves the raw image to x -331. Each swap animates
	/// over roughly twelve frames between scales 1 and 0.68 and plays the clip of the photo brought
	/// forward. When the photo does not load, the swap hides the historical rect, centres the raw
	/// image at scale 1.3 and plays nothing, and PlayShowHistorical uses the ShowHistorical
	/// animation with the Yours clip.
	/// </summary>
	[Fact]
	public void HistoricalPhotoSwapAndShowAnimations()
	{
		Build();
		RectTransform h = ui.m_HistoricalRect, raw = ui.m_RawImageRect, ph = ui.m_HistoricalPhoto.rectTransform;
		var anim = ui.GetComponent<Animation>();
		ui.ChangeHistoricalPhoto("Tall");
		Assert.Equal((new Vector2(300, 400), new Vector3(.5f, 1, 1), 100f), (ph.sizeDelta, ph.localScale, h.localPosition.y));
		ui.PlayShowHistorical();
		Assert.True(anim.IsPlaying("ShowHistoricalPortrait") && Sounds("Historical") == 1);
		ui.ChangeHistoricalPhoto("Wide");
		Assert.Equal((new Vector2(400, 300), new Vector3(1, .5f, 1), 45f, -331f, 4), (ph.sizeDelta, ph.localScale, h.localPosition.y, raw.anchoredPosition.x, ui.m_HistoricalPhoto.texture.width));
		ui.RewindResult();
		ui.SwapImages();
		Host.Frames(3);
		Assert.InRange(h.localScale.x, .7f, .99f);
		Host.Frames(9);
		Assert.Equal((1f, .68f, 2), (h.localScale.x, raw.localScale.x, Sounds("Historical")));
		ui.SwapImages();
		Host.Frames(12);
		Assert.Equal((.68f, 1f, 1), (h.localScale.x, raw.localScale.x, Sounds("Yours")));
		ui.PlayShowR2T();
		Assert.True(anim.IsPlaying("ShowR2T") && Sounds("Yours") == 2);
		ui.ChangeHistoricalPhoto("Tall");
		ui.ChangeHistoricalPhoto("Missing");
		ui.SwapImages();
		Host.Frames(12);
		Assert.Equal((false, 0f, 1.3f, 4), (On(h), raw.anchoredPosition.x, raw.localScale.x, Sounds("Historical") + Sounds("Yours")));
		ui.PlayShowHistorical();
		Assert.True(anim.IsPlaying("ShowHistorical") && Sounds("Yours") == 3);
	}

	/// <summary>
	/// RemoveImage starts the target's act and drops the image. The close action hides the results
	/// and the story browser, turns m_ShowResults off and restores the HUD, so the next snapshot
	/// keeps its image. Force exit closes the overlay, disables photography and clears the target.
	/// </summary>
	[Fact]
	public void RemoveImageAndTheClosingActions()
	{
		Build();
		PhotographyManager.Snapshot();
		StoryBrowser.Open(null, null);
		r.RemoveImage();
		Assert.True(act.Playing && !CameraManager.m_This.m_Image);
		new Action_ClosePhotographyResultsScreen().Execute();
		Assert.False(On(r) || On(StoryBrowser.m_This) || PhotographyManager.m_This.m_ShowResults);
		Assert.True(On(hud.m_PauseButton));
		PhotographyManager.Snapshot();
		new Action_ClosePhotographyResultsScreen().Execute();
		Assert.True(CameraManager.m_This.m_Image);
		Player.m_This.m_PhotographyEnabled = true;
		PhotographyOverlay.Open();
		new Action_ForceExitPhotography().Execute();
		Assert.False(On(o) || Player.m_This.m_PhotographyEnabled || PhotographyManager.m_This.m_Target);
	}

	/// <summary>
	/// A forced scene is loaded first so the game is in its in-game state. Even with time scale 0,
	/// the story button half-fades the screen and audio within six frames, then pauses and opens
	/// story index 1 with audio paused. Closing resumes the game and fades again, ending at full
	/// volume with a clear fade and audio unpaused.
	/// </summary>
	[Fact]
	public void StoryButtonFadesPausesShowsTheStoryAndCloseResumes()
	{
		Add<GameManager>();
		GameManager.m_ForcedScene = "Photo";
		GameManager.LoadForced();
		Assert.True(Host.RunUntil(GameManager.InGame));
		Build();
		Assert.False(On(StoryBrowser.m_This));
		var fade = ScreenFader.m_This.m_FadeImage;
		PhotographyResultsOverlay.SetAssociatedStoryId("S1");
		PhotographyManager.Snapshot();
		Time.timeScale = 0f;
		r.OnShowStoryButtonPressed();
		Host.Frames(6);
		Assert.True(On(fade) && !r.m_StoriesButton.interactable && GameManager.InGame());
		Assert.InRange(fade.color.a, .2f, .8f);
		Assert.InRange(AudioListener.volume, .2f, .8f);
		Assert.True(Host.RunUntil(GameManager.Paused));
		Assert.True(On(StoryBrowser.m_This) && AudioListener.pause && StoryBrowser.m_This.m_StoryIndex == 1);
		Assert.True(Host.RunUntil(() => !On(fade)));
		StoryBrowser.m_This.OnCloseButtonPressed();
		Assert.True(GameManager.InGame() && r.m_StoriesButton.interactable);
		Host.Frames(6);
		Assert.True(On(fade) && AudioListener.pause);
		Assert.True(Host.RunUntil(() => !On(fade)));
		Assert.Equal((false, false, 1f, 0f), (On(StoryBrowser.m_This), AudioListener.pause, AudioListener.volume, fade.color.a));
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}
}
