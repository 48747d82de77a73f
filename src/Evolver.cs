using System.Collections;
using UnityEngine;

public class Evolver : MonoBehaviour
{
    // a being: it drops currency by its generation's stats and evolves when clicked
    private GameStatus gameStatus;
    private Upgrade upgrade;

    public int generation;
    [SerializeField] private Sprite[] sprites = new Sprite[7];
    private int[] stats = new int[3];

    // runs at Instantiate, before SpawnShopUI calls SpawnBeing
    private void Awake()
    {
        gameStatus = FindObjectOfType<GameStatus>();
        upgrade = FindObjectOfType<Upgrade>();
    }

    private void Start()
    {
        gameStatus.UpdateBeingsInAllGens();
        StartCoroutine(Drop());
    }

    public int GetGen()
    {
        return generation;
    }

    public void SpawnBeing(int gen)
    {
        SetBeing(gen);
    }

    // takes the generation's stats and sprite
    public void SetBeing(int gen)
    {
        generation = gen;
        for (int i = 0; i < 3; i++)
        {
            stats[i] = gameStatus.GetGenStat(gen, i);
        }
        GetComponent<SpriteRenderer>().sprite = sprites[gameStatus.getGenSpriteIndex(gen)];
    }

    /// <summary>
    /// Drops 4^strength currency 4^speed/4 times a second, and a (5+luck)% chance makes a drop
    /// 8^(luck+1) times as much, as GenInfoPanel states.
    /// </summary>
    private IEnumerator Drop()
    {
        while (true)
        {
            yield return new WaitForSeconds(4 / Mathf.Pow(4, stats[1]));

            float drop = Mathf.Pow(4, stats[0]);
            if (Random.Range(0f, 100f) < 5 + stats[2])
            {
                drop *= Mathf.Pow(8, stats[2] + 1);
            }
            gameStatus.ChangeCurrency(true, drop);
        }
    }

    // opens the evolve menu for this being
    private void OnMouseDown()
    {
        upgrade.UpgradeGeneration(gameObject);
    }

    /// <summary>
    /// Evolves to the next generation. A new generation gets this one's stats plus one in the chosen
    /// stat; a being of the last generation (10) ends the game instead.
    /// </summary>
    public void IncreaseStat(bool strength, bool speed, bool luck)
    {
        if (generation == 10)
        {
            gameStatus.EndGame();
            return;
        }

        if (generation + 1 > gameStatus.getHighestGen())
        {
            bool[] chosen = { strength, speed, luck };
            for (int i = 0; i < 3; i++)
            {
                gameStatus.SetGenStat(generation + 1, i, gameStatus.GetGenStat(generation, i) + (chosen[i] ? 1 : 0));
            }
            gameStatus.setHighestGen(generation + 1);
        }

        SetBeing(generation + 1);
    }
}
