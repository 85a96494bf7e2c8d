/*
 * Turns on one list of GameObjects and turns off another when run, skipping null entries. The two
 * size fields, not the list lengths, decide how many entries are touched. Clone gives the copy its
 * own lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_BulkSetActive : Action_Base {
	public int m_ActivateObjectSize;
	public int m_DeactivateObjectSize;
	public List<GameObject> m_ActivateObjects = new List<GameObject>();
	public List<GameObject> m_DeactivateObjects = new List<GameObject>();

	public Action_BulkSetActive() {}

	/// <summary>
	/// Executes the action.
	/// </summary>
	public override void Execute() {
		base.Execute();

		// A size larger than the list throws ArgumentOutOfRangeException; for example, size 3 with
		// two entries fails on the third.
		for (int i = 0; i < m_ActivateObjectSize; ++i) {
			if (m_ActivateObjects[i] == null) {
				continue;
			}

			m_ActivateObjects[i].SetActive(true);
		}
		
		// Deactivation runs after activation, so an object in both lists ends up inactive.
		for (int i = 0; i < m_DeactivateObjectSize; ++i) {
			if (m_DeactivateObjects[i] == null) {
				continue;
			}

			m_DeactivateObjects[i].SetActive(false);
		}
	}

	/// <summary>
	/// Clone this action_bulksetactive
	/// </summary>
	/// <returns>the cloned Action_Base object</returns>
	public override Action_Base Clone() {
		// MemberwiseClone shares the list references. New lists that hold the same GameObjects
		// keep edits to one copy's list from changing the other's.
		Action_BulkSetActive clone = base.Clone() as Action_BulkSetActive;
		if (clone.m_ActivateObjects != null) {
			clone.m_ActivateObjects = new List<GameObject>(clone.m_ActivateObjects);
		} else {
			clone.m_ActivateObjects = new List<GameObject>();
		}
		
		if (clone.m_DeactivateObjects != null) {
			clone.m_DeactivateObjects = new List<GameObject>(clone.m_DeactivateObjects);
		} else {
			clone.m_DeactivateObjects = new List<GameObject>();
		}
		
		return clone;
	}
}
