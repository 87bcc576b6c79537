/// <summary>
/// Lists the sounds the game plays, from intro to jackpots.
/// </summary>
public enum SoundTypes
{
    INTRO,
    LEVER_PULL,
    REEL_STOP,
    SMALL_JACKPOT,
    LARGE_JACKPOT
}
