/*
 * Drives the game through typed commands, with direct calls to GameStatus for stats and currency,
 * and checks evolution, sprite choice, drops and the ending. Each test starts from Game.Start or
 * Game.Open, which give a fresh scene and save folder. A frame is 0.02 seconds, so wait 0.1 runs
 * five frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EvolverTests
{
    [Fact]
    public void AClickedBeingEvolvesByTheChosenStat()
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.ChangeCurrency(true, 11);
        // The wait lets the bought being run Start before it is clicked, and the click opens the
        // evolve menu.
        Game.Play("call SpawnShopUI BuyBeing 0", "wait 0.1", "click Evolver 0");
        Assert.NotNull(Game.Active("UpgradeCanvas"));

        Game.Play("call Upgrade UpgradeStrength");
        Evolver being = Object.FindObjectOfType<Evolver>();
        Assert.Null(Game.Active("UpgradeCanvas"));
        Assert.Equal(1, being.generation);
        Assert.Equal(1, gameStatus.getHighestGen());
        // Generation 1 did not exist yet, so it takes generation 0's stats, all zero, plus one in
        // strength.
        Assert.Equal(new[] { 1, 0, 0 }, Enumerable.Range(0, 3).Select(i => gameStatus.GetGenStat(1, i)));
        Assert.Equal(1, gameStatus.genSpriteIndex[1]);
        Assert.Equal("Being1", being.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, SaveSystem.LoadData(gameStatus).generationSpriteIndex[1]);
        Assert.Equal(new[] { 0, 1 }, gameStatus.beingsInGen.Take(2));
    }

    [Theory]
    [InlineData(1, 0, 0, 1)]
    [InlineData(0, 2, 0, 3)]
    [InlineData(0, 0, 3, 5)]
    [InlineData(2, 1, 0, 2)]
    [InlineData(0, 1, 1, 4)]
    [InlineData(1, 0, 2, 6)]
    [InlineData(1, 1, 1, 0)]
    public void TheSpriteFollowsTheShapeOfTheStatsAndStays(int strength, int speed, int luck, int sprite)
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.SetGenStat(5, 0, strength);
        gameStatus.SetGenStat(5, 1, speed);
        gameStatus.SetGenStat(5, 2, luck);
        Assert.Equal(sprite, gameStatus.getGenSpriteIndex(5));

        gameStatus.SetGenStat(5, 1, speed + 5);
        Assert.Equal(sprite, gameStatus.getGenSpriteIndex(5));
    }

    [Fact]
    public void BeingsDropCurrencyByTheirStats()
    {
        // loaded, before the spawner's first being
        Game.Open();
        Game.Play("call SceneLoader StartGame", "wait 2.1");
        GameStatus gameStatus = Object.FindObjectOfType<GameStatus>();
        gameStatus.SetGenStat(0, 0, 1);
        gameStatus.SetGenStat(0, 1, 1);
        gameStatus.ChangeCurrency(true, 11);
        Game.Play("call SpawnShopUI BuyBeing 0", "wait 5.5");

        // a drop a second for five seconds, each 4, or 32 with a 5% chance
        Assert.InRange(gameStatus.currency, 21, 1 + 5 * 32);
        // A lucky drop gives 32 instead of 4, 28 more, so the amount over 21 is a multiple of 28;
        // two lucky drops give 77.
        Assert.Equal(0, (gameStatus.currency - 21) % 28);
        Assert.Equal(gameStatus.ConvertTextNumber(gameStatus.currency), Game.TextOf("Currency"));

        // 1234 keeps a group separator; the larger values get two decimals and one letter per
        // factor of 1000.
        Assert.Equal("1,234", gameStatus.ConvertTextNumber(1234));
        Assert.Equal("2.50 M", gameStatus.ConvertTextNumber(2.5E+6f));
        Assert.Equal("2.50 B", gameStatus.ConvertTextNumber(2.5E+9f));
        Assert.Equal("2.50 T", gameStatus.ConvertTextNumber(2.5E+12f));
        Assert.Equal("2.50 Q", gameStatus.ConvertTextNumber(2.5E+15f));
    }

    [Fact]
    public void TheLastGenerationEndsTheGame()
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.setHighestGen(10);
        GameObject fire = Game.Active("Fire");
        SpriteRenderer flash = Game.Active("Flash").GetComponent<SpriteRenderer>();
        // The wait is up to 3000 frames and stops once Quit is called, which gives the ending time
        // to grow the fire and fade in the flash.
        Game.Play("call SpawnShopUI SpawnBeing 10", "wait 0.1", "click Evolver 0", "call Upgrade UpgradeLuck", "wait 60");

        Assert.True(Application.quitCalled);
        Assert.True(fire.transform.localScale.x >= 5);
        Assert.True(flash.color.a >= 1);
        Assert.Equal(0, SaveSystem.LoadData(gameStatus).highestGeneration);
        // A scene asked for with LoadScene is built only at the start of the next frame, so this
        // frame shows the scene that follows the ending.
        Engine.Frame();
        Assert.NotNull(Object.FindObjectOfType<SceneLoader>());
        Assert.Null(Object.FindObjectOfType<GameStatus>());
    }
}
