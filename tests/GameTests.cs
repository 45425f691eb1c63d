/*
 * Runs the game through the text commands a player types and checks the screens it returns. Each
 * test gets its own save file in the temp folder. Start writes the starting count under the key
 * "stones" before building a Game on that file, and Dispose deletes the file. Drop taps at pixel
 * (240, 700), world (0, 3.75), straight above the collector, then waits 100 frames, enough for the
 * stones to reach the band near y -3.5.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts share static state, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests : IDisposable
{
    private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

    public void Dispose()
    {
        File.Delete(path);
    }

    private Game Start(int savedStones)
    {
        PlayerPrefs.savePath = path;
        // SetInt writes the file even for 0, since the new file has no key yet. The Game
        // constructor then sets savePath again, so the count is read back from the file.
        PlayerPrefs.SetInt("stones", savedStones);
        return new Game(path);
    }

    // Drops stones from above the collector and waits until they have landed.
    private static string Drop(Game game, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Each tap runs one frame, so stones tapped in a row fall 0.1 units apart.
            game.Command("tap 240 700");
        }
        return game.Command("wait 2");
    }

    [Fact]
    public void TapSpawnsADefaultStoneAtTheTouchedPlace()
    {
        // Pixel (320, 480) maps to ((320 - 240) * 0.0125, (480 - 400) * 0.0125) = (1, 1). The
        // stone hasn't moved yet, because it is spawned after this frame's fall.
        string screen = Start(0).Command("tap 320 480");
        Assert.Matches(@"stone at \(1\.00, 1\.00\) sprite (greenRock|magentaRock|whiteRock)\n", screen);
    }

    [Fact]
    public void StoneOverTheCollectorIsCountedShownAndRemoved()
    {
        string screen = Drop(Start(0), 1);
        Assert.Contains("Counter: 1\n", screen);
        Assert.Contains("Stones: 1\n", screen);
        Assert.Contains("particle played at (0.00, -3.5", screen);
        Assert.DoesNotContain("stone at", screen);
    }

    [Fact]
    public void StoneBesideTheCollectorIsRemovedAndNotCounted()
    {
        Game game = Start(0);
        // Pixel x 40 is world -2.5, beyond the collector's 1.5 half-width, so the stone falls past
        // the bottom edge at -5 instead.
        game.Command("tap 40 700");
        string screen = game.Command("wait 2");
        Assert.Contains("Stones: 0\n", screen);
        Assert.DoesNotContain("stone at", screen);
        Assert.DoesNotContain("particle", screen);
    }

    [Fact]
    public void CountSurvivesARestart()
    {
        Drop(Start(3), 2);
        // 3 saved plus 2 dropped gives 5, read back from the file by a new game.
        Assert.Contains("Stones: 5\n", new Game(path).Screen());
    }

    [Theory]
    [InlineData(995, "1,00K")]
    [InlineData(1005, "1,01K")]
    [InlineData(1095, "1,10K")]
    [InlineData(1995, "2,00K")]
    [InlineData(1500, "1,51K", 10)]
    public void CounterSwitchesToTheKFormFrom1000(int savedStones, string counter, int dropped = 5)
    {
        // 995 + 5 = 1000 is the first count shown in the K form; the last case drops 10, so 1500 +
        // 10 = 1510.
        Assert.Contains("Counter: " + counter + "\n", Drop(Start(savedStones), dropped));
    }

    [Fact]
    public void ButtonsOpenTheShopAndWardrobeAndReturnWithTheCount()
    {
        Game game = Start(7);
        Assert.StartsWith("--- scene 1\nStones: 7\n", game.Command("click Shop"));
        Assert.StartsWith("--- scene 0\n", game.Command("click Back"));
        Assert.StartsWith("--- scene 2\nStones: 7\n", game.Command("click Wardrobe"));
        Assert.StartsWith("--- scene 0\nStones: 7\n", game.Command("click Back"));
    }

    [Fact]
    public void ShopSellsASkinForItsPriceAndRefusesWithTooFewStones()
    {
        Game game = Start(30);
        Assert.Contains("button Buy1: \"10\" sprite blueStone\n", game.Command("click Shop"));
        string screen = game.Command("click Buy1");
        // After Buy1 the count is 30 - 10 = 20. Buy2 costs 50, so the count and Buy2's label stay
        // as they were.
        Assert.Contains("Stones: 20\n", screen);
        Assert.Contains("button Buy1: \"PURCHASED\" sprite blueStone (can't be pressed)\n", screen);
        screen = game.Command("click Buy2");
        Assert.Contains("Stones: 20\n", screen);
        Assert.Contains("button Buy2: \"50\" sprite goldStone\n", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("savedSkinStone"));
        game.Command("click Back");
        Assert.Contains("button Buy1: \"PURCHASED\" sprite blueStone (can't be pressed)\n", game.Command("click Shop"));
    }

    [Fact]
    public void WardrobeUnlocksTheBoughtSkinAndTheChosenSkinIsSpawned()
    {
        Game game = Start(10);
        game.Command("click Shop");
        game.Command("click Buy1");
        game.Command("click Back");
        string screen = game.Command("click Wardrobe");
        Assert.Contains("button Skin1: \"Skin1\" sprite blueStone\n", screen);
        Assert.Contains("button Skin2: \"Skin2\" sprite locked (can't be pressed)\n", screen);
        game.Command("click Skin0");
        game.Command("click Back");
        Assert.Matches("sprite (greenRock|magentaRock|whiteRock)\n", game.Command("tap 240 500"));
        game.Command("click Wardrobe");
        game.Command("click Skin1");
        game.Command("click Back");
        // Pixel y 500 is world (500 - 400) * 0.0125 = 1.25, and the stone hasn't fallen yet.
        Assert.Contains("stone at (0.00, 1.25) sprite blueStone\n", game.Command("tap 240 500"));
    }
}
