/*
 * Checks buying with currency: a purchase goes through only when currency is above the price,
 * prices rise after each buy, and the panels show the new values. It also checks that spawn
 * buttons follow the highest generation, that ResetData writes start values to the save and leaves
 * the game scene, and that Delete removes the save file.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void ABeingIsBoughtForMoreThanItsPrice()
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.ChangeCurrency(true, 10);
        Game.Play("call SpawnShopUI BuyBeing 0");
        Assert.Empty(Object.FindObjectsOfType<Evolver>());

        // 10 currency against a price of 10 bought nothing; with one more the being is bought,
        // leaving 1.
        gameStatus.ChangeCurrency(true, 1);
        Game.Play("call SpawnShopUI BuyBeing 0");
        Assert.Equal(1, gameStatus.currency);
        Assert.Equal(0, Object.FindObjectOfType<Evolver>().generation);
        // The generation-0 price doubles from 10 to 20.
        Assert.Equal(20, gameStatus.generationCost[0]);
        Assert.Equal("20", Game.TextOf("Gen0Cost"));

        gameStatus.setHighestGen(5);
        Assert.NotNull(Game.Active("SpawnGen3Button"));
        Assert.NotNull(Game.Active("SpawnGen4Button"));
        // With highest generation 5, buttons for generations 3 and 4 are shown but none for 5.
        Assert.Null(Game.Active("SpawnGen5Button"));
    }

    [Fact]
    public void TheHighestGenerationsStatsAreUpgraded()
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.ChangeCurrency(true, 110);
        Game.Play("call GenInfoUI SpawnPanel 0", "call SpawnShopUI BuyBeing 0", "call GameStatus UpgradeGenStrength");
        // 110 less 10 for the being leaves 100, equal to the upgrade cost, so strength stays 0.
        Assert.Equal(0, gameStatus.GetGenStat(0, 0));

        gameStatus.ChangeCurrency(true, 1);
        Game.Play("call GameStatus UpgradeGenStrength");
        Assert.Equal(1, gameStatus.currency);
        Assert.Equal(1, gameStatus.GetGenStat(0, 0));
        Assert.Equal(10000, gameStatus.statUpgradeCost);
        Assert.Equal("1 > 2", Game.TextOf("StrengthValue"));
        Assert.Equal("10,000", Game.TextOf("StatCost"));
        Assert.Contains("4 per drop", Game.TextOf("GenInfoPanel 0"));

        // the being takes the new strength: its first drop is 4, or 32 when lucky
        Game.Play("wait 4.1");
        // Currency was 1, so a drop of 4 gives 5 and a lucky drop of 32 gives 33.
        Assert.Contains(gameStatus.currency, new[] { 5f, 33f });
    }

    [Fact]
    public void ResetWritesStartValuesAndDeleteRemovesTheSave()
    {
        GameStatus gameStatus = Game.Start();
        Game.Play("call GameStatus Delete");
        Assert.False(File.Exists(Game.SaveFile));

        gameStatus.ChangeCurrency(true, 500);
        gameStatus.spawnTime = 2;
        // Currency and spawn time were changed first, so the saved start values show that the
        // reset overwrote them.
        Game.Play("call GameStatus ResetData", "wait 0.02");
        GameData saved = SaveSystem.LoadData(gameStatus);
        Assert.Equal(0, saved.currency);
        Assert.Equal(8, saved.spawnTime);
        Assert.Equal(10, saved.genCost[0]);
        Assert.Null(Object.FindObjectOfType<GameStatus>());
        Assert.NotNull(Object.FindObjectOfType<SceneLoader>());
    }
}
