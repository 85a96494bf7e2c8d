/*
 * Calls ReleaseCrowdEntities on each assigned crowd spawner in array order, skipping null entries
 * and doing nothing when the array is null.
 */
using System;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_ReleaseIndividualCrowds : Action_Base
{
	public CrowdIndividualSpawner[] m_IndividualCrowdSpawners;

    public Action_ReleaseIndividualCrowds() { }

    public override void Execute()
    {
		base.Execute();
		if (m_IndividualCrowdSpawners != null)
		{
			for (int i = 0; i < m_IndividualCrowdSpawners.Length; i++)
			{
				if (m_IndividualCrowdSpawners[i] != null)
				{
					m_IndividualCrowdSpawners[i].ReleaseCrowdEntities();
				}
			}
		}
    }
}
