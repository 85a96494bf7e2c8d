// The start: does the engine's part and no more. It builds the entrance scene, fills _STARTUP when
// it loads, and runs frames until the game reaches its menu; given a mission name, it then loads
// that mission as the menu's button would and runs until the game is in it.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			Debug.Log("Scene loaded: " + scene.name);
			if (scene.name == "_STARTUP")
			{
				GameObject startup = new GameObject("_STARTUP");
				startup.SetActive(false);
				startup.AddComponent<GameManager>();
				startup.AddComponent<SaveManager>();
				MissionManager missions = startup.AddComponent<MissionManager>();
				missions.m_MissionFile = Resources.Load("Mission") as TextAsset;
				missions.m_MissionVersion = 1;
				missions.m_MissionLink = Environment.GetEnvironmentVariable("GAME_MISSION_LINK") ?? string.Empty;
				startup.SetActive(true);
			}
		};

		// The entrance scene: PermissionMananger and its message panel.
		GameObject panel = new GameObject("MessagePanel");
		GameObject entrance = new GameObject("Entrance");
		entrance.SetActive(false);
		entrance.AddComponent<PermissionMananger>().messagePanel = panel;
		entrance.SetActive(true);
		if (panel.activeSelf)
		{
			Console.WriteLine("No storage permission: the message panel is up.");
			return 1;
		}

		if (!Host.RunUntil(() => Host.QuitRequested || (GameManager.m_This != null && GameManager.InMenu()), 1f / 30f, 30f))
		{
			Console.WriteLine(Host.QuitRequested ? "The game quit before the menu." : "The game did not reach the menu.");
			return 1;
		}
		Console.WriteLine("In the menu: scene " + SceneManager.GetActiveScene().name + ", missions: " + string.Join(", ", MissionManager.GetDevList()));
		if (args.Length == 0)
		{
			return 0;
		}

		if (!GameManager.LoadMission(args[0]))
		{
			Console.WriteLine("No mission named " + args[0] + ".");
			return 1;
		}
		if (!Host.RunUntil(() => GameManager.InGame(), 1f / 30f, 30f))
		{
			Console.WriteLine("The mission did not start.");
			return 1;
		}
		Console.WriteLine("In game: scene " + SceneManager.GetActiveScene().name + ", mission " + GameManager.m_MissionID + ", act " + GameManager.m_Act);
		return 0;
	}
}
