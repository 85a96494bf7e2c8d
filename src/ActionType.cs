/// <summary>
/// Names five action kinds, numbered from zero in declared order.
/// </summary>
public enum ActionType
{
    ActionBase,
    Colosseum,
    WaitEvent,
    Audio,
    Photography
}
