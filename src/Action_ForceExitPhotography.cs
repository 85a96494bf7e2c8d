/// <summary>
/// Closes the photography overlay and then exits photography through PhotographyManager, in that
/// order.
/// </summary>
[System.Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ForceExitPhotography : Action_Base
{
	public Action_ForceExitPhotography()
	{}

	/// <summary>
	/// Executes the action.
	/// </summary>
	public override void Execute() 
	{
		base.Execute();		
		PhotographyOverlay.Close();
		PhotographyManager.ExitPhotography();
	}
}
