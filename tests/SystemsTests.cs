/*
 * Covers several subsystems through the host: the soldiers' shooting QTE and its reload voices,
 * achievement reporting through Social, Facebook start-up, full-screen movies, and the debug
 * crash-report screen. Shooter builds a QTE with one impact group, three audio sources and a clip
 * holder whose clips are named v0, v1 and so on. Voices lists the clip names from PlayOneShot log
 * lines in order. Rec is a DispatchProxy that records method names, so the crash screen's calls
 * into the achievement integration can be checked.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine;
using Xunit;
using Prefs = PreviewLabs.PlayerPrefs;

public class SystemsTests : EngineTest
{
	/// <summary>
	/// Every call made through the proxy appends the method name and a semicolon to the static
	/// Calls and returns null.
	/// </summary>
	public class Rec : DispatchProxy
	{
		public static string Calls = "";
		protected override object Invoke(MethodInfo m, object[] a) { Calls += m.Name + ";"; return null; }
	}

	static T New<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();
	/// <summary>
	/// Substring(25) removes the 25-character prefix "AudioSource.PlayOneShot: ", leaving the clip
	/// name.
	/// </summary>
	static string[] Voices() => Host.Log.Where(l => l.StartsWith("AudioSource.PlayOneShot: ")).Select(l => l.Substring(25)).ToArray();

	/// <summary>
	/// One group with one tracer and two impacts. Shooting and reloading each last one second,
	/// m_ImpactFrequency is 0.2, and repeatless sets m_RepeatlessUntil for the voice test.
	/// </summary>
	static SoldiersShootingQTE Shooter(int clips, int repeatless) => Add<SoldiersShootingQTE>(s =>
	{
		s.m_GunshotImpactGroups = new[] { new GunshotImpactGroup { m_Tracers = new[] { New<ParticleSystem>() }, m_Impacts = new[] { New<ParticleSystem>(), New<ParticleSystem>() } } };
		s.m_AudioSource = New<AudioSource>();
		s.m_ReloadVoice = New<AudioSource>();
		s.m_ReloadSFX = New<AudioSource>();
		s.m_ThisAudioClipHolder = Add<AudioClipHolder>(h => h.m_AudioClips = Enumerable.Range(0, clips).Select(i => new AudioClip { name = "v" + i }).ToArray());
		s.m_ShootingDuration = s.m_ReloadDuration = 1f;
		s.m_ImpactFrequency = 0.2f;
		s.m_RepeatlessUntil = repeatless;
	});

	static ActionSet Set(float time, Action_Base action) => new ActionSet { Time = time, m_Actions = new[] { action } };

	/// <summary>
	/// Each 0.1 s frame adds a character: * when an impact plays, S while the tracer emits, f while
	/// m_AudioSource plays, r otherwise. Impacts are stopped every frame so each new one shows. Two
	/// bursts of shooting, each followed by five f frames, are expected; after the disable action
	/// at 3.85 s the trace stays r up to frame 70. One reload voice plays per reload, and the
	/// reload SFX is still playing at the end.
	/// </summary>
	[Fact]
	public void ShootingQTEShootsAndReloadsInTurnsUntilAllGroupsOff()
	{
		SoldiersShootingQTE s = Shooter(3, 1);
		GunshotImpactGroup g = s.m_GunshotImpactGroups[0];
		Act act = new Act("QTE") { m_PlayOnStart = true };
		act.AddActionSet(Set(0f, new Action_ActivateSoldierShootingQTE { m_Shooter = s, m_ShootingGrpIndex = 0 }));
		act.AddActionSet(Set(3.85f, new Action_ActivateSoldierShootingQTE { m_Shooter = s, m_DisableAllGroups = true }));
		Add<Colosseum>(c => c.m_Acts = new[] { act });
		string trace = "";
		for (int i = 0; i < 70; i++)
		{
			Host.Frame(0.1f);
			trace += g.m_Impacts.Any(p => p.isPlaying) ? '*' : g.m_Tracers[0].emission.enabled ? 'S' : s.m_AudioSource.isPlaying ? 'f' : 'r';
			foreach (ParticleSystem p in g.m_Impacts) p.Stop();
		}
		Assert.Equal("SS*S*S*S*S*fffffrrrrSS*S*S*S*S*fffff".PadRight(70, 'r'), trace);
		Assert.Equal(2, Voices().Length);
		Assert.Equal(1f, s.m_AudioSource.volume);
		Assert.True(s.m_ReloadSFX.isPlaying);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	/// <summary>
	/// With three clips and m_RepeatlessUntil 2, none of twelve voices matches either of the two
	/// before it. With only two clips that cannot hold, so the third play repeats the second clip.
	/// </summary>
	[Fact]
	public void ReloadVoicesDoNotRepeatTooSoonElseTheLastClipIsReplayed()
	{
		SoldiersShootingQTE s = Shooter(3, 2);
		for (int i = 0; i < 12; i++) s.PlayReloadVoice();
		string[] v = Voices();
		Assert.All(Enumerable.Range(2, 10), i => Assert.DoesNotContain(v[i], new[] { v[i - 1], v[i - 2] }));
		Host.Log.Clear();
		s = Shooter(2, 2);
		for (int i = 0; i < 3; i++) s.PlayReloadVoice();
		v = Voices();
		Assert.NotEqual(v[0], v[1]);
		Assert.Equal(v[1], v[2]);
	}

	/// <summary>
	/// Nothing is reported before LogIn, and the ID is empty. Progress is reported as a percentage
	/// under mapped IDs, so 0.25 becomes 25 and 0.9999999 becomes 100, and an unlock reports 100.
	/// After a host reset the login and progress persist. LogOut clears LoginChoice and progress
	/// reads 0; showing the page signs in again, but as user other the earlier progress stays at 0.
	/// </summary>
	[Fact]
	public void AchievementsReportOnlyWhileSignedInAndKeepProgressPerPlayer()
	{
		IAchievementIntegration a = Add<AchievementManager>().m_Integration;
		Host.Frame();
		Assert.True(Social.PlatformActive);
		Assert.False(a.IsLoggedIn());
		a.UpdateAchievementProgress("1979_Achi_Ostad", 0.5f);
		a.UnlockAchievement("1979_Achi_Ch01");
		Assert.Empty(Social.ReportedProgress);
		Assert.Equal("", a.GetID());
		a.LogIn();
		a.UpdateAchievementProgress("1979_Achi_Ostad", 0.25f);
		a.UpdateAchievementProgress("1979_Achi_Shekamu", 0.9999999f);
		a.UnlockAchievement("1979_Achi_Ch01");
		Assert.Equal(new[] { ("ACHIEVEMENT_ID_OSTAD", 25d), ("ACHIEVEMENT_ID_SHEKAMU", 100d), ("ACHIEVEMENT_ID_CH01", 100d) }, Social.ReportedProgress);
		Assert.Equal("local-player", a.GetID());
		Host.Reset();
		a = Add<AchievementManager>().m_Integration;
		Assert.True(a.IsLoggedIn());
		Assert.Equal(0.25f, a.GetAchievementProgress("1979_Achi_Ostad"));
		a.LogOut();
		Assert.False(a.IsLoggedIn() || Prefs.SystemGetBool("LoginChoice", true));
		Assert.Equal(0f, a.GetAchievementProgress("1979_Achi_Ostad"));
		System.Environment.SetEnvironmentVariable("SOCIAL_USER_ID", "other");
		a.ShowAchievementPage();
		Assert.Contains("Social.ShowAchievementsUI", Host.Log);
		Assert.True(a.IsLoggedIn() && Prefs.SystemGetBool("LoginChoice", false));
		Assert.Equal(0f, a.GetAchievementProgress("1979_Achi_Ostad"));
	}

	/// <summary>
	/// When sign-in fails, start-up clears a stored LoginChoice, and neither LogIn nor
	/// ShowAchievementPage sets it or opens the page.
	/// </summary>
	[Fact]
	public void RefusedSignInClearsTheRememberedChoiceAndShowsNoPage()
	{
		System.Environment.SetEnvironmentVariable("SOCIAL_SIGNED_IN", "false");
		Prefs.SystemSetBool("LoginChoice", true);
		IAchievementIntegration a = Add<AchievementManager>().m_Integration;
		Assert.False(a.IsLoggedIn() || Prefs.SystemGetBool("LoginChoice", true));
		Prefs.SystemSetBool("LoginChoice", true);
		a.LogIn();
		a.ShowAchievementPage();
		Assert.False(a.IsLoggedIn() || Prefs.SystemGetBool("LoginChoice", true));
		Assert.DoesNotContain("Social.ShowAchievementsUI", Host.Log);
	}

	/// <summary>
	/// After initialization, each frame logs FB.ActivateApp once. HideUnity(false) sets time scale
	/// to 0 and HideUnity(true) sets it back to 1.
	/// </summary>
	[Fact]
	public void FacebookActivatesTheAppEachFrameAndHidingStopsTime()
	{
		Add<FacebookManager>();
		Host.Frames(2);
		Assert.True(FB.IsInitialized);
		Assert.Equal(2, Host.Log.Count(l => l == "FB.ActivateApp"));
		FB.HideUnity(false);
		Assert.Equal(0f, Time.timeScale);
		FB.HideUnity(true);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// A movie component with no file name leaves escape input on; one with intro.mp4 turns it off
	/// and plays hidden with Fill scaling. PlayMovie raises nothing at once, and two ends are
	/// counted after two frames.
	/// </summary>
	[Fact]
	public void MoviePlaysOnAwakeOrOnRequestAndRaisesItsEnd()
	{
		HUD hud = Add<HUD>();
		Add<StreamMovieAsset>();
		Assert.True(hud.m_GetEscapeInput);
		StreamMovieAsset m = Add<StreamMovieAsset>(a => a.m_FileName = "intro.mp4");
		Assert.False(hud.m_GetEscapeInput);
		int ended = 0;
		m.OnMovieEnded += () => ended++;
		m.PlayMovie("end.mp4", true, true, null);
		Assert.Equal(0, ended);
		Host.Frames(2);
		Assert.Equal(2, ended);
		Assert.Equal(new[] { "Handheld.PlayFullScreenMovie: intro.mp4 Hidden Fill", "Handheld.PlayFullScreenMovie: end.mp4 CancelOnInput AspectFit" }, Host.Log.Where(l => l.StartsWith("Handheld")));
	}

	/// <summary>
	/// Clicks at x 10, 170 and 320 hit the screen's three controls. The first shows the previous
	/// log. The second keeps it shown, appends the buffered CrashReport lines and calls Reset on
	/// the integration. The third deletes every file in the data path.
	/// </summary>
	[Fact]
	public void CrashReportScreenShowsWritesResetsAndDeletes()
	{
		Rec.Calls = "";
		Add<AchievementManager>().m_Integration = DispatchProxy.Create<IAchievementIntegration, Rec>();
		Add<CrashesReport>();
		string log = Path.Combine(m_DataPath, "CrashLog.txt");
		File.WriteAllText(log, "old run");
		Host.Click(10, 10);
		Host.Frame();
		Assert.Contains("GUILayout.Label: old run", Host.Log);
		CrashReport.Add("first");
		CrashReport.Add("boom");
		Host.Log.Clear();
		Host.Click(170, 10);
		Host.Frame();
		Assert.Contains("GUILayout.Label: old run", Host.Log);
		Assert.Matches(" first\n.* boom\n$", File.ReadAllText(log));
		Assert.Contains("Reset;", Rec.Calls);
		File.WriteAllText(Path.Combine(m_DataPath, "a.txt"), "");
		Host.Click(320, 10);
		Host.Frame();
		Assert.Empty(Directory.GetFiles(m_DataPath));
	}

	/// <summary>
	/// With UNITY_DEBUG_BUILD set to "false", clicks draw no GUI and delete nothing.
	/// </summary>
	[Fact]
	public void CrashReportScreenIsOffOutsideDebugBuilds()
	{
		System.Environment.SetEnvironmentVariable("UNITY_DEBUG_BUILD", "false");
		Add<CrashesReport>();
		File.WriteAllText(Path.Combine(m_DataPath, "a.txt"), "x");
		CrashReport.Add("boom");
		foreach (int x in new[] { 10, 320 }) { Host.Click(x, 10); Host.Frame(); }
		Assert.Equal(new[] { "a.txt" }, Directory.GetFiles(m_DataPath).Select(Path.GetFileName));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("GUILayout"));
	}
}
