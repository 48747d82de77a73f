/*
 * Checks that game state survives a save and a reload of the game scene, that Escape and a timed
 * autosave both write the save file, and that a save file holding the wrong type is refused while
 * start values stay in place. The first test builds up state, saves, restarts the game scene and
 * compares each value; the second writes a foreign object to the save file before the game scene
 * loads.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ASavedGameContinuesAndAutosaveAndEscapeSave()
    {
        GameStatus gameStatus = Game.Start();
        gameStatus.ChangeCurrency(true, 1000);
        Game.Play("call SpawnShopUI BuyBeing 0", "call SpawnShopUI BuyBeing 0", "wait 0.1", "click Evolver 0",
            "call Upgrade UpgradeStrength", "call GameStatus UpgradeGenLuck", "call GameStatus Save");

        Game.Play("call SceneLoader StartGame", "wait 3");
        gameStatus = Object.FindObjectOfType<GameStatus>();
        // 1000 less 10 and 20 for the two beings and 100 for a stat upgrade, whose cost then reads
        // 10000.
        Assert.Equal(1000 - 10 - 20 - 100, gameStatus.currency);
        Assert.Equal(40, gameStatus.generationCost[0]);
        Assert.Equal(10000, gameStatus.statUpgradeCost);
        Assert.Equal(1, gameStatus.highestGeneration);
        Assert.Equal(new[] { 1, 0, 1 }, Enumerable.Range(0, 3).Select(i => gameStatus.GetGenStat(1, i)));
        Assert.Equal(new[] { 0, 1, -1 }, gameStatus.genSpriteIndex.Take(3));
        Assert.Equal(new[] { 1, 1, 0 }, gameStatus.beingsInGen.Take(3));
        // Two beings are restored, one each of generations 0 and 1, matching beingsInGen.
        Assert.Equal(new[] { 0, 1 }, Object.FindObjectsOfType<Evolver>().Select(e => e.generation).OrderBy(g => g));

        // Escape saves, then quits
        Game.Play("key Escape");
        Assert.True(Application.quitCalled);
        Assert.Equal(gameStatus.currency, SaveSystem.LoadData(gameStatus).currency);

        // the autosave, 30 s after the scene began
        Application.quitCalled = false;
        gameStatus.ChangeCurrency(true, 1000000);
        Game.Play("wait 28");
        float saved = SaveSystem.LoadData(gameStatus).currency;
        // The saved currency is at least the added million but no more than the current currency,
        // because currency can still rise after the autosave runs.
        Assert.InRange(saved, 1000000, gameStatus.currency);

        // Escape on the title has no game to save, and the last save stays
        Game.Play("call SceneLoader LoadStart", "key Escape");
        Assert.Equal(saved, SaveSystem.LoadData(gameStatus).currency);
    }

    [Fact]
    public void ASaveOfAnotherTypeIsRefused()
    {
        Game.Open();
        using (FileStream stream = new FileStream(Game.SaveFile, FileMode.Create))
        {
            // A List<int> is written in place of the game's data, so loading it must fail.
            new BinaryFormatter().Serialize(stream, new List<int> { 5 });
        }

        Game.Play("call SceneLoader StartGame", "wait 6");
        GameStatus gameStatus = Object.FindObjectOfType<GameStatus>();
        Assert.Throws<SerializationException>(() => gameStatus.Load());
        // After the refusal the fields keep start values: currency 0, stat upgrade cost 100, spawn
        // time 8.
        Assert.Equal(0, gameStatus.currency);
        Assert.Equal(100, gameStatus.statUpgradeCost);
        Assert.Equal(8, gameStatus.spawnTime);
    }
}
