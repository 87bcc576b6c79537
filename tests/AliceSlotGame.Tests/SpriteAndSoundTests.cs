using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteAndSoundTests
{
    private static void At(float fMS)
    {
        // Time.time is in seconds, so 1500 ms becomes 1.5.
        Time.time = fMS / 1000.0f;
    }

    [Fact]
    public void QueuedActionsWaitForTheirStartAndLandExactlyOnTheirEnds()
    {
        Texture2D sheet = new Texture2D(1024, 1024) { name = "sheet" };
        PhantomSprite sprite = new PhantomSprite(new PhantomTileMap(sheet, 0.1f, 0.1f, 126, 126, 8, 2, 1, 1024, 1024));
        At(1000);
        sprite.SetFadeLevel(0.25f);
        sprite.QueueFade(1500, 1.0f, 300);
        sprite.QueueMove(1000, new PhantomPoint(0.4f, 0.2f), 200);
        sprite.QueueBackwardsTileMapAnimation(1000, 7, 14, 15.0f);

        // At 1000 ms the fade has not reached its 1500 ms start, so the level stays at 0.25.
        sprite.Update();
        Assert.Equal(0.25f, sprite.GetFadeLevel());
        At(1100);
        sprite.Update();
        // At 1100 ms the 200 ms move is half done, so x is 0.2, midway toward 0.4.
        Assert.Equal(0.2f, sprite.GetMidPosition().x, 4);

        // Seven tiles backwards at 15 a second end at 1466.7 ms on tile 7, the eighth of the
        // first row, 1 px in and 127 px a tile; the fade has not started yet.
        At(1467);
        sprite.Update();
        Assert.False(sprite.ActionsComplete());
        // Earlier draws are cleared so Single sees only this sprite's one draw.
        Recorder.frame.Clear();
        sprite.Draw();
        Assert.Equal((1 + 7 * 127) / 1024.0f, Recorder.frame.Single().texCoords.x, 4);

        // The fade runs from the level in force when it starts.
        sprite.SetFadeLevel(0.5f);
        At(1650);
        sprite.Update();
        // Halfway through the 300 ms fade, at 1650 ms, the level is 0.5 + (1.0 - 0.5) / 2 = 0.75.
        Assert.Equal(0.75f, sprite.GetFadeLevel(), 4);
        At(1801);
        sprite.Update();
        // At 1801 ms the fade has ended at 1800, so the level lands exactly on 1.0 and the move
        // exactly on its end.
        Assert.Equal(1.0f, sprite.GetFadeLevel());
        Assert.Equal(0.2f, sprite.GetMidPosition().y);
        Assert.True(sprite.ActionsComplete());
    }

    [Fact]
    public void AddedSheetsContinueTheTileNumbersAndFontTextIsCentredInItsCells()
    {
        PhantomTileMap tiles = new PhantomTileMap(new Texture2D(1024, 256) { name = "first" }, 0.1f, 0.1f, 126, 126, 8, 2, 1, 1024, 256);
        // The first sheet holds 8 × 2 = 16 tiles, so the second sheet's tiles are numbered from
        // 16.
        tiles.AddTexture(new PhantomTexture(new Texture2D(1024, 1024) { name = "second" }), 8, 8, 1024, 1024);
        Recorder.frame.Clear();
        // Tile 15 is column 7, row 1 of the first sheet; v is counted from the bottom, hence 1
        // minus the pixel offset.
        tiles.DrawTile(15, new PhantomPoint(0.5f, 0.5f));
        tiles.DrawTile(16 + 9, new PhantomPoint(0.5f, 0.5f));
        // Tile 80 is past both sheets and draws nothing, so only two draws are recorded.
        tiles.DrawTile(16 + 64, new PhantomPoint(0.5f, 0.5f));
        Assert.Equal(new[] { "first", "second" }, Recorder.frame.Select(d => d.text));
        Assert.Equal((1 + 7 * 127) / 1024.0f, Recorder.frame[0].texCoords.x, 4);
        Assert.Equal(1.0f - (1 + 127 + 126) / 256.0f, Recorder.frame[0].texCoords.y, 4);
        Assert.Equal((1 + 127) / 1024.0f, Recorder.frame[1].texCoords.x, 4);
        Assert.Equal(1.0f - (1 + 127 + 126) / 1024.0f, Recorder.frame[1].texCoords.y, 4);

        PhantomFont font = new PhantomFont(new Texture2D(512, 32) { name = "font" }, 28, 32, 10, 512, 32);
        foreach( char c in "0123456789" )
        {
            font.AddCharacter(c, c == '1' ? 14 : 28);
        }
        Recorder.frame.Clear();
        new PhantomSprite("9.1", font).Draw();
        // The '.' was never added, so it is not drawn; '9' and '1' take u = index × 28 / 512.
        Assert.Equal(new[] { 9 * 28 / 512.0f, 28 / 512.0f }, Recorder.frame.Select(d => d.texCoords.x));
        Assert.Equal(14 / 512.0f, Recorder.frame[1].texCoords.width, 4);
        // The drawn width is 28 + 14 = 42, centred on 0, so '9' starts at -21 and '1' at -21 + 28
        // = 7.
        Assert.Equal(-21.0f, Recorder.frame[0].position.x, 3);
        Assert.Equal(7.0f, Recorder.frame[1].position.x, 3);
    }

    [Fact]
    public void SampleFadesChangeTheVolumeOverTimeAndAFadeOutStopsTheSound()
    {
        Recorder.sources.Clear();
        PhantomSample music = new PhantomSample();
        music.LoadSound("tune");
        AudioSource source = Recorder.sources.Single();

        At(0);
        music.SetFadeIn(1000);
        At(250);
        PhantomSample.UpdateFades();
        // A quarter of the way through the 1000 ms fade-in the volume is 0.25; by 5000 ms it is
        // held at 1.0.
        Assert.Equal(0.25f, source.volume, 4);
        At(5000);
        PhantomSample.UpdateFades();
        Assert.Equal(1.0f, source.volume);
        Assert.True(music.IsPlaying(0));

        music.SetFadeOut(1000);
        At(5500);
        PhantomSample.UpdateFades();
        // The fade-out starts at 5000 ms, the time set when it was called, so at 5500 the volume
        // is halfway down at 0.5.
        Assert.Equal(0.5f, source.volume, 4);
        Assert.True(music.IsPlaying(0));
        At(6000);
        PhantomSample.UpdateFades();
        // The fade-out ends at 6000 ms and the sound stops.
        Assert.False(music.IsPlaying(0));
    }
}
