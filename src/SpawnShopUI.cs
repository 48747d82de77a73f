using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnShopUI : MonoBehaviour
{
    [SerializeField] private GameObject[] spawnGenButton = new GameObject[10];
    [SerializeField] private Text[] genCostText = new Text[10];

    [Header("Spawn Parameters")]
    [SerializeField] float xSpawnMin = -2;
    [SerializeField] float xSpawnMax = 2;
    [SerializeField] float ySpawnMin = -3;
    [SerializeField] float ySpawnMax = 3;

    [SerializeField] private Evolver being;
    SpawnShopUI spawnShopUI;
    private GameStatus gameStatus;

    // shop menu
    private float[] yPosition = new float[2];
    private int posIndex;  // which posintion the shop is in

    // Start is called before the first frame update
    void Start()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        spawnShopUI = FindObjectOfType<SpawnShopUI>();
        yPosition[0] = -10;
        yPosition[1] = 0;
        transform.position = new Vector2(transform.position.x, yPosition[0]);

        // need to do this so as to not have thousands of buttons
        for(int i = 0; i < 10; i++)
        {
            spawnGenButton[i].SetActive(false);
        }


        // Overwrites any generation costs already loaded with the base costs, so the order against
        // Load matters.
        for (int i = 0; i < 10; i++)
        {
            gameStatus.generationCost[i] = Mathf.Pow(10, i) * 10;
            UpdateCostText(i);
        }
    }

    public void ToggleUI()
    {
        // a slide still under way stops, so only the latest toggle moves the panel
        StopAllCoroutines();
        StartCoroutine(ToggleMenu());
    }

    private IEnumerator ToggleMenu()
    {
        if (posIndex == 0)
        {
            posIndex = 1;
        }
        else
        {
            posIndex = 0;
        }
        Vector3 targetPos = new Vector2(transform.position.x, yPosition[posIndex]);
        float speed = Mathf.Pow(Vector2.Distance(transform.position, targetPos), 2) + .1f;

        while (transform.position != targetPos)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);
            yield return new WaitForSeconds(.01f);
        }
    }

    public void BuyBeing(int gen)
    {
        // Needs strictly more currency than the price. Every purchase doubles that generation's
        // price.
        if(gameStatus.GetCurrency() > gameStatus.generationCost[gen])
        {
            gameStatus.ChangeCurrency(false, gameStatus.generationCost[gen]);
            SpawnBeing(gen);
            IncreaseCost(gen);
            UpdateCostText(gen);
        }
    }

    public void SpawnBeing(int gen)
    {
        // spawn being
        Evolver newBeing = Instantiate(spawnShopUI.being, new Vector2(Random.Range(xSpawnMin, xSpawnMax), Random.Range(ySpawnMin, ySpawnMax)), Quaternion.identity);
        // change the gneration to the one bought
        newBeing.SpawnBeing(gen);
    }

    private void IncreaseCost(int gen)
    {
        gameStatus.generationCost[gen] *= 2;
    }

    public void UpdateCostText(int gen)
    {
        // changes numbet to readable number
        genCostText[gen].text = gameStatus.ConvertTextNumber(gameStatus.generationCost[gen]);
    }

    public void ActivateGenButton(int gen)
    {
        // activate lowest generation (the new one) available
        spawnGenButton[gen].SetActive(true);
    }
}
