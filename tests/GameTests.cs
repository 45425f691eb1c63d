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
        PlayerPrefs.SetInt("stones", savedStones);
        return new Game(path);
    }

    // Drops stones from above the collector and waits until they have landed.
    private static string Drop(Game game, int count)
    {
        for (int i = 0; i < count; i++)
        {
            game.Command("tap 240 700");
        }
        return game.Command("wait 2");
    }

    [Fact]
    public void TapSpawnsADefaultStoneAtTheTouchedPlace()
    {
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
        Assert.Contains("Stones: 5\n", new Game(path).Screen());
    }

    [Theory]
    [InlineData(995, "1,00K")]
    [InlineData(1005, "1,01K")]
    [InlineData(1095, "1,10K")]
    [InlineData(1995, "2,00K")]
    public void CounterSwitchesToTheKFormFrom1000(int savedStones, string counter)
    {
        Assert.Contains("Counter: " + counter + "\n", Drop(Start(savedStones), 5));
    }
}
