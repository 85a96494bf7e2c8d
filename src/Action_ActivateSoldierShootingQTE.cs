/*
 * Drives a SoldiersShootingQTE when run: it either deactivates every shooting group or activates
 * one group by index.
 */
using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ActivateSoldierShootingQTE : Action_Base
{

	public SoldiersShootingQTE m_Shooter;
	public bool m_DisableAllGroups = false;
	public int m_ShootingGrpIndex = -1; 
   
    public Action_ActivateSoldierShootingQTE()
    {
    }

    /// <summary>
    /// Execute this action per the set parameters
	/// </summary>
    public override void Execute()
    {
		base.Execute();
  
		// When the flag is set, m_ShootingGrpIndex is ignored; when it is not, the index is passed
		// on as it is, including the default -1.
		if(m_DisableAllGroups == true)
		{
			m_Shooter.DeactivateAllGroups();
		}
		else
		{
			m_Shooter.ActivateGroup(m_ShootingGrpIndex);
		}
    }
}
