// The engine's part for the scenes: builds the two scenes that the scripts name in C#, setting the
// serialized fields as a scene file would.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code: each builder wires a scene's objects to one another through their
/// fields.
/// </summary>
public static class Scenes
{
    // starts in the title, as the built game does
    public static void Open()
    {
        // The builders are keyed by the names the scripts pass to SceneManager.LoadScene, so these
        // keys must match those strings exactly.
        Engine.scenes["Start"] = BuildStart;
        Engine.scenes["Game"] = BuildGame;
        // LoadScene only records "Start" as the scene to load; the Frame after it builds the title
        // at once.
        SceneManager.LoadScene("Start");
        Engine.Frame();
    }

    // the title: its Start button calls SceneLoader.StartGame
    private static void BuildStart()
    {
        Make<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
        Make<SceneLoader>("SceneLoader");
    }

    private static void BuildGame()
    {
        // The camera sits at z -10; ChangeArea later moves only its x, 6 units a page.
        Make<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);

        GameStatus gameStatus = Make<GameStatus>("GameStatus");
        Set(gameStatus, "currencyText", Make<Text>("Currency"));
        Set(gameStatus, "statCostText", Make<Text>("StatCost"));
        // The order of these three texts is fixed: index 0, 1 and 2.
        Set(gameStatus, "statValueText", new[] { Make<Text>("StrengthValue"), Make<Text>("SpeedValue"), Make<Text>("LuckValue") });
        Set(gameStatus, "fire", Make<SpriteRenderer>("Fire").gameObject);
        SpriteRenderer flash = Make<SpriteRenderer>("Flash");
        // The flash starts fully transparent, with alpha 0.
        flash.color = new Color(1, 1, 1, 0);
        Set(gameStatus, "flash", flash.gameObject);

        Loading loading = Make<Loading>("Loading");
        Slider loadingBar = loading.gameObject.AddComponent<Slider>();
        // With maxValue 100, the Slider clamps anything written to its value to 0 through 100.
        loadingBar.maxValue = 100;
        Set(loading, "loadingBar", loadingBar);
        Set(gameStatus, "LoadingScreen", loading.gameObject);

        Make<SceneLoader>("SceneLoader");

        // a panel for each generation, shown once SpawnPanel reaches it
        GenInfoUI genInfoUI = Make<GenInfoUI>("GenInfo");
        // Eleven panels, one for each generation 0 to 10, the last being the one Evolver ends the
        // game on.
        GenInfoPanel[] panels = new GenInfoPanel[11];
        for (int i = 0; i < 11; i++)
        {
            panels[i] = Make<GenInfoPanel>("GenInfoPanel " + i);
            Set(panels[i], "index", i);
            foreach (string text in new[] { "GenNumber", "strengthValue", "speedValue", "luckValue" })
            {
                Set(panels[i], text, panels[i].gameObject.AddComponent<Text>());
            }
            // Inactive panels are skipped by FindObjectsOfType, so Show and lookups miss them
            // until they are activated.
            panels[i].gameObject.SetActive(false);
        }
        Set(genInfoUI, "genInfoPanel", panels);
        Set(genInfoUI, "genInfoCanvas", Make<Canvas>("GenInfoCanvas"));

        // button i buys generation i + 3; the cost texts are those of generations 0 to 9
        SpawnShopUI spawnShopUI = Make<SpawnShopUI>("SpawnShop");
        GameObject[] spawnGenButton = new GameObject[10];
        Text[] genCostText = new Text[10];
        for (int i = 0; i < 10; i++)
        {
            // For example, i = 0 makes "SpawnGen3Button" and the text "Gen0Cost".
            spawnGenButton[i] = new GameObject("SpawnGen" + (i + 3) + "Button");
            genCostText[i] = Make<Text>("Gen" + i + "Cost");
        }
        Set(spawnShopUI, "spawnGenButton", spawnGenButton);
        Set(spawnShopUI, "genCostText", genCostText);

        // the being prefab, with a blank placeholder for each of its seven sprites
        GameObject being = Engine.Asset("Being");
        // SetBeing looks up a SpriteRenderer on the being's own object, so it is added here.
        being.AddComponent<SpriteRenderer>();
        Sprite[] sprites = new Sprite[7];
        for (int i = 0; i < 7; i++)
        {
            sprites[i] = new Sprite { name = "Being" + i };
        }
        Set(being.AddComponent<Evolver>(), "sprites", sprites);
        Set(spawnShopUI, "being", being.GetComponent<Evolver>());

        Set(Make<Upgrade>("Upgrade"), "canvas", Make<Canvas>("UpgradeCanvas"));
        Make<UpgradesUI>("Upgrades");
        BeingSpawner beingSpawner = Make<BeingSpawner>("BeingSpawner");
        Set(beingSpawner, "spawnTimeText", Make<Text>("SpawnTime"));
        Set(beingSpawner, "spawnTimeCostText", Make<Text>("SpawnTimeCost"));
        // Two pages give page 0 or 1, so camera x is 0 or 6.
        Set(Make<ChangeArea>("ChangeArea"), "pageCount", 2);
    }

    /// <summary>
    /// Each call makes a new GameObject named for the component.
    /// </summary>
    private static T Make<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    private static void Set(Component target, string field, object value)
    {
        // Private fields are found too. A misspelled field name makes GetField return null, so
        // SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
