/// <summary>
/// Lists the slot layouts the game supports; here only one.
/// </summary>
public enum SlotTypes
{
    UNITY_5X3
}
