/*
 * Holds global game events as static C# events and raises them through matching static methods,
 * each of which checks for subscribers before invoking. Listeners subscribe to the events, and any
 * code can broadcast by calling the methods.
 */
using UnityEngine;

/// <summary>
/// Event Manager.  Broadcasts global game events.
/// </summary>
public class EventManager : MonoBehaviour {

	public delegate void BoolDelegate( bool b );
	public static event BoolDelegate OnPause;
	
	public delegate void VoidDelegate();
	public static event VoidDelegate OnSceneLoad;
	public static event VoidDelegate OnSceneStart;
	public static event VoidDelegate OnPreResolutionChanged;
	public static event VoidDelegate OnResolutionChanged;
	public static event VoidDelegate OnControlMethodChanged;

	public static event VoidDelegate OnSceneUnload;
	
	public static void GamePaused( bool paused )
	{
		if(OnPause!=null)
			OnPause( paused );
	}
	
	
	public static void SceneLoaded()
	{
		if(OnSceneLoad!=null)
			OnSceneLoad();
	}
	
	
	public static void SceneStarted()
	{
		if(OnSceneStart!=null)
			OnSceneStart();
	}
	
	
	/// <summary>
	/// Handlers on the pre-change event always run before those on the main resolution event, so
	/// they can prepare state that the later handlers read.
	/// </summary>
	public static void ResolutionChanged()
	{
		if(OnPreResolutionChanged!=null)
			OnPreResolutionChanged();
		if(OnResolutionChanged!=null)
			OnResolutionChanged();
	}
	
	
	public static void ControlMethodChanged()
	{
		if(OnControlMethodChanged!=null)
			OnControlMethodChanged();
	}
}
