/*
 * Drives game actions and checks the scene objects they reach. Each test builds the components it
 * needs with Scene or Add, hands one or more Action_Base objects to Run, which puts them in a new
 * ActionSet and calls Execute, then reads component state or Host.Log. Actions that change values
 * over time are checked after Host.Frame or Host.Frames advance the clock.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ActionTests : EngineTest
{
	/// <summary>
	/// Builds a value for a public field: a new GameObject, the transform of a new GameObject made
	/// with a RectTransform for any Transform type, or a new component of that type on its own
	/// GameObject; any other field type gets null, so arrays and strings stay unset unless setup
	/// fills them.
	/// </summary>
	static object Make(Type t) => t == typeof(GameObject) ? Go() : typeof(Transform).IsAssignableFrom(t) ? new GameObject("t", typeof(RectTransform)).transform : typeof(Component).IsAssignableFrom(t) ? Go().AddComponent(t) : null;

	/// <summary>
	/// Fills every public instance field that still holds null with Make's object, then runs setup,
	/// so a test can overwrite any of them; a field that already holds a value is written back
	/// unchanged.
	/// </summary>
	static T Scene<T>(Action<T> setup = null) where T : Component => Add<T>(c =>
	{
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(c, f.GetValue(c) ?? Make(f.FieldType));
		setup?.Invoke(c);
	});

	static GameObject Go() => new GameObject("g");

	static bool On(Component c) => c.gameObject.activeSelf;

	static void Run(params Action_Base[] actions) => new ActionSet { m_Actions = actions }.Execute();

	static Story Story(string id, string title, string label) => new Story { m_Default = new StoryState { m_StoryID = id, m_Title = title, m_ThumbLabel = label } };

	[Fact]
	public void AddStoryUnlocksOnce()
	{
		// Adding and at once destroying a SaveManager lets its Awake run while leaving no
		// SaveManager in the scene during the unlock.
		Object.DestroyImmediate(Add<SaveManager>());
		Add<StoriesManager>(s => s.m_Stories = new() { Story("A", "T", ""), Story("B", "", "U") });
		var audio = Scene<GameUIAudio>(a => a.m_Clips = new[] { new AudioClip { name = "unlock" } });
		Add<GameUI>(g => g.m_GameUIAudio = audio);
		var msg = Scene<StoryMessage>();
		var add = new Action_AddStory { m_StoryID = "B", m_StoryInstanceID = 7 };
		Run(add);
		// Story B has an empty title and the label "U"; the message shows "U" and its object is
		// on.
		Assert.Equal(("U", true), (msg.m_Text.text, On(msg)));
		msg.m_Text.text = "";
		// Running the same action again writes nothing to the cleared text, and the unlock clip is
		// logged exactly once across both runs.
		Run(add);
		Assert.Equal("", msg.m_Text.text);
		Assert.Single(Host.Log, "AudioSource.PlayOneShot: unlock");
		Object.DestroyImmediate(Add<SaveManager>());
		Assert.Equal(7, SaveManager.GetCurrentSaveProfile().GetStoryState(1));
		// Story A has the title "T" and an empty label, and the message now shows "T"; the unknown
		// ID "Z" only logs a line starting with "AddStory Error", so Run completes.
		Run(new Action_AddStory { m_StoryID = "A" }, new Action_AddStory { m_StoryID = "Z" });
		Assert.Equal("T", msg.m_Text.text);
		Assert.Contains(Host.Log, l => l.StartsWith("AddStory Error"));
		Add<SaveManager>();
	}

	[Fact]
	public void FadeScreenFadesScreenFader()
	{
		var image = Scene<ScreenFader>().m_FadeImage;
		Run(new Action_FadeScreen { m_Duration = 1, m_Color = Color.red });
		Assert.Equal((true, 0f), (On(image), image.color.a));
		// Four 0.25 s frames cover the 1 s duration and reach full red; m_FadeIn was left at its
		// default, which fades in.
		Host.Frames(4, 0.25f);
		Assert.True(image.color == Color.red);
		Run(new Action_FadeScreen { m_Duration = 0.5f, m_FadeIn = false });
		Host.Frames(2, 0.25f);
		Assert.Equal((false, 0f), (On(image), image.color.a));
	}

	[Fact]
	public void IncrementSliderFillsProgressBar()
	{
		ProgressBar.Activated = false;
		ProgressBar.m_Progress = 0f;
		var bar = Add<ProgressBar>();
		// 0.3 from m_Percent plus the ratio 5 / 20 = 0.25 gives 0.55, rounded to four places to
		// absorb float error.
		Run(new Action_IncrementSlider { m_Percent = 0.3f }, new Action_IncrementSlider { m_UseRatio = true, m_Increment = 5, m_MaxValue = 20 });
		Assert.Equal((true, 0.55f), (On(bar), MathF.Round(ProgressBar.m_Progress, 4)));
		// 0.55 + 1 would be 1.55, yet progress reads 1, so the value is held at 1.
		Run(new Action_IncrementSlider { m_Percent = 1 });
		Assert.Equal(1f, ProgressBar.m_Progress);
	}

	[Fact]
	public void DoCheerThingsSwitchesJoinCheer()
	{
		JoinCheer.m_CheerEnabled = JoinCheer.m_InCheer = false;
		foreach (int step in new[] { 2, 0, 2 })
			Run(new Action_DoCheerThings { m_ActionToTake = (Action_DoCheerThings.CheerActions)step });
		Assert.True(JoinCheer.m_CheerEnabled && JoinCheer.m_InCheer);
		Run(new Action_DoCheerThings(), new Action_DoCheerThings { m_ActionToTake = Action_DoCheerThings.CheerActions.EnterCheer });
		Assert.False(JoinCheer.m_CheerEnabled || JoinCheer.m_InCheer);
	}

	[Fact]
	public void EnterQuestionModeZooms()
	{
		var cam = Scene<PlayerCamera>().m_Camera;
		var zoom = Scene<DialogChoiceZoom>();
		var bone = Go().transform;
		// The camera narrows to 35°, the zoom takes the new root bone and the alternate animation
		// name, and the bone's local rotation becomes Euler(10, 20, 0) from the up-down and
		// left-right look.
		Run(new Action_EnterQuestionMode { m_NewMocapRootBone = bone, m_UpDownLook = 10, m_LeftRightLook = 20, m_UseBodyRotation = false, m_UseAltAnim = true, m_AltAnimName = "Alt" });
		Assert.Equal((35f, bone, false, "Alt"), (cam.fieldOfView, zoom.m_MocapRezaRootBone, zoom.m_RotateToBodyAngle, zoom.m_OverrideAnimationName));
		Assert.True(bone.localRotation == Quaternion.Euler(10, 20, 0));
		var alt = Scene<CameraControlBase>();
		// EndZoom brings the player camera back to 60°; the alternate-camera run sets only the
		// alternate camera, to its m_QuestionFOV of 20.
		Run(new Action_EnterQuestionMode { m_Action = Action_EnterQuestionMode.DialogChoiceAction.EndZoom }, new Action_EnterQuestionMode { m_UseAltCam = true, m_AltQuestionCam = alt, m_QuestionFOV = 20 });
		Assert.Equal((60f, 20f), (cam.fieldOfView, alt.m_Camera.fieldOfView));
	}

	[Fact]
	public void PhotographyActions()
	{
		var player = Add<Player>(p => p.m_RockThrowingState = RockThrowingState.Throwing);
		var overlay = Scene<PhotographyOverlay>();
		var pm = Add<PhotographyManager>();
		var node = Add<PhotographyNode>();
		Host.Frame();
		Run(new Action_ForceExitRockThrowing(), new Action_BlockPhotographyInput { m_BlockInput = true }, new Action_ChangePhotographyNode { m_PhotographyNode = node }, new Action_ActivatePhotographyButton());
		Assert.Equal((RockThrowingState.Idle, true, node), (player.m_RockThrowingState, player.m_BlockPhotographyInput, player.m_FirstPersonPhotographyNode));
		Run(new Action_ExecutePhotographyNode { m_PhotographyNode = node });
		Assert.Equal((true, true, node), (player.m_PhotographyEnabled, On(overlay), pm.m_Target));
	}

	[Fact]
	public void CameraActions()
	{
		var cam = Scene<PlayerCamera>().m_Camera;
		Run(new Action_AdjustPlayerCameraNearClipPlane { m_setClipVal = 0.05f }, new Action_CameraShake { m_ShakeMagnitude = 1, m_ShakeSpeed = 3 });
		Host.Frames(2);
		Assert.Equal(0.05f, cam.nearClipPlane);
		// NotEqual compares fields exactly through the struct's default Equals, while the check
		// after the stop uses the Vector3 == of this engine, which passes within a distance of
		// 1e-5.
		Assert.NotEqual(Vector3.zero, cam.transform.localPosition);
		Run(new Action_CameraShake());
		Host.Frame();
		Assert.True(cam.transform.localPosition == Vector3.zero);
	}

	[Fact]
	public void EngineStateActions()
	{
		var ps = Go().AddComponent<ParticleSystem>();
		Run(new Action_AdjustShadowDistance { m_newShadowDistance = 40 }, new Action_DummyAction { m_outputString = "dummy" }, new Action_EmitParticles { m_ParticleSystem = ps, m_EmitCount = 3 }, new Action_FastForwardGame { m_Speed = 2 });
		Assert.Equal(1f, Time.timeScale);
		Run(new Action_FastForwardGame { m_Speed = 2, m_ApplyToLiveGame = true });
		Assert.Equal((40f, 3, 2f, true), (QualitySettings.shadowDistance, ps.particleCount, Time.timeScale, Host.Log.Contains("dummy")));
	}

	[Fact]
	public void GameObjectActions()
	{
		GameObject a = Go(), b = Go(), c = Go(), d = Go();
		a.SetActive(false);
		// Only the first m_ActivateObjectSize and m_DeactivateObjectSize entries are used: the
		// null entry is passed over, a is switched on, b off, and c, beyond the deactivate size of
		// 1, stays on.
		Run(new Action_BulkSetActive { m_ActivateObjectSize = 2, m_ActivateObjects = { null, a }, m_DeactivateObjectSize = 1, m_DeactivateObjects = { b, c } });
		Assert.Equal((true, false, true), (a.activeSelf, b.activeSelf, c.activeSelf));
		Run(new Action_DeleteObjects { m_Size = 1, m_Gameobjects = { b, c } }, new Action_Destroy { m_GameObject = d }, new Action_Destroy { m_GameObject = a, m_Delay = 1 });
		Host.Frame(0.5f);
		// d goes with no delay and b because it is within m_Size, while a, due after 1 s, survives
		// 0.5 s and is gone at 1.25 s; == null holds for destroyed objects under Unity's rule.
		Assert.True(b == null && d == null && c != null && a != null);
		Host.Frame(0.75f);
		Assert.True(a == null);
		Transform from = Go().transform, to = Go().transform;
		from.SetParent(c.transform);
		c.transform.position = new Vector3(1, 0, 0);
		to.position = new Vector3(0, 2, 0);
		to.rotation = Quaternion.Euler(0, 90, 0);
		Run(new Action_CopyTransform { m_OriginalTransform = from, m_TargetTransform = to, m_CopyPosition = true, m_CopyRotation = true });
		Assert.True(from.position == to.position && from.rotation == to.rotation);
		to.position = new Vector3(1, 0, 2);
		Run(new Action_MatchMecanimOffsets { m_TransformToWatch = to });
		to.position = new Vector3(4, 5, 2);
		from.position = new Vector3(0, 3, 0);
		// Paste adds to's movement since the default mode recorded it, (4, 5, 2) − (1, 0, 2) = (3,
		// 5, 0), to from in x and z and sets the height: (0, 3, 0) becomes (3, 1, 0).
		Run(new Action_MatchMecanimOffsets { m_ActionMode = Action_MatchMecanimOffsets.OffsetActionMode.Paste, m_TransformToWatch = to, m_TransformToOffset = from, m_SetHeight = 1 });
		Assert.True(from.position == new Vector3(3, 1, 0));
		var spawner = Add<CrowdIndividualSpawner>(s => s.m_CrowdEntities = new[] { d = Go() });
		d.transform.SetParent(spawner.transform);
		d.SetActive(false);
		var crowd = Add<CrowdEntityAllocator>();
		crowd.gameObject.SetActive(false);
		// The null spawner is passed over while the entity is switched on and unparented;
		// Action_Invoke calls DrawStaticCrowds by name on a component whose object is inactive,
		// and that object stays inactive.
		Run(new Action_ReleaseIndividualCrowds { m_IndividualCrowdSpawners = new[] { null, spawner } }, new Action_Invoke { m_Script = crowd, m_Function = "DrawStaticCrowds" });
		Assert.True(d.activeSelf && d.transform.parent == null);
		Assert.Equal((1, false), (crowd.m_DrawCount, On(crowd)));
	}

	[Fact]
	public void BakeCompressAndSplineActions()
	{
		var band = Add<Bandaging>();
		var wipe = Add<BloodWipe>();
		var comp = Add<Compress>();
		comp.gameObject.SetActive(false);
		var npc = Add<NPC>();
		var path = Add<CameraPathAnimator>();
		Run(new Action_BandagingBakeMesh { m_Bandaging = band }, new Action_BloodwipeBakeMesh { m_Bloodwipe = wipe }, new Action_CompressWound { m_Compress = comp });
		Assert.True(band.m_Baked && wipe.m_Baked && comp.m_Active && On(comp));
		Run(new Action_ChangeSplineSpeed { m_Animator = path, m_NPC = npc, m_SpeedChange = 2, m_StartAtNewPercent = true, m_StartPercent = .5f });
		Assert.Equal((2f, 0.5f, path), (path.pathSpeed, path.percentage, npc.m_PathAnimator));
	}

	[Fact]
	public void ActivatePauseButtonHidesThePauseButton()
	{
		var hud = Scene<HUD>();
		Run(new Action_ActivatePauseButton { activated = false });
		Assert.False(On(hud.m_PauseButton));
	}
}
