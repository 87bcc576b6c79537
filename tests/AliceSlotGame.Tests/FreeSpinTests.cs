/*
 * Tests of free spins in the Alice slot game. Each test starts its own game with Play.Start. Some
 * queue reel stops in nextStops and run the game on the host clock with RunUntil. Others set stops
 * with SetStops and call the evaluation or wild methods directly, without a spin. The asserts
 * check free spins left, the wild's size and cells, the total win, and the sounds and drawn items
 * kept in Recorder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FreeSpinTests
{
    /// <summary>
    /// Stops whose landing the first test shows starts seven free spins; two tests use them to
    /// enter free spins.
    /// </summary>
    private static readonly int[] ThreeFreeSpinSymbols = { 22, 14, 28, 25, 39 };

    [Fact]
    public void FreeSpinsPlayByThemselvesOnTheirStripsWithTheAliceWildThenEnd()
    {
        TestGame game = Play.Start(out GameHost host);

        Play.Spin(host, game, ThreeFreeSpinSymbols);
        Assert.True(game.DoingFreeSpins);
        Assert.Equal(7, game.FreeSpinsLeft);
        Assert.Contains("AIWBonus2", Recorder.soundsStarted);
        // The free-spin music must be playing once the award lands; the test's last assert checks
        // that it has stopped.
        Assert.Contains(Recorder.sources, s => s.clip.name == "AIWSpinMusic" && s.isPlaying);
        Assert.Single(Play.Drawn("FREE SPINS LEFT 7"));

        // The first free spin starts by itself, costs nothing and lands on the free-spin strips
        // (stop 0 of the free-spin reel 0 is an Alice, of the base reel 0 a Caterpillar).
        long credits = game.Credits;
        // Queued before waiting, so the first free spin, which starts without a click, takes these
        // stops.
        game.nextStops.Enqueue(new[] { 0, 0, 0, 0, 0 });
        // Six left and idle means that free spin has ended and been paid.
        Play.RunUntil(host, () => game.FreeSpinsLeft == 6 && game.Idle);
        Assert.Equal(AliceSlotGame.ALICE_SYMBOL_ALICE, game.Reel(0).GetReelSymbol(1));
        // At least equal, since the free spin costs nothing and any win only adds.
        Assert.True(game.Credits >= credits);

        // The wild's cells are drawn and paid as the wild, with its overlay over the reels.
        Assert.Equal(2, game.WildCellCount);
        // GetSymbolImageIndex takes rows from 1, but WildCells is indexed from 0, hence row - 1.
        for( int row = 1; row <= 3; ++row )
        {
            if( game.WildCells[game.WildReel, row - 1] )
            {
                Assert.Equal(AliceSlotGame.ALICE_SYMBOL_WILD, game.GetSymbolImageIndex(game.WildReel, row));
                Play.AssertSymbolDrawn(game.WildReel, row, AliceSlotGame.ALICE_SYMBOL_WILD);
            }
        }
        Assert.Single(Play.Drawn("GfxSymbolsGrow"));

        Play.RunUntil(host, () => !game.DoingFreeSpins && game.Idle);
        Assert.Equal(0, game.WildCellCount);
        // The same stops as the first free spin, now on the base strips, so reel 0 shows a
        // Caterpillar.
        Play.Spin(host, game, new[] { 0, 0, 0, 0, 0 });
        Assert.Equal(AliceSlotGame.ALICE_SYMBOL_CATERPILLAR, game.Reel(0).GetReelSymbol(1));
        Assert.DoesNotContain(Recorder.sources, s => s.clip.name == "AIWSpinMusic" && s.isPlaying);
    }

    [Fact]
    public void FreeSpinsAreAwardedByTheCountOfFreeSpinSymbols()
    {
        // The three-symbol spin also pays three Duchesses on line 11: the award comes after
        // the payout, so that win is worked out on the spin's own reels.
        int[][] stops = { new[] { 24, 38, 36, 63, 50 }, new[] { 29, 34, 10, 8, 3 }, new[] { 55, 8, 23, 27, 4 }, new[] { 23, 6, 27, 46, 2 } };
        // Entry i of awarded and won belongs to stops[i]; an award of zero means free spins never
        // start.
        int[] awarded = { 0, 7, 15, 30 };
        int[] won = { 0, 50, 0, 0 };

        for( int i = 0; i < stops.Length; ++i )
        {
            // A fresh game for each case, so free spins from one case can't carry into the next.
            TestGame game = Play.Start(out GameHost host);
            Play.Spin(host, game, stops[i]);
            Assert.Equal(awarded[i] > 0, game.DoingFreeSpins);
            Assert.Equal(awarded[i], game.FreeSpinsLeft);
            Assert.Equal(won[i], game.SpinWin);
        }
    }

    [Fact]
    public void WildCellsPayAsTheWildAndFollowTheWildsSize()
    {
        TestGame game = Play.Start(out GameHost host);

        // These stops pay nothing alone, so any win after the wild is placed comes from the wild.
        game.SetStops(28, 56, 21, 10, 43);
        game.Evaluate();
        Assert.Empty(game.WinningLines);

        // Grown to the whole of reel 1, the wild joins Duchesses on lines 9 and 13.
        game.PlaceWild(1, 1, 1);
        // Grown, the wild covers three cells, the whole reel.
        game.AliceWildGrow();
        Assert.Equal(3, game.WildCellCount);
        game.Evaluate();
        Assert.Equal(new[] { 8, 12 }, game.WinningLines.Select(l => l.paylineIndex));
        // The Duchess lines pay 50 and 300.
        Assert.Equal(50 + 300, game.GetTotalWinAmount());

        // Moving keeps the size: one cell, or the anchor and its neighbour.
        int[] cells = { 1, 2 };
        // cells[size] maps size 0 to one cell and size 1 to two; the second assert counts the
        // reel's WildCells to match WildCellCount.
        for( int size = 0; size <= 1; ++size )
        {
            game.PlaceWild(0, 0, size);
            game.MoveAliceWild();
            Assert.Equal(cells[size], game.WildCellCount);
            Assert.Equal(cells[size], Enumerable.Range(0, 3).Count(row => game.WildCells[game.WildReel, row]));
        }
    }

    [Fact]
    public void GrowAndShrinkAreQueuedOnlyWhileTheSizeCanChange()
    {
        TestGame game = Play.Start(out GameHost host);
        // Called first, because PrePayQueue runs here without any spin.
        game.InitFreeSpinReelProbs();

        // Stop 37 on reel 4 queues a grow, except when the size is already 2; stop 32 queues a
        // shrink, except at size 0.
        game.SetStops(0, 0, 0, 0, 37);
        game.WildSize = 2;
        Assert.Empty(game.PrePayQueue(true));
        game.WildSize = 1;
        Assert.Equal(AliceSlotGame.ALICE_BONUS_GROWING, game.PrePayQueue(true).Single().iUniqueID);

        game.SetStops(0, 0, 0, 0, 32);
        game.WildSize = 0;
        Assert.Empty(game.PrePayQueue(true));
        game.WildSize = 1;
        Assert.Equal(AliceSlotGame.ALICE_BONUS_SHRINKING, game.PrePayQueue(true).Single().iUniqueID);
    }

    [Fact]
    public void DrinkMeGrowsTheWildBeforeTheSpinsWinsAreWorkedOut()
    {
        TestGame game = Play.Start(out GameHost host);
        Play.Spin(host, game, ThreeFreeSpinSymbols);

        game.nextStops.Enqueue(new[] { 0, 0, 0, 0, 37 });
        Play.RunUntil(host, () => game.FreeSpinsLeft == 6 && game.Idle);

        Assert.Equal(2, game.WildSize);
        Assert.All(Enumerable.Range(1, 3), row => Assert.Equal(AliceSlotGame.ALICE_SYMBOL_WILD, game.GetSymbolImageIndex(game.WildReel, row)));
        Assert.True(game.WildOverlay.ActionsComplete());
        Assert.Equal(game.GetAliceMidPoint(game.WildReel, 0, 2).y, game.WildOverlay.GetMidPosition().y, 4);
        Assert.Contains("AIWDrinkMe", Recorder.soundsStarted);
        Assert.Contains("AIWAliceGrow2", Recorder.soundsStarted);

        // Evaluating again gives the same total, so the spin was paid with the grown wild already
        // in place.
        long paid = game.GetTotalWinAmount();
        game.Evaluate();
        Assert.Equal(paid, game.GetTotalWinAmount());

        // The next free spin moves the wild at its grown size: the whole of its new reel.
        game.nextStops.Enqueue(new[] { 1, 1, 1, 1, 1 });
        // Also waits for the overlay's actions, so its midpoint is final before it is compared.
        Play.RunUntil(host, () => game.FreeSpinsLeft == 5 && game.Idle && game.WildOverlay.ActionsComplete());
        Assert.Equal(2, game.WildSize);
        Assert.Equal(3, game.WildCellCount);
        Assert.All(Enumerable.Range(1, 3), row => Assert.Equal(AliceSlotGame.ALICE_SYMBOL_WILD, game.GetSymbolImageIndex(game.WildReel, row)));
        Assert.Equal(game.GetAliceMidPoint(game.WildReel, 0, 2).y, game.WildOverlay.GetMidPosition().y, 4);
    }

    [Fact]
    public void CheckPayoutStatusPaysTheBonusAmountOnce()
    {
        TestGame game = Play.Start(out GameHost host);

        game.SetBonusWin(625);
        // Called twice, yet the credits rise by 625 only once.
        game.CheckPayoutStatus();
        game.CheckPayoutStatus();
        Assert.Equal(10000 + 625, game.Credits);
    }
}
