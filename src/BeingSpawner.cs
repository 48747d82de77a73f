using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BeingSpawner : MonoBehaviour
{
    private GameStatus gameStatus;
    private SpawnShopUI spawnShopUI;

    [SerializeField] Text spawnTimeText;
    [SerializeField] Text spawnTimeCostText;

    private void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        spawnShopUI = FindObjectOfType<SpawnShopUI>();
        StartCoroutine(SpawnBeings());
    }

    // spawns a generation 0 being every spawnTime seconds, read anew after each one
    private IEnumerator SpawnBeings()
    {
        while (true)
        {
            yield return new WaitForSeconds(gameStatus.spawnTime);
            spawnShopUI.SpawnBeing(0);
        }
    }

    public void UpgradeSpawnTime()
    {
        // Needs strictly more currency than the cost. Each upgrade halves the spawn time and
        // multiplies the cost by 100.
        if (gameStatus.currency > gameStatus.spawnTimeUpgradeCost)
        {
            gameStatus.ChangeCurrency(false, gameStatus.spawnTimeUpgradeCost);
            gameStatus.spawnTime /= 2;
            gameStatus.spawnTimeUpgradeCost *= 100;
            UpdateSpawnText();
        }
    }

    public void UpdateSpawnText()
    {
        spawnTimeText.text = gameStatus.spawnTime.ToString() + " > " + (gameStatus.spawnTime / 2).ToString();
        spawnTimeCostText.text = gameStatus.ConvertTextNumber(gameStatus.spawnTimeUpgradeCost);
    }
}
