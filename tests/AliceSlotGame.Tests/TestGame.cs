/*
 * Test harness around the game: TestGame subclasses AliceSlotGame to feed chosen reel stops into
 * each spin and to open its protected state, and Play drives it through GameHost with clicks and
 * frames and checks what Recorder.frame holds. Tests call Play.Start for a new host and game, then
 * Spin, or Click followed by RunUntil, and finally inspect draws, sounds or game state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The stand-in engine's clock, input and recorder are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the host runs it, with the reel stops of the next spins set by the test (random
/// once none are left) and its state open to the test.
/// </summary>
public class TestGame : AliceSlotGame
{
    public readonly Queue<int[]> nextStops = new Queue<int[]>();
    private int[] m_iSpinStops;

    [ModuleInitializer]
    internal static void UseOwnFilesFolder()
    {
        // Runs once when the test assembly loads, before any test; a new GUID folder each run
        // keeps files saved by earlier runs from being read.
        Environment.SetEnvironmentVariable("ANDROID_FILES_DIR", Path.Combine(Path.GetTempPath(), "AliceSlotGame.Tests", Guid.NewGuid().ToString()));
    }

    protected override int PickReelStop(int reel)
    {
        // A stop set is taken from the queue only when reel 0 is asked, so the other reels read
        // from that same array; with the queue empty m_iSpinStops is null and every reel falls
        // back to the random pick.
        if( reel == 0 )
        {
            m_iSpinStops = nextStops.Count > 0 ? nextStops.Dequeue() : null;
        }
        return m_iSpinStops != null ? m_iSpinStops[reel] : base.PickReelStop(reel);
    }

    public long Credits { get { return m_i64Credits; } set { m_i64Credits = value; } }
    public long SpinWin { get { return m_i64SpinWin; } }
    public bool Idle { get { return m_eEngineState == SlotEngineStates.IDLE; } }
    public bool DoingFreeSpins { get { return m_bDoingFreeSpins; } }
    public int FreeSpinsLeft { get { return m_iFreeSpinsRemaining; } }
    public AliceStates SubState { get { return m_eSubGameState; } }
    public int BonusTotal { get { return totalBonusCreditsWon; } }
    public int SelectedBox { get { return m_iSelectedBox; } }
    public bool BoxPicked(int box) { return m_bHasBoxBeenSelected[box]; }
    public PhantomPoint BoxMid(int box) { return bonusBoxesSprite[box, 0].GetMidPosition(); }
    public PhantomPoint JarMid(int jar) { return rJamJarRects[jar].Center(); }
    public int WildSize { get { return m_iAliceWildSize; } set { m_iAliceWildSize = value; } }
    public bool[,] WildCells { get { return m_bSymbolHasTurnedWild; } }
    /// <summary>
    /// Counts the true cells of the two-dimensional array by flattening it with Cast.
    /// </summary>
    public int WildCellCount { get { return m_bSymbolHasTurnedWild.Cast<bool>().Count(c => c); } }
    public int WildReel { get { return m_iCurrentAliceReel; } }
    public PhantomSprite WildOverlay { get { return pSpriteAliceWildOverlay; } }
    /// <summary>
    /// Sets the wild's reel, row and size directly, with no range checks.
    /// </summary>
    public void PlaceWild(int reel, int row, int size) { m_iCurrentAliceReel = reel; m_iCurrentAliceRow = row; m_iAliceWildSize = size; }
    public PhantomArrayList<WinningLine> WinningLines { get { return currentWinningLines; } }
    public SlotReel Reel(int reel) { return slotReels[reel]; }
    /// <summary>
    /// Moves reels 0 to 4 at once, so stops must hold at least five values.
    /// </summary>
    public void SetStops(params int[] stops) { for( int r = 0; r < 5; ++r ) slotReels[r].SetReelPosition(stops[r]); }
    public void Evaluate() { EvaluateWins(); }
    public PhantomArrayList<BonusInformation> PrePayQueue(bool bDoingFreeSpins)
    {
        // The free-spins flag set here stays set on the game after the call.
        m_bDoingFreeSpins = bDoingFreeSpins;
        PhantomArrayList<BonusInformation> queue = new PhantomArrayList<BonusInformation>();
        AddPrePayBonusRoundsToQueue(queue);
        return queue;
    }
    public void SetBonusWin(long amount) { m_i64BonusWinAmount = amount; }
}

public static class Play
{
    /// <summary>
    /// The spin button's position in the 800 by 600 pixel screen that Click scales to.
    /// </summary>
    public const float SPIN_X = 700.0f;
    public const float SPIN_Y = 560.0f;

    public static TestGame Start(out GameHost host)
    {
        // Sound records are cleared so a test sees only what this start plays.
        Recorder.soundsStarted.Clear();
        Recorder.sources.Clear();
        host = GameHost.Load<TestGame>();
        return (TestGame)host.Game;
    }

    /// <summary>
    /// Clicks the spin button and runs the game until it is idle again.
    /// </summary>
    public static void Spin(GameHost host, TestGame game, int[] stops = null)
    {
        if( stops != null )
        {
            // Queued behind any stop sets already waiting, so these stops apply to this spin only
            // if the queue was empty.
            game.nextStops.Enqueue(stops);
        }
        host.Click(SPIN_X, SPIN_Y);
        RunUntil(host, () => game.Idle);
    }

    public static void RunUntil(GameHost host, Func<bool> done, double maxMS = 120000.0)
    {
        // Each frame counts FRAME_MS of game time; past maxMS, 120000 ms by default, the assert
        // fails instead of looping forever.
        for( double ms = 0.0; !done(); ms += GameHost.FRAME_MS )
        {
            Assert.True(ms < maxMS, "the game did not get there in time");
            host.Frame();
        }
    }

    public static void Click(GameHost host, PhantomPoint point)
    {
        // Points are fractions of the screen, so (0.5, 0.5) clicks pixel (400, 300).
        host.Click(point.x * 800.0f, point.y * 600.0f);
    }

    public static List<Drawn> Drawn(string name)
    {
        return Recorder.frame.Where(d => d.text == name).ToList();
    }

    //- The still tile of each symbol, as the game's InitGraphics sets it.
    public static readonly int[] StaticTiles = { 3, 0, 5, 7, 13, 10, 11, 8, 9, 1, 2, 6, 4, 12 };

    public static void AssertSymbolDrawn(int reel, int row, int symbol)
    {
        int tile = StaticTiles[symbol];
        PhantomPoint mid = SlotUtilityFunctions.GetSymbolMidPosition(reel, row, SlotTypes.UNITY_5X3);
        // The drawn still tile must be the only one whose centre is within half a pixel of the
        // symbol's mid point, scaled to 800 by 600.
        Drawn drawn = Drawn("GfxSymbolsStatic").Single(d => System.Math.Abs(d.position.x + d.position.width / 2 - mid.x * 800) < 0.5f
                                                         && System.Math.Abs(d.position.y + d.position.height / 2 - mid.y * 600) < 0.5f);
        // Tiles sit 8 to a row with a 127 px pitch and 1 px border; symbol 3 is tile 7, so u = (1
        // + 7 × 127) / 1024 and v = 1 - (1 + 126) / 256.
        Assert.Equal((1 + tile % 8 * 127) / 1024.0f, drawn.texCoords.x, 4);
        Assert.Equal(1.0f - (1 + tile / 8 * 127 + 126) / 256.0f, drawn.texCoords.y, 4);
    }
}
