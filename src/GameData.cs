// the values a save file holds. Only ints, floats and their arrays, so SaveSystem's binder lets them back in
[System.Serializable]
public class GameData
{
    /// <summary>
    /// Each value is copied when the constructor runs, so a GameData is a snapshot and later
    /// changes to GameStatus do not reach it.
    /// </summary>
    public int highestGeneration;
    public float currency;
    /// <summary>
    /// GameStatus names this statUpgradeCost, and it names genCost generationCost, so the names do
    /// not match one for one.
    /// </summary>
    public float statUpCost;
    public float spawnTimeUpgradeCost;
    public float spawnTime;

    // one entry per generation
    public float[] genCost = new float[11];
    /// <summary>
    /// The constructor writes indices 0 to 10 into each array, so every GameStatus array it reads
    /// needs at least 11 entries.
    /// </summary>
    public int[] generationSpriteIndex = new int[11];
    public int[] generationStrength = new int[11];
    public int[] generationSpeed = new int[11];
    public int[] generationLuck = new int[11];
    public int[] beingsInGen = new int[11];

    public GameData(GameStatus gameStatus)
    {
        highestGeneration = gameStatus.highestGeneration;
        currency = gameStatus.currency;
        statUpCost = gameStatus.statUpgradeCost;
        spawnTimeUpgradeCost = gameStatus.spawnTimeUpgradeCost;
        spawnTime = gameStatus.spawnTime;

        for (int i = 0; i < 11; i++)
        {
            genCost[i] = gameStatus.generationCost[i];
            generationSpriteIndex[i] = gameStatus.genSpriteIndex[i];
            // The second index of generationStat picks the stat: 0 strength, 1 speed, 2 luck, the
            // same order Evolver uses for its stats.
            generationStrength[i] = gameStatus.generationStat[i, 0];
            generationSpeed[i] = gameStatus.generationStat[i, 1];
            generationLuck[i] = gameStatus.generationStat[i, 2];
            beingsInGen[i] = gameStatus.beingsInGen[i];
        }
    }
}
