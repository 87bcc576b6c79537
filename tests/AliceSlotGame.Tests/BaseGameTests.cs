using System.Linq;
using UnityEngine;
using Xunit;

public class BaseGameTests
{
    [Fact]
    public void ASpinPaysItsLinesThroughWildsAndCountsTheWinIn()
    {
        TestGame game = Play.Start(out GameHost host);

        // Bottom row: W W Alice. Line 9: W W W Tweedledee Caterpillar, where three wilds (100)
        // beat four Tweedledees (40). Line 13: W Rabbit W W, four rabbits. Line 19: W W
        // Tweedledum, a tie that stays with the symbol.
        Play.Spin(host, game, new[] { 31, 58, 15, 2, 0 });

        Assert.Equal(new[] { 2, 8, 12, 18 }, game.WinningLines.Select(l => l.paylineIndex));
        Assert.Equal(new[] { 375, 500, 500, 25 }, game.WinningLines.Select(l => l.creditsWon));
        Assert.True(game.WinningLines[1].IsWinningSymbolType(AliceSlotGame.ALICE_SYMBOL_WILD) && !game.WinningLines[1].IsWinningSymbolType(AliceSlotGame.ALICE_SYMBOL_TWEEDLEDEE));
        Assert.True(game.WinningLines[3].IsWinningSymbolType(AliceSlotGame.ALICE_SYMBOL_TWEEDLEDUM));
        Assert.Equal(10000 - 125 + 1400, game.Credits);
        Assert.Single(Play.Drawn("CREDITS 11275"));
        Assert.Single(Play.Drawn("WIN 1400"));

        // 1400 is over ten times the bet: the small jackpot counter, voiced by the wild line.
        string[] sounds = Recorder.soundsStarted.SkipWhile(s => s != "AIWLeverPull").ToArray();
        Assert.Equal(5, sounds.Count(s => s.StartsWith("AIWReelStop")));
        // Reel 0 lands a bonus symbol; reel 2 does not, so the trigger sounds stop at the first.
        Assert.Equal("AIWBonusTrig1", sounds[2]);
        Assert.DoesNotContain("AIWBonusTrig2", sounds);
        string[] payout = sounds.Skip(System.Array.FindLastIndex(sounds, s => s.StartsWith("AIWReelStop")) + 1).ToArray();
        Assert.StartsWith("AIWWild", payout[0]);
        Assert.Equal(new[] { "AIWSmallJackLoop", "AIWSmallJackLoop", "AIWSmallJackLoop", "AIWSmallJackStinger" }, payout.Skip(1));
    }

    [Fact]
    public void ScattersPayAnywhereButMakeNoLineAndANoWinSpinShowsEncouragement()
    {
        TestGame game = Play.Start(out GameHost host);

        Play.Spin(host, game, new[] { 13, 54, 6, 58, 19 });
        WinningLine scatter = game.WinningLines.Single();
        Assert.Equal(WinningLineTypes.SPECIFIC_SYMBOLS, scatter.winningLineType);
        Assert.Equal(5 * 125, scatter.creditsWon);
        Assert.True(scatter.IsSymbolOfInterest(0, 1) && scatter.IsSymbolOfInterest(1, 1) && scatter.IsSymbolOfInterest(4, 3));
        Assert.Contains("AIWStinger", Recorder.soundsStarted);
        Assert.Single(Play.Drawn("SCATTER PAYS 625"));

        Play.Spin(host, game, new[] { 57, 34, 29, 13, 40 });
        Assert.Empty(game.WinningLines);
        Assert.Equal(10000 - 250 + 625, game.Credits);
        string[] encouragements = { "Good Luck", "Alice", "Through the Looking Glass", "I am late!", "Tea Party", "Jam The Queen" };
        Assert.Contains(Recorder.frame, d => d.kind == "label" && encouragements.Contains(d.text));

        // Scatter, wild, scatter on line 9 is no line: the wild does not stand in for scatters.
        Play.Spin(host, game, new[] { 11, 37, 12, 0, 0 });
        Assert.Equal(new[] { 22 }, game.WinningLines.Select(l => l.paylineIndex));
        Assert.Equal(300, game.SpinWin);
    }

    [Fact]
    public void ASpinTheCreditsDoNotCoverIsRefusedAndAClickWhileSpinningDoesNothing()
    {
        TestGame game = Play.Start(out GameHost host);

        game.Credits = 124;
        host.Click(Play.SPIN_X, Play.SPIN_Y);
        host.Wait(2000);
        Assert.True(game.Idle);
        Assert.Equal(124, game.Credits);
        Assert.DoesNotContain("AIWLeverPull", Recorder.soundsStarted);

        game.Credits = 125;
        game.nextStops.Enqueue(new[] { 57, 34, 29, 13, 40 });
        host.Click(Play.SPIN_X, Play.SPIN_Y);
        host.Wait(500);
        host.Click(Play.SPIN_X, Play.SPIN_Y);
        Play.RunUntil(host, () => game.Idle);
        Assert.Equal(0, game.Credits);
        Assert.Single(Recorder.soundsStarted, "AIWLeverPull");
    }
}
