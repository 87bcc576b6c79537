/// <summary>
/// A task in a bonus queue. A task with m_bUsePayoutTaskQueue runs in the queue after the
/// spin's wins are paid.
/// </summary>
public class BonusInformation
{
    public BonusRoundTasks eTaskType;
    public int iUniqueID;
    public int iFreeSpinCount;
    public bool m_bUsePayoutTaskQueue;
    public bool bHideHUDItems;
    //- The symbols of interest are boxed with the triggered text before the task starts.
    public bool bNeedsToShowPaylineInfo = true;
    public WinningLine line = new WinningLine();
}
