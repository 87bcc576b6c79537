/// <summary>
/// The two kinds of task a queued bonus can run.
/// </summary>
public enum BonusRoundTasks
{
    FREE_SPINS,
    BONUS
}
