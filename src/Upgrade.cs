/*
 * Opens an upgrade menu for one chosen being and applies a single stat increase to it.
 * UpgradeGeneration must run first to record the being and show the menu. Each button then hides
 * the menu, calls IncreaseStat with one flag set, and has GameStatus recount beings per
 * generation.
 */
using UnityEngine;

public class Upgrade : MonoBehaviour
{
    private Evolver evolver;
    [SerializeField] private Canvas canvas;
    private GameStatus gameStatus;

    // Start is called before the first frame update
    void Start()
    {
        // Until UpgradeGeneration runs, the target is whichever Evolver the search finds, or null
        // if there is none.
        evolver = FindObjectOfType<Evolver>();
        gameStatus = FindObjectOfType<GameStatus>();
        canvas.gameObject.SetActive(false);
    }

    public void UpgradeGeneration(GameObject evolverGameObject)
    {
        evolver = evolverGameObject.GetComponent<Evolver>();
        canvas.gameObject.SetActive(true);
    }

    public void UpgradeStrength()
    {
        CloseMenu();
        evolver.IncreaseStat(true, false, false);
        Finish();
    }

    public void UpgradeSpeed()
    {
        CloseMenu();
        evolver.IncreaseStat(false, true, false);
        Finish();
    }

    public void UpgradeLuck()
    {
        CloseMenu();
        evolver.IncreaseStat(false, false, true);
        Finish();
    }

    public void CloseMenu()
    {
        canvas.gameObject.SetActive(false);
    }

    private void Finish()
    {
        gameStatus.UpdateBeingsInAllGens();
    }
}
