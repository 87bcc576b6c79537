using UnityEngine;

/// <summary>
/// The slot window of each slot type, in fractions of the screen. UNITY_5X3: five reels of
/// three rows between the two skittle bars (0.08 wide each, at the screen's edges), from 0.02
/// down to the dashboard. Rows are 1-based, from the top.
/// </summary>
public static class SlotUtilityFunctions
{
    public static float GetSymbolWidth(SlotTypes eSlotType)
    {
        return 0.168f;
    }

    public static float GetSymbolHeight(SlotTypes eSlotType)
    {
        return 0.28444445f;
    }

    public static int GetSlotRowCount(SlotTypes eSlotType)
    {
        return 3;
    }

    public static PhantomPoint GetSymbolMidPosition(int reel, int row, SlotTypes eSlotType)
    {
        return new PhantomPoint(0.08f + GetSymbolWidth(eSlotType) * (reel + 0.5f), 0.02f + GetSymbolHeight(eSlotType) * (row - 0.5f));
    }

    /// <summary>
    /// Bonus triggers are boxed in white.
    /// </summary>
    public static Color GetBonusPayboxColor(SlotTypes eSlotType)
    {
        return Color.white;
    }
}
