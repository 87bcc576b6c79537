using System.Linq;
using UnityEngine;
using Xunit;

public class JamTheQueenTests
{
    private static readonly int[] ThreeBonusSymbols = { 47, 8, 46, 3, 39 };

    //- The digits a bitmap-font text shows, read back from the cells drawn on its row.
    private static string FontDigits(float fMidY)
    {
        return string.Concat(Play.Drawn("FontAlice1").Where(d => System.Math.Abs(d.position.y + d.position.height / 2 - fMidY * 600) < 1)
                                                     .OrderBy(d => d.position.x).Select(d => (int)System.Math.Round(d.texCoords.x * 512 / 28)));
    }

    [Fact]
    public void TheBonusPlaysThroughByClicksAndPaysItsTotal()
    {
        TestGame game = Play.Start(out GameHost host);
        game.nextStops.Enqueue(ThreeBonusSymbols);
        host.Click(Play.SPIN_X, Play.SPIN_Y);
        Play.RunUntil(host, () => game.SubState == AliceStates.BONUS_WAITING_FOR_INPUT);

        // The tea party: the progress bar clipped to the marker's first step (18 of 800 px).
        Assert.Contains("AIWBonus1", Recorder.soundsStarted);
        Assert.Single(Play.Drawn("GfxBonusAssets2"));
        Assert.Equal(18.0f, Recorder.frame.Single(d => d.clip.HasValue).clip.Value.width, 3);

        // Beside every box nothing is picked; on box 20 it is, with the mouse-over sound once.
        host.Click(400, 20);
        Assert.Equal(AliceStates.BONUS_WAITING_FOR_INPUT, game.SubState);
        host.Click(705, 495);
        Assert.Equal(20, game.SelectedBox);
        Assert.Single(Recorder.soundsStarted, "AIWMouseOver");
        Play.RunUntil(host, () => game.SubState == AliceStates.BONUS_WAITING_FOR_INPUT || game.SubState == AliceStates.BONUS_WAITING_FOR_JAM_SELECTION);
        if( game.SubState == AliceStates.BONUS_WAITING_FOR_INPUT )
        {
            host.Click(705, 495);
            Assert.Equal(AliceStates.BONUS_WAITING_FOR_INPUT, game.SubState);
        }

        while( game.SubState != AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON )
        {
            if( game.SubState == AliceStates.BONUS_WAITING_FOR_INPUT )
            {
                int box = Enumerable.Range(0, 21).Last(i => !game.BoxPicked(i));
                Play.Click(host, game.BoxMid(box));
                Assert.Equal(box, game.SelectedBox);
            }
            else if( game.SubState == AliceStates.BONUS_WAITING_FOR_JAM_SELECTION )
            {
                Play.Click(host, game.JarMid(1));
                Assert.Equal(AliceStates.BONUS_REVEALING_SELECTED_JAM, game.SubState);
            }
            Play.RunUntil(host, () => game.SubState == AliceStates.BONUS_WAITING_FOR_INPUT || game.SubState == AliceStates.BONUS_WAITING_FOR_JAM_SELECTION || game.SubState == AliceStates.BONUS_SHOWING_TOTAL_CREDITS_WON);
        }

        // The total screen shows the total in the font; a click anywhere pays it.
        host.Wait(1100);
        Assert.Equal(game.BonusTotal.ToString(), FontDigits(0.525f));
        long credits = game.Credits;
        host.Click(400, 300);
        Assert.Equal(credits + game.BonusTotal, game.Credits);
        Assert.Equal(AliceStates.INITIAL_STATE, game.SubState);

        Play.RunUntil(host, () => game.Idle);
        Assert.DoesNotContain(Recorder.sources, s => s.clip.name == "AIWBonusMusic" && s.isPlaying);
        Assert.True(game.SpinWin >= game.BonusTotal);

        // A second bonus in the same game waits for its picks too.
        game.nextStops.Enqueue(ThreeBonusSymbols);
        host.Click(Play.SPIN_X, Play.SPIN_Y);
        host.Wait(6000);
        Assert.Equal(AliceStates.BONUS_WAITING_FOR_INPUT, game.SubState);
        Assert.Single(Play.Drawn("GfxBonusAssets2"));
    }
}
