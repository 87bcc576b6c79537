/// <summary>
/// A game of the slot pack, as Device.launchGameOrStore opens it.
/// </summary>
public class SlotListing
{
    public string androidPackage;
    public string iosId;
    public string code;
}
