/*
 * Holds the game's shared progress state (highest generation, per-generation stats, sprite
 * choices, being counts, currency and shop prices) and keeps the UI and the save file in step with
 * it. Start finds the other UI and spawner components and marks every sprite index as not yet
 * chosen. It then loads the save two seconds later and saves again every 30 seconds. A stat
 * upgrade spends currency, raises one stat of the highest generation, refreshes beings of that
 * generation and redraws the texts. Save refreshes the UI through UpdateAll and then serializes
 * this object through SaveSystem. Load copies the values back, replaces every being with ones
 * rebuilt from the saved counts, and reports its progress to the loading bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStatus : MonoBehaviour
{
    // this script assists with global variables and methods of altering global variables

    // local classes. Use them to call methods within them
    private GenInfoUI genInfoUI;
    private SpawnShopUI spawnShopUI;
    private BeingSpawner beingSpawner;
    private Loading loading;
    private ChangeArea changeArea;
    private SceneLoader sceneLoader;

    // generation and being variables
    [Header("Generation")]
    [SerializeField] public int highestGeneration = 0;
    /// <summary>
    /// Per-generation cache of the chosen sprite, for generations 0 to 10. The value -1 means not
    /// yet chosen, and getGenSpriteIndex fills an entry the first time it is asked.
    /// </summary>
    [SerializeField] public int[] genSpriteIndex = new int[11];
    /// <summary>
    /// How many beings of each generation exist. Load spawns exactly this many per generation, and
    /// UpdateBeingsInAllGens recounts them from the scene.
    /// </summary>
    [SerializeField] public int[] beingsInGen = new int[11];

    // shop variables
    [Header("Shop Components")]
    [SerializeField] public float currency;
    [SerializeField] Text currencyText;
    /// <summary>
    /// One price shared by the strength, speed and luck upgrades. Each purchase multiplies it by
    /// 100, so 100 becomes 10,000 and then 1,000,000.
    /// </summary>
    [SerializeField] public float statUpgradeCost = 100;
    /// <summary>
    /// Price of buying a being of each generation. ResetData and NewSave set entries 0 to 9 to 10
    /// times 10 to the power of the index.
    /// </summary>
    [SerializeField] public float[] generationCost = new float[11];
    [SerializeField] Text statCostText;
    /// <summary>
    /// Entries 0, 1 and 2 show strength, speed and luck in the form "current &gt; next".
    /// </summary>
    [SerializeField] Text[] statValueText = new Text[3];
    [SerializeField] public float spawnTimeUpgradeCost = 100;

    // other
    public int[,] generationStat = new int[11, 3];
    /// <summary>
    /// Spawn delay in seconds. This class only saves, loads and resets it, and the reset value is
    /// 8.
    /// </summary>
    [SerializeField] public float spawnTime = 8;
    [Header("Loading")]
    [SerializeField] GameObject LoadingScreen;
    [Header("Other")]
    [SerializeField] GameObject fire;
    [SerializeField] GameObject flash;

    // put methods to call after a scene is loaded in here
    private void Start()
    {
        print("Starting GameStatus");

        // Each lookup returns null when no such component is active in the scene, so the methods
        // that use these references need those components present.
        genInfoUI = FindObjectOfType<GenInfoUI>();
        spawnShopUI = FindObjectOfType<SpawnShopUI>();
        beingSpawner = FindObjectOfType<BeingSpawner>();
        loading = FindObjectOfType<Loading>();
        changeArea = FindObjectOfType<ChangeArea>();
        sceneLoader = FindObjectOfType<SceneLoader>();
        // Runs before loading, so every generation starts with no sprite chosen.
        setGenSpriteIndex();

        // Both coroutines run on this object, so they stop if it is disabled or destroyed.
        StartCoroutine(LoadAfterDelay());
        StartCoroutine(AutoSave());
    }

    private IEnumerator LoadAfterDelay()
    {
        yield return new WaitForSeconds(2);
        Load();
    }

    private IEnumerator AutoSave()
    {
        // This loop never exits, so a save happens every 30 seconds for as long as the coroutine
        // runs.
        while (true)
        {
            yield return new WaitForSeconds(30);
            Save();
        }
    }

    private void setGenSpriteIndex()
    {
        for (int i = 0; i < genSpriteIndex.Length; i++)
        {
            genSpriteIndex[i] = -1;
        }
    }

    // set and get the highest generation among all being in a scene
    public void setHighestGen(int gen)
    {
        highestGeneration = gen;

        // Reaching generation 11 closes the application; any other value refreshes the spawn
        // buttons for the new highest generation.
        if(highestGeneration == 11)
        {
            Application.Quit();
        }

        SetCurrentSpawnButtons();
    }

    public int getHighestGen()
    {
        return highestGeneration;
    }

    private void SetCurrentSpawnButtons()
    {
        // Buttons start at generation 3. With highestGeneration 5 the loop runs for 3 and 4 and
        // activates buttons 0 and 1; at 2 or below none are activated. Buttons turned on earlier
        // are never turned off here.
        if(highestGeneration > 2)
        {
            for(int i = 3; i < highestGeneration; i++)
            {
                spawnShopUI.ActivateGenButton(i - 3);
            }
        }
    }

    // change the value of a generation stat
    public void SetGenStat(int gen, int stat, int value)
    {
        // gen must be 0 to 10 and stat 0 to 2, or the array access throws
        // IndexOutOfRangeException.
        generationStat[gen, stat] = value;
    }

    public int GetGenStat(int gen, int stat)
    {
        return generationStat[gen, stat];
    }

    public int getGenSpriteIndex(int gen)
    {
        int index = 0;

        // A non-negative entry is a cached choice and is returned at once, so each generation's
        // sprite is chosen only once until a reset.
        if(genSpriteIndex[gen] >= 0)
        {
            return genSpriteIndex[gen];
        }

        float tempStat;
        string tempStatName;

        // Creates an array of the stat values and stat names
        float[] stat = new float[3];
        string[] statName = new string[3];
        statName[0] = "Strength";
        statName[1] = "Speed";
        statName[2] = "Luck";
        // The stats are copied as floats so they can be sorted together with their names without
        // disturbing generationStat.
        for (int k = 0; k < 3; k++)
        {
            stat[k] = generationStat[gen, k];
        }

        // performs bubble sort on stat and statName arrays
        for (int i = 0; i < 2; i++)
        {
            // Two passes over three values leave stat in ascending order, with statName moved in
            // step. The strict comparison keeps tied stats in their original order.
            for (int j = 0; j < 2 - i; j++)
            {
                if (stat[j] > stat[j + 1])
                {
                    tempStat = stat[j];
                    tempStatName = statName[j];
                    stat[j] = stat[j + 1];
                    statName[j] = statName[j + 1];
                    stat[j + 1] = tempStat;
                    statName[j + 1] = tempStatName;
                }
            }
        }

        // Example: strength 3, speed 1 and luck 0 sort to 0, 1, 3. Since 3 is more than twice 1,
        // the top stat alone decides the sprite, and Strength gives 1.
        if (stat[2] > stat[1] * 2)                              // No second stat (1 more than increasqe per level)
        {
            if (statName[2] == "Strength")
            {
                index = 1;
            }
            if (statName[2] == "Speed")
            {
                index = 3;
            }
            if (statName[2] == "Luck")
            {
                index = 5;
            }
        }
        else if (stat[2] <= stat[1] * 2 && stat[1] > stat[0])   // 2nd stat is greater than 3rd
        {
            // Example: strength 2, speed 2 and luck 0 sort to Luck, Strength, Speed. The top 2 is
            // not more than twice the middle 2, and 2 exceeds 0, so the Strength and Speed pair
            // gives 2. Each pair is tested in both orders because the sort decides which of the
            // two lands on top.
            if (((statName[2] == "Strength") && (statName[1] == "Speed")) || ((statName[1] == "Strength") && (statName[2] == "Speed")))
            {
                index = 2;
            }
            if (((statName[2] == "Speed") && (statName[1] == "Luck")) || ((statName[1] == "Speed") && (statName[2] == "Luck")))
            {
                index = 4;
            }
            if (((statName[2] == "Luck") && (statName[1] == "Strength")) || ((statName[1] == "Luck") && (statName[2] == "Strength")))
            {
                index = 6;
            }
        }
        else if (stat[2] <= stat[1] * 2 && stat[1] == stat[0])  // stat[1] if strength/speed/luck because stat[0] is not known
        {
            // This branch is reached when the two lower stats are equal, as with 1, 1, 2 or all
            // zero, and it gives sprite 0. The three branches cover every case because sorting
            // never leaves stat[1] below stat[0].
            index = 0;
        }

        // The choice is cached and saved at once, which also runs UpdateAll, so it survives a
        // restart.
        genSpriteIndex[gen] = index;
        print("Sprite = " + index);

        Save();
        return index;
    }

    // change the currency amount
    public void ChangeCurrency(bool add, float value)
    {
        // true adds the value and false subtracts it. The balance is not checked here; the upgrade
        // and purchase methods compare it with the price before calling.
        if (add == true)
        {
            currency += value;
        }
        else if (add == false)
        {
            currency -= value;
        }

        UpdateCurrencyText();
    }

    private void UpdateCurrencyText()
    {
        currencyText.text = ConvertTextNumber(currency);
    }

    // Changes a number into a readable formate with M, B, T or Q next to it
    public string ConvertTextNumber(float textNum)
    {
        string displayText = "";

        // Thresholds are checked from largest down. For example, 2,500,000 is divided down to 2.5
        // and printed with the "n" format and an M suffix, while anything under a million prints
        // as a whole number with group separators.
        if (textNum >= 1E+15f)
        {
            displayText = (textNum / (1E+15f)).ToString("n") + " Q";
        }
        else if (textNum >= 1E+12f)
        {
            displayText = (textNum / (1E+12f)).ToString("n") + " T";
        }
        else if (textNum >= 1E+09f)
        {
            displayText = (textNum / (1E+09f)).ToString("n") + " B";
        }
        else if (textNum >= 1E+06f)
        {
            displayText = (textNum / (1E+06f)).ToString("n") + " M";
        }
        else
        {
            displayText = textNum.ToString("n0");
        }

        return displayText;
    }

    public float GetCurrency()
    {
        return currency;
    }

    public void UpgradeGenStrength()
    {
        // The balance must be strictly greater than the price, so a balance of exactly 100 cannot
        // buy an upgrade that costs 100.
        if(currency > statUpgradeCost)
        {
            ChangeCurrency(false, statUpgradeCost);

            // The upgrade always applies to the highest generation, so lower generations keep
            // their stats.
            SetGenStat(highestGeneration, 0, GetGenStat(highestGeneration, 0) + 1);
            statUpgradeCost *= 100;
            // Beings of that generation already on screen take the new stat before the texts are
            // redrawn with the raised price.
            UpdateHighestGenBeings();
            UpdateAllText();
        }
    }

    private void UpdateStrengthText()
    {
        // Shows the current value and the value one more upgrade would give, such as "2 > 3". All
        // three stat texts write the same statCostText.
        statValueText[0].text = GetGenStat(highestGeneration, 0).ToString() + " > " + (GetGenStat(highestGeneration, 0) + 1).ToString();
        statCostText.text = ConvertTextNumber(statUpgradeCost);
    }

    public void UpgradeGenSpeed()
    {
        if (currency > statUpgradeCost)
        {
            ChangeCurrency(false, statUpgradeCost);

            SetGenStat(highestGeneration, 1, GetGenStat(highestGeneration, 1) + 1);
            statUpgradeCost *= 100;
            UpdateHighestGenBeings();
            UpdateAllText();
        }
    }

    private void UpdateSpeedText()
    {
        statValueText[1].text = GetGenStat(highestGeneration, 1).ToString() + " > " + (GetGenStat(highestGeneration, 1) + 1).ToString();
        statCostText.text = ConvertTextNumber(statUpgradeCost);
    }

    public void UpgradeGenLuck()
    {
        if (currency > statUpgradeCost)
        {
            ChangeCurrency(false, statUpgradeCost);

            SetGenStat(highestGeneration, 2, GetGenStat(highestGeneration, 2) + 1);
            statUpgradeCost *= 100;
            UpdateHighestGenBeings();
            UpdateAllText();
        }
    }

    private void UpdateLuckText()
    {
        statValueText[2].text = GetGenStat(highestGeneration, 2).ToString() + " > " + (GetGenStat(highestGeneration, 2) + 1).ToString();
        statCostText.text = ConvertTextNumber(statUpgradeCost);
    }

    private void UpdateHighestGenBeings()
    {
        // run through each being
        Evolver[] evolvers = FindObjectsOfType<Evolver>();
        // RespawnPanels runs once for each matching being, refreshing every panel each time.
        foreach(Evolver evolver in evolvers)
        {
            // check to make sure that their generation is the highest gen
            if(evolver.GetGen() == highestGeneration)
            {
                // update their stats
                evolver.SetBeing(highestGeneration);
                // update the text for their info
                genInfoUI.RespawnPanels();
            }
        }
    }

    public void UpdateAllText()
    {
        UpdateStrengthText();
        UpdateSpeedText();
        UpdateLuckText();
        UpdateCurrencyText();
    }

    // saves game
    public void Save()
    {
        // UpdateAll runs first so the UI matches the state being written. SaveSystem reads the
        // fields through GameData.
        UpdateAll();
        SaveSystem.SaveData(this);
    }

    // loads a game. resets values if there were no files to load in
    public void Load()
    {
        // When no file exists, LoadData calls NewSave, which writes a fresh save and calls Load
        // again. That inner Load succeeds, and this outer call then receives null and stops here.
        GameData gameData = SaveSystem.LoadData(this);

        // stops if load failed
        if (gameData == null)
        {
            Debug.Log("Load Failed");
            return;
        }

        // sets loading bar
        loading.SetLoadingValue(10);

        // loads gen data
        highestGeneration = gameData.highestGeneration;
        loading.SetLoadingValue(20);
        print("Highest Gen set to " + gameData.highestGeneration + "/" + highestGeneration);

        // loads currency data
        currency = gameData.currency;
        loading.SetLoadingValue(30);

        // loads shop upgrade data
        statUpgradeCost = gameData.statUpCost;
        loading.SetLoadingValue(40);

        // loads spawn delay data
        spawnTimeUpgradeCost = gameData.spawnTimeUpgradeCost;
        loading.SetLoadingValue(50);
        spawnTime = gameData.spawnTime;
        loading.SetLoadingValue(60);

        // loads sprite index data
        for (int i = 0; i <= highestGeneration; i++)
        {
            // Only generations up to highestGeneration are copied. Higher entries keep whatever
            // values are already in memory.
            generationCost[i] = gameData.genCost[i];
            genSpriteIndex[i] = gameData.generationSpriteIndex[i];
            generationStat[i, 0] = gameData.generationStrength[i];
            generationStat[i, 1] = gameData.generationSpeed[i];
            generationStat[i, 2] = gameData.generationLuck[i];
            beingsInGen[i] = gameData.beingsInGen[i];
        }
        loading.SetLoadingValue(70);

        // Existing beings are removed before the saved counts are spawned, so loading twice does
        // not double the population.
        DeleteAllBeings();
        loading.SetLoadingValue(80);
        SpawnAllBeings();
        loading.SetLoadingValue(90);

        // updates data
        UpdateAll();
        loading.SetLoadingValue(100);
    }

    // resets values
    public void ResetData()
    {
        print("Ressetting Data");
        // generations
        highestGeneration = 0;
        print("Reset 1");

        // shop start values
        currency = 0;
        print("Reset 2");
        statUpgradeCost = 100;
        print("Reset 3");
        spawnTimeUpgradeCost = 100;
        print("Reset 4");
        spawnTime = 8;
        print("Reset 5");

        // All 11 generations are cleared, but the cost formula only runs for 0 to 9. Generation 0
        // costs 10, generation 3 costs 10,000, and entry 10 is left unchanged.
        for (int i = 0; i < 11; i++)
        {
            genSpriteIndex[i] = -1;
            generationStat[i,0] = 0;
            generationStat[i, 1] = 0;
            generationStat[i, 2] = 0;
            beingsInGen[i] = 0;

            if (i < 10)
            {
                generationCost[i] = Mathf.Pow(10, i) * 10; // resets gen cost to new values
            }

            print("Reset 5." + i);
        }
        print("Reset 6");

        // saws new reset values
        print("Saving Reset Data");
        // The reset is saved before the Start scene loads, so the next Load reads the reset
        // values.
        Save();

        print("Loadiong Start Scene");
        sceneLoader.LoadStart();
    }

    /// <summary>
    /// Performs the same reset as ResetData but reports steps 1 to 6 to the loading bar. It then
    /// saves and loads in place instead of changing scene.
    /// </summary>
    public void NewSave()
    {
        print("Ressetting Data");

        // generations
        highestGeneration = 0;
        loading.SetLoadingValue(1);
        print("Reset 1");

        // shop start values
        currency = 0;
        loading.SetLoadingValue(2);
        print("Reset 2");
        statUpgradeCost = 100;
        loading.SetLoadingValue(3);
        print("Reset 3");
        spawnTimeUpgradeCost = 100;
        loading.SetLoadingValue(4);
        print("Reset 4");
        spawnTime = 8;
        loading.SetLoadingValue(5);
        print("Reset 5");

        for (int i = 0; i < 11; i++)
        {
            genSpriteIndex[i] = -1;
            generationStat[i, 0] = 0;
            generationStat[i, 1] = 0;
            generationStat[i, 2] = 0;
            beingsInGen[i] = 0;

            if (i < 10)
            {
                generationCost[i] = Mathf.Pow(10, i) * 10; // resets gen cost to new values
            }

            print("Reset 5." + i);
        }
        loading.SetLoadingValue(6);
        print("Reset 6");

        // saves new reset values
        print("Saving Reset Data");
        Save();
        // Load now finds the file just written, so it rebuilds the beings and the UI from the
        // reset values.
        Load();
    }

    // Deletes save data file
    public void Delete()
    {
        // Only the file is removed. The in-memory state is kept and the UI is redrawn from it, so
        // the next Save, including the 30-second autosave, writes the file again.
        SaveSystem.DeleteData();
        UpdateAll();
    }

    // deletes all beings
    private void DeleteAllBeings()
    {
        // Destroy takes effect at the end of the frame, so these objects can still be found until
        // then.
        Evolver[] evolvers = FindObjectsOfType<Evolver>();
        foreach (Evolver evolver in evolvers)
        {
            Destroy(evolver.gameObject);
        }
    }

    // spawns all beings based on the number of each
    private void SpawnAllBeings()
    {
        for (int i = 0; i <= highestGeneration; i++)
        {
            // Each spawn goes through SpawnShopUI.SpawnBeing, which places the being at a random
            // point without charging currency.
            for (int j = 0; j < beingsInGen[i]; j++)
            {
                print("Spawning");
                spawnShopUI.SpawnBeing(i);
            }
        }
    }

    // fixes text to fit with the correct state - should run ater everything is loaded
    private void UpdateAll()
    {
        print("Updating All Text");
        UpdateAllText();
        print("Update All Check");
        // The bound is exclusive: with highestGeneration 3, panels and cost texts are shown for
        // generations 0 to 2.
        for (int i = 0; i < highestGeneration; i++)
        {
            genInfoUI.SpawnPanel(i);
            spawnShopUI.UpdateCostText(i);
        }
        beingSpawner.UpdateSpawnText();
        SetCurrentSpawnButtons();
        print("Done Updating All");
    }

    public void UpdateBeingsInAllGens()
    {
        // Counts are zeroed and rebuilt only up to highestGeneration, so beings of a higher
        // generation are not counted.
        for (int i = 0; i <= highestGeneration; i++)
        {
            beingsInGen[i] = 0;
        }

        for (int i = 0; i <= highestGeneration; i++)
        {
            Evolver[] evolvers = FindObjectsOfType<Evolver>();
            foreach (Evolver evolver in evolvers)
            {
                if (evolver.generation == i)
                {
                    beingsInGen[i]++;
                }
            }
        }
    }

    public void EndGame()
    {
        // The coroutine runs on this object across frames until it resets the data and quits.
        StartCoroutine(EndGameC());
    }

    public IEnumerator EndGameC()
    {
        print("Ending Game_");

        float increase = 0.1f;
        
        // Scale grows by 0.1 per second on x and y. Starting from x = 1, reaching 5 takes about 40
        // seconds.
        while (fire.transform.localScale.x < 5)
        {
            fire.transform.localScale = fire.transform.localScale + new Vector3(increase, increase, 0) * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Alpha rises by 1 per second, so the flash goes from clear to opaque in about a second.
        // The colour is forced to white on every step.
        while (flash.GetComponent<SpriteRenderer>().color.a < 1)
        {
            flash.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, flash.GetComponent<SpriteRenderer>().color.a + (1 * Time.deltaTime));
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1f);

        // ResetData saves the cleared state and loads the Start scene before the quit request is
        // made.
        ResetData();
        Application.Quit();
    }
}
