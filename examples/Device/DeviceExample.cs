// Calls Device the way the rest of the slot pack would. Each line of standard input is a call
// and its arguments; the result is printed, and the phone's stand-in prints what it was asked.
//   getDeviceId | getDeviceType | hasNetworkConnection | showAd | launchAppReview | amazon
//   launch PACKAGE IOSID CODE [AUTORUN [TOURNAMENTID]] | launchTournament PACKAGE IOSID CODE ID
//   consumeAutoRunFlag | consumeAutoTournamentId | write NAME TEXT | read NAME | exists NAME
using System;
using System.Text;

public class DeviceExample
{
    public static string Run(string line)
    {
        string[] w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);

        switch( w.Length > 0 ? w[0] : string.Empty )
        {
            case "getDeviceId": return Device.getDeviceId();
            case "getDeviceType": return Device.getDeviceType();
            case "hasNetworkConnection": return Device.hasNetworkConnection().ToString();
            case "consumeAutoRunFlag": return Device.consumeAutoRunFlag().ToString();
            case "consumeAutoTournamentId": return Device.consumeAutoTournamentId().ToString();
            case "showAd": Device.showAd(); return "done";
            case "launchAppReview": Device.launchAppReview(); return "done";
            case "amazon": GameData.AMAZON_BUILD = true; return "AMAZON_BUILD set";
            case "read": return Encoding.UTF8.GetString(Device.readBytesFromFile(w[1]));
            case "exists": return Device.fileExists(w[1]).ToString();
            case "write":
                Device.writeBytesToFile(w[1], Encoding.UTF8.GetBytes(w.Length > 2 ? w[2] : string.Empty));
                return "done";
            case "launch":
            case "launchTournament":
                return Launch(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            default:
                return "unknown: " + line;
        }
    }

    private static string Launch(string[] w)
    {
        if( w[0] == "launchTournament" )
        {
            Device.launchGameOrStore(new TournamentListing { androidPackage = w[1], iosId = w[2], code = w[3], tournamentId = ulong.Parse(w[4]) });
        }
        else if( w.Length > 5 )
        {
            Device.launchGameOrStore(new SlotListing { androidPackage = w[1], iosId = w[2], code = w[3] }, bool.Parse(w[4]), ulong.Parse(w[5]));
        }
        else if( w.Length > 4 )
        {
            Device.launchGameOrStore(new SlotListing { androidPackage = w[1], iosId = w[2], code = w[3] }, bool.Parse(w[4]));
        }
        else
        {
            Device.launchGameOrStore(new SlotListing { androidPackage = w[1], iosId = w[2], code = w[3] });
        }
        return "done";
    }

    public static void Main()
    {
        string line;

        while( (line = Console.ReadLine()) != null )
        {
            Console.WriteLine(Run(line));
        }
    }
}
