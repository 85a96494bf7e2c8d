/*
 * Tests the mission catalogue manager against a local HTTP server that sends each file in two
 * halves with a pause between them, so downloads report partial progress. Cat and Ep build
 * catalogue XML. Run adds the manager with a bundled catalogue, server link and version, then
 * pumps frames until scene 0 resolves to episode 0. The tests check which catalogue is kept on
 * disk as Mission.xml, the scene and episode queries, episode downloads with their progress,
 * completion and error events, and the paths the server was asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using MM = MissionManager;

public class MissionTests : EngineTest
{
	/// <summary>
	/// Files maps a path without its leading slash to a body, and Asked records every requested
	/// path in arrival order.
	/// </summary>
	sealed class Server : IDisposable
	{
		readonly HttpListener l = new HttpListener();
		public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
		public readonly List<string> Asked = new List<string>();
		public readonly string Url;
		public Server()
		{
			// Binding to port 0 lets the system choose a free port; the port is read, the probe
			// listener is stopped, and the URL built from it becomes the HttpListener prefix.
			var t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			Url = "http://127.0.0.1:" + ((IPEndPoint)t.LocalEndpoint).Port + "/";
			t.Stop();
			l.Prefixes.Add(Url);
			l.Start();
			// Answer is started without being awaited, so a slow response does not hold up
			// accepting the next request.
			Task.Run(async () => { while (true) _ = Answer(await l.GetContextAsync()); });
		}
		async Task Answer(HttpListenerContext c)
		{
			// AbsolutePath starts with a slash, so "/m.xml" becomes the key "m.xml".
			string f = c.Request.Url.AbsolutePath.Substring(1);
			// Requests can be answered concurrently on pool threads, so additions to Asked are
			// serialised.
			lock (Asked) Asked.Add(f);
			var r = c.Response;
			// Known paths get their UTF-8 body. Anything else gets status 404 with no body, which
			// the download tests receive as the error text "404 Not Found".
			if (Files.TryGetValue(f, out string s))
			{
				byte[] b = Encoding.UTF8.GetBytes(s);
				// The full length is declared before only half is sent, so the client can compute
				// a fraction in between; for example, the 14-byte "episode bundle" goes out as 7
				// bytes, a 150 ms wait, then the other 7.
				r.ContentLength64 = b.Length;
				await r.OutputStream.WriteAsync(b, 0, b.Length / 2);
				await r.OutputStream.FlushAsync();
				await Task.Delay(150);
				await r.OutputStream.WriteAsync(b, b.Length / 2, b.Length - b.Length / 2);
			}
			else r.StatusCode = 404;
			r.Close();
		}
		public void Dispose() => l.Close();
	}

	/// <summary>
	/// Builds the catalogue root with the episodes in order and a MissionVersion element; with no
	/// episodes, Episodes is empty.
	/// </summary>
	static string Cat(int version, params string[] eps) => $"<EpisodeCollection><Episodes>{string.Concat(eps)}</Episodes><MissionVersion>{version}</MissionVersion></EpisodeCollection>";

	/// <summary>
	/// Each chapter string is split on commas into scenes numbered from 1, so "B,C" gives B as
	/// scene 1 and C as scene 2; with no chapter strings, Chapters is empty.
	/// </summary>
	static string Ep(string title, string link, int version, params string[] chapters) => "<Episode><Chapters>" + string.Concat(chapters.Select(c => "<Chapter><Scenes>"
		+ string.Concat(c.Split(',').Select((s, i) => $"<Scene><SceneNumber>{i + 1}</SceneNumber><Title>{s}</Title></Scene>")) + "</Scenes></Chapter>"))
		+ $"</Chapters><EpisodeTitle>{title}</EpisodeTitle><DownloadLink>{link}</DownloadLink><Version>{version}</Version></Episode>";

	/// <summary>
	/// Path of the catalogue file the manager writes under m_DataPath.
	/// </summary>
	string Saved => Path.Combine(m_DataPath, "Mission.xml");

	/// <summary>
	/// Scene 0 resolving to episode 0 shows the catalogue has been loaded, since GetSceneData
	/// returns null before then.
	/// </summary>
	static void Run(string bundled, string link, int version = 1)
	{
		Add<MM>(m => { m.m_MissionFile = new TextAsset(bundled); m.m_MissionLink = link; m.m_MissionVersion = version; });
		Assert.True(Host.RunUntil(() => MM.GetSceneData(0)?.episode == 0, 1f / 30f, 5f));
	}

	/// <summary>
	/// On a first run the bundle is written to disk, First Time becomes 1, and the server catalogue
	/// is fetched once with both episodes. Global index 2 counts A, B, C across episode 0's
	/// chapters and lands on C in chapter 1. Episode Two's link is not requested at start.
	/// </summary>
	[Fact]
	public void StartWritesTheBundledCatalogueReadsTheServerAndStampsScenes()
	{
		using var s = new Server();
		string bundled = Cat(1, Ep("One", "", 1, "A", "B,C"), Ep("Two", s.Url + "t", 1, "D"));
		s.Files["m.xml"] = Cat(2, Ep("One", "", 2, "A"), Ep("Two", "", 1, "D"));
		Run(bundled, s.Url + "m.xml");
		Assert.Equal(bundled, File.ReadAllText(Saved));
		Assert.Equal(1, PlayerPrefs.GetInt("First Time"));
		Assert.Equal(2, MM.m_This.m_ServerEpisodeCollection.m_Episodes.Count);
		MM.SceneData c = MM.GetSceneData(2);
		Assert.Equal((0, 1, "C"), (c.episode, c.chapter, c.m_Scene));
		Assert.True(MM.HasEpisode(0));
		Assert.Equal(new[] { "m.xml" }, s.Asked);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	/// <summary>
	/// A saved version-2 catalogue is kept when the bundled version is 2. It is replaced when the
	/// bundled version is 3, and also at version 0 once First Time is reset, which clears the "k"
	/// system pref as well. Program.Main then returns 0 over a version-0 file and leaves a single
	/// dev scene, Darkroom.
	/// </summary>
	[Fact]
	public void SavedCatalogueIsKeptUnlessBundledIsNewerOrFirstTimeIsReset()
	{
		string bundled = Cat(1, Ep("One", "", 1, "B"));
		Run(bundled, "");
		Assert.Empty(MM.m_This.m_ServerEpisodeCollection.m_Episodes);
		foreach (int version in new[] { 2, 3, 0 })
		{
			Host.Reset();
			File.WriteAllText(Saved, Cat(2, Ep("Saved", "", 1, "S")));
			if (version == 0)
			{
				PlayerPrefs.SetInt("First Time", 0);
				PreviewLabs.PlayerPrefs.SystemSetBool("k", true);
			}
			Run(bundled, "", version);
			Assert.Equal(version == 2 ? "S" : "B", MM.GetDevList().Single());
		}
		Assert.Equal(bundled, File.ReadAllText(Saved));
		Assert.False(PreviewLabs.PlayerPrefs.SystemGetBool("k", false));
		Assert.Equal(1, PlayerPrefs.GetInt("First Time"));
		Host.Reset();
		File.WriteAllText(Saved, Cat(0, Ep("Saved", "", 1, "S")));
		Assert.Equal(0, Program.Main(new string[0]));
		Assert.Equal("Darkroom", MM.GetDevList().Single());
	}

	/// <summary>
	/// Before any manager exists, the queries give null, -1, 0, empty and false. With the bundle
	/// used here, global indices run A=0, B=1, C=2, D=3, and Three adds none, so index 4 is null.
	/// Title search by GetSceneIndex ignores case, but lookup by episode, chapter and title does
	/// not. GetProgressDetail returns the SceneNumber written by Ep (B gives 2) and gives 0 on any
	/// miss.
	/// </summary>
	[Fact]
	public void QueriesFindScenesAndFallBack()
	{
		Assert.Null(MM.GetSceneData(0));
		Assert.Equal((-1, -1, 0), (MM.GetSceneIndex("A"), MM.GetSceneIndexByChapter("A"), MM.GetProgressDetail(0, 0, "A")));
		Assert.Empty(MM.GetDevList());
		Assert.False(MM.IsLatestVersion(0) || MM.IsEpisodeAvailable(0) || MM.HasEpisode(0));
		using var s = new Server();
		s.Files["m.xml"] = Cat(1, Ep("One", "", 1), Ep("Two", "", 3));
		Run(Cat(1, Ep("One", "", 1, "A,B", "C"), Ep("Two", "", 2, "D"), Ep("Three", "", 1)), s.Url + "m.xml");
		Assert.Equal(new[] { "B", "D", null }, new[] { 1, 3, 4 }.Select(i => MM.GetSceneData(i)?.m_Scene));
		Assert.Equal("C", MM.GetSceneData(0, 1, "C").m_Scene);
		Assert.Null(MM.GetSceneData(0, 1, "c") ?? MM.GetSceneData(3, 0, "D") ?? MM.GetSceneData(0, 2, "A"));
		Assert.Equal(new[] { 3, -1 }, new[] { "d", "E" }.Select(MM.GetSceneIndex));
		Assert.Equal(new[] { 1, 0, 0, -1 }, new[] { "b", "C", "D", "E" }.Select(MM.GetSceneIndexByChapter));
		Assert.Equal(new[] { "A", "B", "C", "D" }, MM.GetDevList());
		Assert.Equal(new[] { 2, 0, 0, 0 }, new[] { MM.GetProgressDetail(0, 0, "B"), MM.GetProgressDetail(0, 0, "C"), MM.GetProgressDetail(0, 2, "C"), MM.GetProgressDetail(3, 0, "A") });
		// One has version 1 on both sides, Two is newer on the server (3 against 2), and Three is
		// absent from the server, so only episode 0 counts as latest and only episode 1 as
		// available.
		Assert.Equal(new[] { true, false, false }, new[] { 0, 1, 2 }.Select(MM.IsLatestVersion));
		Assert.Equal(new[] { true, false }, new[] { 1, 2 }.Select(MM.IsEpisodeAvailable));
		Assert.Equal(new[] { true, true, false, false }, new[] { 0, 1, 2, 3 }.Select(MM.HasEpisode));
	}

	/// <summary>
	/// Downloading episode 2 requests its link and the link plus _data, raising rising progress
	/// values and one completion. Episode Two is never fetched, so global index 1 becomes C in
	/// episode 2. On the next run the manager requests both files again on its own, and it still
	/// raises no exception when the main file is gone.
	/// </summary>
	[Fact]
	public void DownloadEpisodeReportsProgressSavesAndCompletes()
	{
		using var s = new Server();
		s.Files["m.xml"] = Cat(1, Ep("One", "", 1, "A"), Ep("Two", "", 1, "B"), Ep("Three", s.Url + "e", 4, "C"));
		s.Files["e"] = "episode bundle";
		s.Files["e_data"] = "data bundle";
		string bundled = Cat(1, Ep("One", "", 1, "A"));
		Run(bundled, s.Url + "m.xml");
		var progress = new List<float>();
		int done = 0;
		MM.FloatDelegate p = progress.Add;
		MM.VoidDelegate d = () => done++;
		MM.OnDownloadProgress += p;
		MM.OnDownloadComplete += d;
		try
		{
			MM.DownloadEpisode(2);
			Host.RunUntil(() => done > 0, 1f / 30f, 5f);
		}
		finally
		{
			MM.OnDownloadProgress -= p;
			MM.OnDownloadComplete -= d;
		}
		Assert.Equal(1, done);
		// Progress must never decrease.
		Assert.Equal(progress.OrderBy(v => v), progress);
		// A value strictly inside each half shows the pause between the two writes in Answer was
		// observed.
		Assert.Contains(progress, v => v > 0f && v < 0.5f);
		Assert.Contains(progress, v => v > 0.5f && v < 1f);
		Assert.Equal(new[] { true, false, true }, new[] { 0, 1, 2 }.Select(MM.HasEpisode));
		Assert.Equal(2, MM.GetSceneData(1).episode);
		Assert.Contains("Three", File.ReadAllText(Saved));
		Host.Reset();
		s.Asked.Clear();
		Run(bundled, "");
		Assert.True(Host.RunUntil(() => s.Asked.Count > 1, 1f / 30f, 5f));
		Assert.Equal(new[] { "A", "C" }, MM.GetDevList());
		Assert.Equal(new[] { true, false, true }, new[] { 0, 1, 2 }.Select(MM.HasEpisode));
		Assert.Equal(new[] { "e", "e_data" }, s.Asked);
		Host.Reset();
		s.Asked.Clear();
		s.Files.Remove("e");
		Run(bundled, "");
		Assert.True(Host.RunUntil(() => s.Asked.Count > 1, 1f / 30f, 5f));
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	/// <summary>
	/// Episode 0's file is missing and episode 1's data file is missing, so each download raises
	/// one "404 Not Found" and no completion; after a failed main file, _data is not requested. The
	/// local scenes stay A until UpdateEpisode(0) takes the server's version and scene A2.
	/// </summary>
	[Fact]
	public void DownloadErrorsLeaveTheCatalogueAndUpdateEpisodeCopiesTheServers()
	{
		using var s = new Server();
		s.Files["m.xml"] = Cat(1, Ep("One", s.Url + "a", 2, "A2"), Ep("Two", s.Url + "b", 1, "B"));
		s.Files["b"] = "episode bundle";
		Run(Cat(1, Ep("One", "", 1, "A")), s.Url + "m.xml");
		var errors = new List<string>();
		int done = 0;
		MM.ErrorDelegate e = errors.Add;
		MM.VoidDelegate d = () => done++;
		MM.OnDownloadError += e;
		MM.OnDownloadComplete += d;
		try
		{
			MM.DownloadEpisode(0);
			Host.RunUntil(() => errors.Count > 0, 1f / 30f, 5f);
			MM.DownloadEpisode(1);
			Host.RunUntil(() => errors.Count > 1, 1f / 30f, 5f);
			// Extra frames give any late completion a chance to arrive before done is checked.
			Host.Frames(3);
		}
		finally
		{
			MM.OnDownloadError -= e;
			MM.OnDownloadComplete -= d;
		}
		Assert.Equal(new[] { "404 Not Found", "404 Not Found" }, errors);
		Assert.Equal(0, done);
		Assert.Equal(new[] { "m.xml", "a", "b", "b_data" }, s.Asked);
		Assert.Equal(new[] { "A" }, MM.GetDevList());
		Assert.False(MM.IsLatestVersion(0));
		MM.UpdateEpisode(0);
		Assert.True(MM.IsLatestVersion(0));
		Assert.Equal(new[] { "A2" }, MM.GetDevList());
	}
}
