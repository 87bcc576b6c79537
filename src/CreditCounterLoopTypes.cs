/// <summary>
/// Payout counter sound tiers, chosen by comparing the win with the bet.
/// </summary>
public enum CreditCounterLoopTypes
{
    GENERIC_DING,
    NORMAL,
    SMALL_JACKPOT,
    LARGE_JACKPOT
}
