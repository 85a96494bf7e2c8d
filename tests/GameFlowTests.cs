/*
 * Drives the game's boot and scene flow through the test host and checks the order of the events
 * it raises. A static constructor subscribes once to the EventManager events, and each handler
 * appends a labelled entry to the shared s_Seen list. The instance constructor clears that list,
 * the forced scene and any loading sequence, so every test starts with an empty record. Boot adds
 * a sceneLoaded handler that builds the startup object when _STARTUP loads, opens the permission
 * entrance and pumps frames until the menu is up. Most tests call Boot first, then compare s_Seen
 * or Host.Log with expected sequences.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameFlowTests : EngineTest
{
	/// <summary>
	/// Static because the handlers that fill it are attached in the static constructor; each entry
	/// is a label such as "load _Menu" or "pause True".
	/// </summary>
	static readonly List<string> s_Seen = new List<string>();
	/// <summary>
	/// Read at the moment a handler fires, so load and start entries record whichever scene is
	/// active then.
	/// </summary>
	static string Scene => SceneManager.GetActiveScene().name;

	/// <summary>
	/// A static constructor runs once per type, so the handlers are subscribed a single time and
	/// are not doubled when xUnit creates a new instance for each test.
	/// </summary>
	static GameFlowTests()
	{
		EventManager.OnSceneLoad += () => s_Seen.Add("load " + Scene);
		EventManager.OnSceneStart += () => s_Seen.Add("start " + Scene);
		EventManager.OnPause += p => s_Seen.Add("pause " + p);
		EventManager.OnPreResolutionChanged += () => s_Seen.Add("pre");
		EventManager.OnResolutionChanged += () => s_Seen.Add("resolution");
		EventManager.OnControlMethodChanged += () => s_Seen.Add("control");
	}

	/// <summary>
	/// xUnit creates a fresh instance per test, so this resets state that an earlier test may have
	/// left: the record, the forced scene and any unfinished loading sequence.
	/// </summary>
	public GameFlowTests()
	{
		s_Seen.Clear();
		GameManager.m_ForcedScene = null;
		LoadingScreen.EndSequence();
	}

	/// <summary>
	/// The panel's starting state is set before the gate is added, so a test can check whether the
	/// gate hides it (permission granted) or leaves it shown (refused).
	/// </summary>
	static PermissionMananger Entrance(bool panelUp)
	{
		GameObject panel = new GameObject("MessagePanel");
		panel.SetActive(panelUp);
		return Add<PermissionMananger>(p => p.messagePanel = panel);
	}

	/// <summary>
	/// Pumps host frames until done returns true and fails the test if that never happens.
	/// </summary>
	static void Until(System.Func<bool> done) => Assert.True(Host.RunUntil(done, 0.1f));

	static void Boot()
	{
		// Every loaded scene is recorded. Only _STARTUP gets the manager object, which stays
		// inactive while its components are added and the mission file is assigned, so Unity's
		// Awake on reactivation already sees that field.
		SceneManager.sceneLoaded += (s, m) =>
		{
			s_Seen.Add("scene " + s.name);
			if (s.name != "_STARTUP")
				return;
			GameObject go = new GameObject("_STARTUP");
			go.SetActive(false);
			go.AddComponent<GameManager>();
			go.AddComponent<SaveManager>();
			go.AddComponent<MissionManager>().m_MissionFile = Resources.Load("Mission") as TextAsset;
			go.SetActive(true);
		};
		// The panel starts shown. Waiting for both GameManager.m_This and InMenu covers the
		// startup scene, the splash and the menu load.
		Entrance(true);
		Until(() => GameManager.m_This != null && GameManager.InMenu());
	}

	/// <summary>
	/// Granted path: the gate hides its panel and _STARTUP is active after one frame. After a host
	/// reset with ANDROID_PERMISSION_GRANTED set to "false", the panel stays up, no scene is
	/// active, and a quit is requested only when NeedPermission is called.
	/// </summary>
	[Fact]
	public void EntranceLoadsStartupOnlyWhenPermitted()
	{
		PermissionMananger gate = Entrance(true);
		Assert.False(gate.messagePanel.activeSelf);
		Host.Frame();
		Assert.Equal("_STARTUP", Scene);
		Host.Reset();
		System.Environment.SetEnvironmentVariable("ANDROID_PERMISSION_GRANTED", "false");
		gate = Entrance(false);
		Host.Frames(3);
		Assert.True(gate.messagePanel.activeSelf);
		Assert.Equal("", Scene);
		Assert.False(Host.QuitRequested);
		gate.NeedPermission();
		Assert.True(Host.QuitRequested);
	}

	/// <summary>
	/// Boot is expected to take four to five seconds of game time and to pass through _STARTUP,
	/// _Empty and _Menu, with load and start fired only for the menu. No smoke renderer exists yet,
	/// and no exception is logged.
	/// </summary>
	[Fact]
	public void StartupShowsHeadphonesAndSplashThenLoadsTheMenu()
	{
		Boot();
		Assert.InRange(Time.time, 4f, 5f);
		Assert.Equal(new[] { "scene _STARTUP", "scene _Empty", "scene _Menu", "load _Menu", "start _Menu" }, s_Seen);
		Assert.Null(GameObject.Find("MenuSmokeRenderer"));
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	/// <summary>
	/// An unknown name and a negative index both return false and leave the menu with no sequence
	/// pending. The scene action with m_UseIndex reaches Darkroom using its image override, and the
	/// credits flag is set by the menu action. A load by name passes through _Empty with the image
	/// Loading_ plus the scene name and brings the game UI and smoke renderer.
	/// </summary>
	[Fact]
	public void LoadMissionByNameOrIndexBringsItsImageSceneAndUI()
	{
		Boot();
		Assert.False(GameManager.LoadMission("Nowhere"));
		Assert.False(GameManager.LoadMission(-1));
		Host.Frames(3);
		Assert.True(GameManager.InMenu());
		Assert.False(LoadingScreen.SequenceReady());
		new Action_LoadScene { m_UseIndex = true, m_SceneToLoad = "Nowhere", m_LoadingImageOverride = "Custom" }.Execute();
		Until(GameManager.InGame);
		Assert.Equal("Darkroom", Scene);
		Assert.Contains("LoadingScreen: Custom", Host.Log);
		GameManager.m_PlayCredits = false;
		new Action_LoadScene { m_IsMenu = true, m_GoToCredits = true }.Execute();
		Until(GameManager.InMenu);
		Assert.True(GameManager.m_PlayCredits);
		Assert.Equal("_Menu", Scene);
		Host.Log.Clear();
		s_Seen.Clear();
		Assert.True(GameManager.LoadMission("Darkroom"));
		Until(GameManager.InGame);
		Assert.Contains("LoadingScreen: Loading_Darkroom", Host.Log);
		Assert.Equal(new[] { "scene _Empty", "scene Darkroom", "load Darkroom", "start Darkroom" }, s_Seen);
		Assert.NotNull(GameObject.Find("GameUI(Clone)"));
		Assert.NotNull(GameObject.Find("MenuSmokeRenderer"));
	}

	/// <summary>
	/// With synchronous loading, LoadForced loads m_ForcedScene and then nulls it; Reload still
	/// returns to Forced by way of _Empty.
	/// </summary>
	[Fact]
	public void LoadForcedUsesTheForcedSceneOnceAndReloadRepeatsIt()
	{
		Boot();
		GameManager.m_This.m_UseAsyncLevelLoading = false;
		GameManager.m_ForcedScene = "Forced";
		Assert.True(GameManager.LoadForced());
		Until(GameManager.InGame);
		Assert.Equal("Forced", Scene);
		Assert.Null(GameManager.m_ForcedScene);
		s_Seen.Clear();
		Assert.True(GameManager.Reload());
		Until(GameManager.InGame);
		Assert.Equal(new[] { "scene _Empty", "scene Forced", "load Forced", "start Forced" }, s_Seen);
	}

	/// <summary>
	/// After Darkroom is played and left, the host is reset and the static scene and act are
	/// blanked, so LoadSave can only get Darkroom and act Intro from what was saved.
	/// </summary>
	[Fact]
	public void LoadSaveLoadsTheLastStartedMissionAfterARestart()
	{
		Boot();
		GameManager.LoadMission("Darkroom");
		Until(GameManager.InGame);
		GameManager.LoadMenu();
		Until(GameManager.InMenu);
		Host.Reset();
		GameManager.m_Scene = GameManager.m_Act = "";
		Boot();
		Assert.True(GameManager.LoadSave());
		Until(GameManager.InGame);
		Assert.Equal("Darkroom", Scene);
		Assert.Equal("Intro", GameManager.m_Act);
	}

	/// <summary>
	/// Pausing in the menu fires nothing. In game, each Pause(true) or Pause(false) after the first
	/// in a row is ignored, so OnPause fires once per change. ResolutionChanged raises both pre and
	/// resolution, in that order.
	/// </summary>
	[Fact]
	public void PauseGoesFromGameAndBackFiringOnPauseOnce()
	{
		Boot();
		GameManager.Pause(true);
		Assert.True(GameManager.InMenu());
		GameManager.LoadMission("Darkroom");
		Until(GameManager.InGame);
		Assert.DoesNotContain("pause True", s_Seen);
		s_Seen.Clear();
		GameManager.Pause(true);
		GameManager.Pause(true);
		Assert.True(GameManager.Paused());
		GameManager.Pause(false);
		GameManager.Pause(false);
		Assert.True(GameManager.InGame());
		EventManager.ResolutionChanged();
		EventManager.ControlMethodChanged();
		Assert.Equal(new[] { "pause True", "pause False", "pre", "resolution", "control" }, s_Seen);
	}

	/// <summary>
	/// The rating URL opens on the first Execute only, stays unopened even after a host reset, and
	/// opens on every call once m_AlwaysShow is set.
	/// </summary>
	[Fact]
	public void AskForRateOpensTheRatingPageOnceUnlessForced()
	{
		System.Predicate<string> opened = l => l.StartsWith("Application.OpenURL: ");
		Action_AskForRate ask = new Action_AskForRate();
		ask.Execute();
		ask.Execute();
		Assert.Single(Host.Log.FindAll(opened));
		Host.Reset();
		ask.Execute();
		Assert.Empty(Host.Log.FindAll(opened));
		ask.m_AlwaysShow = true;
		ask.Execute();
		ask.Execute();
		Assert.Equal(2, Host.Log.FindAll(opened).Count);
	}
}
