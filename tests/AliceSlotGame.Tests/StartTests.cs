/*
 * Checks a fresh start: reel stops saved in the game's reels file are restored, each reel's three
 * visible rows are drawn with the still symbol tiles, and the meters, spin button, skittles, intro
 * and looping music appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsOnItsSavedReelsWithMetersButtonSkittlesAndMusic()
    {
        // Five bytes, one per reel, saved before the host loads so the game starts from them.
        Device.writeBytesToFile(GameData.gameCode + "_reels.dat", new byte[] { 0, 10, 20, 30, 40 });
        int[,] window = { { 0, 4, 5 }, { 0, 2, 6 }, { 5, 6, 2 }, { 2, 6, 3 }, { 9, 2, 5 } };

        Play.Start(out GameHost host);

        Assert.Equal(15, Play.Drawn("GfxSymbolsStatic").Count);
        for( int r = 0; r < 5; ++r )
        {
            for( int row = 1; row <= 3; ++row )
            {
                Play.AssertSymbolDrawn(r, row, window[r, row - 1]);
            }
        }
        Assert.Single(Play.Drawn("leftSkittlesTexture"));
        Assert.Single(Play.Drawn("rightSkittlesTexture"));
        Assert.Single(Play.Drawn("CREDITS 10000"));
        Assert.Single(Play.Drawn("BET 125"));
        Assert.Equal("button", Play.Drawn("SPIN").Single().kind);
        // The intro sound starts first and the storyboard music second, the music left looping.
        Assert.Equal(new[] { "AIWIntro", "AIWStoryboard" }, Recorder.soundsStarted);
        AudioSource music = Recorder.sources.Last(s => s.clip.name == "AIWStoryboard");
        Assert.True(music.loop && music.isPlaying);
    }
}
