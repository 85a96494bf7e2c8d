/*
 * Runs the game's top-level state machine as a persistent singleton. Update dispatches on
 * m_GameState to step startup screens, then scene loading. Loading passes through a loading
 * screen, an empty scene, a memory purge and the target scene, then UI spawning, and ends in Menu
 * or Game. The public Load methods write the target into shared static fields. The private
 * StartLoading then starts the loading screen and the pipeline. Pause switches only between Game
 * and Paused and broadcasts through EventManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// This class is the master script in the game.  Attach it to its own object after a splash screen.
/// </summary>
public class GameManager : MonoBehaviour 
{
	private const string m_EmptyScene = "_Empty";
	private const string m_MenuScene = "_Menu";
	private const string m_RatingURL = "market://details?id=APP_STORE_ID_PLACEHOLDER";
	private const string m_AskedForRatingKey = "Asked For Rating";
	
	public static GameManager m_This = null;
	
	public enum GameState
	{ 
		None = -1,
		
		Startup = 0,
		Headphones,
		Splash,
		Menu,
		DisplayLoadingScreen,
		LoadEmptyScene,
		ClearingMemory,
		LoadScene,
		LoadUI,
		PreGame,
		Game,
		Paused,
		
		Total
	}
	
	//SAVING
	private const int SAVED = -1;
	/// <summary>
	/// Negative sentinel mission IDs mark non-mission loads, so the m_MissionID &gt;= 0 check in
	/// StartLoading skips the per-mission loading image for them.
	/// </summary>
	private const int MENU = -2;
	private const int FORCED = -3;
	
	private GameState m_GameState = GameState.Startup;
	public bool m_UseAsyncLevelLoading = true;
	private AsyncOperation m_AsyncOperation;
	
	
	//CURRENT LEVEL INFO
	public static string m_ForcedScene = null;
	public static int m_MissionID = -1;
	public static int m_Episode = 0;
	public static int m_Chapter = 0;
	public static string m_Scene = string.Empty;
	public static string m_Act = string.Empty;
	
	public static int m_DialogueID = -1;
	public static int m_DialoguePhaseID = 0;
	
	public static bool m_PlayCredits = false;
	
	/// <summary>
	/// These queries dereference m_This, so they need a live GameManager and would throw after
	/// OnDestroy clears it.
	/// </summary>
	public static bool InGame() { return m_This.m_GameState == GameState.Game; }
	public static bool Paused() { return m_This.m_GameState == GameState.Paused; }
	public static bool InMenu() { return m_This.m_GameState == GameState.Menu; }
	
	
	
	void Awake() 
	{
		// DontDestroyOnLoad keeps this object alive while the load pipeline swaps scenes, which it
		// does at least twice per load.
		m_This = this;
		DontDestroyOnLoad( gameObject );
		
		Cursor.lockState = CursorLockMode.None;
	}
	
	void OnDestroy()
	{
		m_This = null;
	}
	
	
	
	public static bool LoadMenu()
	{
		return StartLoading(MENU, -1, -1, m_MenuScene, string.Empty);
	}
	
	public static bool LoadForced()
	{
		return StartLoading(FORCED, -1, -1, m_ForcedScene, string.Empty);
	}
	
	public static bool Reload()
	{
		// Repeats the last load using whatever target the static fields still hold.
		return StartLoading();
	}
	
	public static bool LoadSave()
	{
		SaveManager.SaveProfile l_save = SaveManager.GetCurrentSaveProfile();
		
		return StartLoading(SAVED, l_save.m_Episode, l_save.m_Chapter, l_save.m_Scene, l_save.m_Act, l_save.m_DialoguerID, l_save.m_PhaseID);
	}
	
	public static bool LoadMission( string missionName )
	{
		return LoadMission( MissionManager.GetSceneIndex(missionName) );
	}
	
	
	public static bool LoadMission( int missionIndex )
	{
		// A negative index makes the call return false without changing the stored target or
		// starting a load.
		if(missionIndex < 0)
		{
			return false;
		}
		
		MissionManager.SceneData missionData = MissionManager.GetSceneData(missionIndex);
		
		return StartLoading( missionIndex, missionData.episode, missionData.chapter, missionData.m_Scene, missionData.m_DefaultAct );
	}
	
	public static bool StartLoading( int mission, int episode, int chapter, string scene, string act, int dialogueID = -1, int phaseID = 0)
	{
		m_MissionID = mission;
		m_Episode = episode;
		m_Chapter = chapter;
		m_Scene = scene;
		m_Act = act;
		m_DialogueID = dialogueID;
		m_DialoguePhaseID = phaseID;

		return StartLoading();
	}
	
	/// <summary>
	/// Sets a mission's loading image only if nothing has already set an override. Setting
	/// m_GameState to DisplayLoadingScreen hands control to Update, which advances the load one
	/// step per frame.
	/// </summary>
	private static bool StartLoading()
	{
		if(!LoadingScreen.OverrideSet())
		{
			if(m_MissionID >= 0)
			{
				MissionManager.SceneData mission = MissionManager.GetSceneData(m_Episode, m_Chapter, m_Scene);
				if(mission != null && !string.IsNullOrEmpty(mission.m_LoadingImage))
				{
					LoadingScreen.SetImageOverride(mission.m_LoadingImage);
				}
			}
		}
		
		LoadingScreen.StartSequence();
		
		m_This.m_GameState = GameState.DisplayLoadingScreen;
		
		MusicManager.TransitionToSilence(2);
		
		CameraManager.StopCoroutines();
		
		return true;
	}
	
	public static void Pause( bool paused )
	{
		if(m_This == null)
			return;
		
		// Pause requests from any other state, or ones that match the current state, are ignored
		// and broadcast nothing.
		if( m_This.m_GameState == GameState.Paused && !paused )
		{
			m_This.m_GameState = GameState.Game;
			EventManager.GamePaused(paused);
		}
		else if( m_This.m_GameState == GameState.Game && paused )
		{
			m_This.m_GameState = GameState.Paused;
			EventManager.GamePaused(paused);
		}
	}
	
	private void Update()
	{
		// Menu, Game, Paused and the other unlisted states do nothing here; leaving them needs an
		// external call such as StartLoading.
		switch(m_GameState)
		{
		case GameState.Startup:
			Update_Startup();
			break;
		case GameState.Headphones:
			Update_Headphones();
			break;
		case GameState.Splash:
			Update_Splash();
			break;
		case GameState.DisplayLoadingScreen:
			Update_DisplayLoadingScreen();
			break;
		case GameState.LoadEmptyScene:
			Update_LoadEmptyScene();
			break;
		case GameState.ClearingMemory:
			Update_ClearingMemory();
			break;
		case GameState.LoadScene:
			Update_LoadScene();
			break;
		case GameState.LoadUI:
			Update_LoadUI();
			break;
		case GameState.PreGame:
			Update_PreGame();
			break;
		}
	}
	
	private void Update_Startup()
	{
		HeadphoneScreen.Open();
		
		m_GameState = GameState.Headphones;
	}
	
	private void Update_Headphones()
	{
		if(HeadphoneScreen.Finished())
		{
			HeadphoneScreen.DestroyScreen();
			SplashScreen.Open();
			
			m_GameState = GameState.Splash;
		}
	}
	
	private void Update_Splash()
	{
		if(SplashScreen.Finished())
		{
			SplashScreen.DestroyScreen();
			
			LoadMenu();
		}
	}
	
	private void Update_DisplayLoadingScreen()
	{
		if(LoadingScreen.SequenceReady())
		{
			// Loading the empty scene first releases the old scene's objects, so
			// UnloadUnusedAssets on the next frame can free its assets.
			UnityEngine.SceneManagement.SceneManager.LoadScene(m_EmptyScene);
			m_GameState = GameState.LoadEmptyScene;
		}
	}
	
	private void Update_LoadEmptyScene()
	{
		m_AsyncOperation = Resources.UnloadUnusedAssets();
		m_GameState = GameState.ClearingMemory;
	}
	
	private void Update_ClearingMemory()
	{
		if(m_AsyncOperation == null || m_AsyncOperation.isDone)
		{
			m_AsyncOperation = null;
			
			m_GameState = GameState.LoadScene;
			
			// StartCoroutine runs the coroutine to its first yield at once, so m_AsyncOperation is
			// already set when Update_LoadScene first checks it. The sync path leaves it null, so
			// that check passes on the next frame.
			if( m_UseAsyncLevelLoading )
			{
				StartCoroutine( LevelLoadCoroutine() );
			}
			else
			{
				UnityEngine.SceneManagement.SceneManager.LoadScene(m_Scene);
			}
		}
	}
	
	IEnumerator LevelLoadCoroutine()
	{
		m_AsyncOperation = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(m_Scene);
		yield return m_AsyncOperation;
	}
	
	private void Update_LoadScene()
	{
		if(m_AsyncOperation == null || m_AsyncOperation.isDone) 
		{
			// StopAllCoroutines ends the finished load coroutine before the reference is dropped.
			StopAllCoroutines();
			m_AsyncOperation = null;
			
			//UNDO AUDIO PAUSE (IMPORTANT)
			if(AudioListener.pause)
				AudioListener.pause = false;
			
			m_GameState = GameState.LoadUI;
			
			// Only non-menu loads get the game UI and the smoke renderer, which is spawned far
			// from the origin at x = 10000.
			if(m_MissionID != MENU)
			{
				GameObject smokeRenderer = (GameObject)Instantiate(Resources.Load("MenuSmokeRenderer") as GameObject, new Vector3(10000.0f,0.0f,0.0f),Quaternion.identity);
				smokeRenderer.name = "MenuSmokeRenderer";
				
				//GameUIManager
				Instantiate(Resources.Load("GameUI") as GameObject, Vector3.zero, Quaternion.identity);
			}
		}
	}
	
	private void Update_LoadUI()
	{
		// SceneLoaded fires a frame after the UI prefabs are instantiated, so listeners can find
		// them.
		EventManager.SceneLoaded();
		
		m_GameState = GameState.PreGame;
	}
	
	private void Update_PreGame()
	{
		if(m_MissionID == MENU)
		{
			m_GameState = GameState.Menu;
		}
		else
		{
			m_GameState = GameState.Game;
		}
		
		// Clearing the forced scene means a later LoadForced passes null as the scene unless
		// m_ForcedScene is set again.
		m_ForcedScene = null;
		
		EventManager.SceneStarted();
		
		LoadingScreen.EndSequence();
	}
	
	/// <summary>
	/// Opens the store's rating page the first time it is asked, or whenever forced.
	/// </summary>
	public static void AskForRating(bool force)
	{
		// A missing key reads as 0, which counts as not yet asked.
		if(force || PlayerPrefs.GetInt(m_AskedForRatingKey, 0) == 0)
		{
			PlayerPrefs.SetInt(m_AskedForRatingKey, 1);
			Application.OpenURL(m_RatingURL);
		}
	}
}
