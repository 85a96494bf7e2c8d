using UnityEngine;


/// <summary>
/// Handles the goal of getting a specific number of flammable objects to burn.
/// Essentially, this is a struct that contains class variables to determine how many objects need to burn to get a specific goal.
/// The purpose of this is to give the player a goal of which flammable abjects to light up.
/// Set the number of flammable objects needed to be set off in the variable m_NumGoal.
/// </summary>
[System.Serializable]//Must serilaize struct in order to see it inside the Inspector.
public struct FlammableGoalParameters
{
    /// <summary>
    /// Copying this struct copies m_NumGoal and m_ActPlayGoalReached, but both copies share the
    /// same m_GoalFlammables array.
    /// </summary>
    public int m_NumGoal;

    public string m_ActPlayGoalReached;

    public FlammableObject [] m_GoalFlammables;//Will manually need to place in objects that are connected to the goal in the Inspector.
}
