using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
[ActionType(ActionType.Colosseum)]
public class Action_DeleteObjects : Action_Base {
	/// <summary>
	/// The size of the list of game objects to delete.
	/// </summary>
	public int m_Size;

	/// <summary>
	/// The game objects to delete.
	/// </summary>
	public List<GameObject> m_Gameobjects = new List<GameObject>();

	/// <summary>
	/// Initializes a new instance of the <see cref="Action_DeleteObjects"/> class.
	/// </summary>
	public Action_DeleteObjects() {}

	/// <summary>
	/// Executes the action.
	/// </summary>
	public override void Execute() {
		base.Execute();

		// Goes by m_Size, not the list count; a size above the count throws.
		for (int i = 0; i < m_Size; ++i) {
			UnityEngine.Object.Destroy(m_Gameobjects[i]);
		}
		
		// Runs after the destroys are queued, so the removed objects' assets may be freed.
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Clone this instance.
	/// </summary>
	/// <returns>The clone.</returns>
	public override Action_Base Clone() {
		Action_DeleteObjects clone = base.Clone() as Action_DeleteObjects;
		if (clone.m_Gameobjects != null) {
			// The list is copied so the clone and the original can be edited apart.
			clone.m_Gameobjects = new List<GameObject>(clone.m_Gameobjects);
		} else {
			clone.m_Gameobjects = new List<GameObject>();
		}
		return clone;
	}
}
