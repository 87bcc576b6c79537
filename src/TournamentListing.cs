/// <summary>
/// A tournament of the slot pack: the game it is played in, and its id.
/// </summary>
public class TournamentListing
{
    public string androidPackage;
    public string iosId;
    public string code;
    public ulong tournamentId;
}
