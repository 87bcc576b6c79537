/// <summary>
/// Lists the two kinds of winning line the game pays.
/// </summary>
public enum WinningLineTypes
{
    SYMBOLS_LINE,
    SPECIFIC_SYMBOLS
}
