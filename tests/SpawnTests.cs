/*
 * Checks that beings spawn on a timer, and that a spawn-time upgrade, paid only when affordable,
 * halves the timer and raises its price.
 */
using UnityEngine;
using Xunit;

public class SpawnTests
{
    [Fact]
    public void BeingsAppearEverySpawnTimeWhichCanBeBoughtDown()
    {
        GameStatus gameStatus = Game.Start();
        Assert.Empty(Object.FindObjectsOfType<Evolver>());
        Game.Play("wait 2.1");
        Assert.Single(Object.FindObjectsOfType<Evolver>());
        Game.Play("wait 8");
        // A second being arrives within the 8-second spawn time.
        Assert.Equal(2, Object.FindObjectsOfType<Evolver>().Length);
        Assert.Equal(2, gameStatus.beingsInGen[0]);

        float currency = gameStatus.currency;
        Game.Play("call BeingSpawner UpgradeSpawnTime");
        Assert.Equal(currency, gameStatus.currency);
        Assert.Equal(8, gameStatus.spawnTime);

        gameStatus.ChangeCurrency(true, 100);
        Game.Play("call BeingSpawner UpgradeSpawnTime");
        // Adding 100 pays for the upgrade exactly, so currency returns to its earlier value; spawn
        // time halves from 8 to 4 and the cost rises from 100 to 10000.
        Assert.Equal(currency, gameStatus.currency);
        Assert.Equal(4, gameStatus.spawnTime);
        Assert.Equal(10000, gameStatus.spawnTimeUpgradeCost);
        Assert.Equal("4 > 2", Game.TextOf("SpawnTime"));
        Assert.Equal("10,000", Game.TextOf("SpawnTimeCost"));
    }
}
