/*
 * Shows one generation's stats as the effect they have in play. CollectPanelInfo runs on Awake and
 * again whenever GenInfoUI refreshes its panels. It reads the generation's three stats from
 * GameStatus and writes formatted strength, speed and luck texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenInfoPanel : MonoBehaviour
{
    private GenInfoUI genInfoUI;
    private GameStatus gameStatus;

    [SerializeField] private Text GenNumber;
    [SerializeField] private Text strengthValue;
    [SerializeField] private Text speedValue;
    [SerializeField] private Text luckValue;

    /// <summary>
    /// The generation this panel shows, set in the Inspector. It indexes GameStatus.generationStat.
    /// </summary>
    [SerializeField] private int index;
    private float[] stats = new float[3];

    private void Awake()
    {
        CollectPanelInfo();
    }

    public void CollectPanelInfo()
    {
        genInfoUI = FindObjectOfType<GenInfoUI>();
        // Because Awake calls this method, a GameStatus must already exist in the scene when the
        // panel wakes.
        gameStatus = FindObjectOfType<GameStatus>();

        GenNumber.text = "Gen #" + index.ToString();

        stats[0] = gameStatus.generationStat[index, 0];
        stats[1] = gameStatus.generationStat[index, 1];
        stats[2] = gameStatus.generationStat[index, 2];

        ApplyStats();
    }

    private void ApplyStats()
    {
        // Example: strength 2 gives 16 per drop, speed 0 gives 0.25 drops per second, and luck 1
        // gives a 6% chance for a 64x multiplier.
        float strengthNum = Mathf.Pow(4, stats[0]);
        float speedNum = Mathf.Pow(4, stats[1]) / 4;
        float luckNum = 5 + stats[2];
        float luckMultiplier = Mathf.Pow(8, stats[2] + 1);

        strengthValue.text = gameStatus.ConvertTextNumber(strengthNum) + " per drop";
        speedValue.text = gameStatus.ConvertTextNumber(speedNum) + " drops per second";
        luckValue.text = gameStatus.ConvertTextNumber(luckNum) + "% chance for " + gameStatus.ConvertTextNumber(luckMultiplier) + "x multiplier";
    }
}
