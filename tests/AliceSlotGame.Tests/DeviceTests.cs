using System;
using System.IO;
using System.Linq;
using Xunit;

public class DeviceTests
{
    //- Runs the lines through the Device example; what it returned and what the phone printed.
    private static string Run(params string[] lines)
    {
        // The console is swapped for a buffer so the phone's printed lines and each returned
        // result come out in the order they happen; the finally restores it even when a line
        // throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach( string line in lines )
            {
                output.WriteLine(DeviceExample.Run(line));
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        // Carriage returns are dropped so the expected strings, written with \n only, match on any
        // platform.
        return output.ToString().Replace("\r", string.Empty);
    }

    [Fact]
    public void AnInstalledGameIsLaunchedWithItsExtrasReadOnceAndAMissingOneOpensItsStorePage()
    {
        // Entries are trimmed when checked, so the space after the comma does not stop
        // "com.example.dogs" from counting as installed.
        Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", "com.example.cats, com.example.dogs");
        try
        {
            // Reading an extra clears it, so the second consume gives False and the second
            // tournament id gives 0.
            Assert.Equal("phone: launch com.example.dogs with auto-run True and tournament id 77\ndone\nTrue\nFalse\n77\n0\n",
                         Run("launchTournament com.example.dogs 2 dogs 77", "consumeAutoRunFlag", "consumeAutoRunFlag", "consumeAutoTournamentId", "consumeAutoTournamentId"));
            Assert.Equal("phone: launch com.example.cats with auto-run False and tournament id 0\ndone\n", Run("launch com.example.cats 1 cats"));

            // birds is not in the installed list, so launch opens its market page instead.
            Assert.Equal("phone: open the market page of com.example.birds\ndone\nphone: open the market page of com.pelreto.standalone.alice\ndone\n",
                         Run("launch com.example.birds 3 birds true", "launchAppReview"));
            // Once the amazon line has set GameData.AMAZON_BUILD, the same calls open the Amazon
            // market page.
            Assert.Equal("AMAZON_BUILD set\nphone: open the Amazon market page of com.example.birds\ndone\nphone: open the Amazon market page of com.pelreto.standalone.alice\ndone\n",
                         Run("amazon", "launch com.example.birds 3 birds", "launchAppReview"));
        }
        finally
        {
            // Both are process-wide state, so they are reset here for later tests.
            GameData.AMAZON_BUILD = false;
            Environment.SetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES", null);
        }
    }

    [Fact]
    public void AFileWrittenIsReadBackIntoNewFoldersAndAMissingOneIsReportedMissing()
    {
        string[] output = Run("exists scores/today.txt", "write scores/today.txt three cherries", "exists scores/today.txt", "read scores/today.txt").Split('\n');

        // Lines starting "checking if exists" are filtered out; the trailing empty entry comes
        // from the final newline.
        Assert.Equal(new[] { "False", "done", "True", "three cherries", "" }, output.Where(line => !line.StartsWith("checking if exists")));
        Assert.Throws<FileNotFoundException>(() => Device.readBytesFromFile("scores/yesterday.txt"));
    }

    [Fact]
    public void ARestartedGameShowsTheReelsItWasLeftWith()
    {
        TestGame game = Play.Start(out GameHost host);
        Play.Spin(host, game, new[] { 57, 34, 29, 13, 40 });

        Play.Start(out host);
        // window[r, row - 1] is the symbol expected in rows 1 to 3 of reel r after the spin to 57,
        // 34, 29, 13, 40.
        int[,] window = { { 1, 0, 7 }, { 2, 3, 4 }, { 10, 2, 5 }, { 8, 0, 7 }, { 9, 2, 5 } };
        for( int r = 0; r < 5; ++r )
        {
            for( int row = 1; row <= 3; ++row )
            {
                Play.AssertSymbolDrawn(r, row, window[r, row - 1]);
            }
        }
    }
}
