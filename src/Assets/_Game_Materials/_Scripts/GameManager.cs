/*
 * Singleton that runs the round loop: a Buy phase that shows the play button, then a WaveSpawn
 * phase whose coroutine spawns enemies at each start node. It counts live enemies, which leave
 * through EnemyDeath (money reward) or BaseDamage (lost lives). WaveChecker returns the game to
 * Buy once that count is zero and spawning has finished. It also holds the money and lives shown
 * in the UI, plus static flags that other scripts read.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public enum GameState
    {
        Buy,
        WaveSpawn,
        Wave,
        Win,
        Loss
    }

    /// <summary>
    /// Shared with UIScript and ModelTower. It is false while a placement model is out, so UIScript
    /// will not create a second one.
    /// </summary>
    public static bool canGetModelTower = true;

    public static GameState gameState;

    public int Health = 100;
    public int Money = 1000;

    public GameObject PlayButton;
    public GameObject EnemyToSpawn;
    public TextMeshProUGUI LivesText;
    public TextMeshProUGUI MoneyText;

    public bool isAutoRunEnabled;

    public static GameManager Instance { get; private set; }

    [SerializeField] public GameSpaceNode[] StartNodes;

    IEnumerator waveSpawnerCoroutine;
    private int waveCount;
    private int enemyCount;
    private bool enemySpawning = false;

    private void Awake()
    {
        // A newer instance destroys the old instance's object and takes its place, so the most
        // recently awakened manager wins.
        if(Instance == null)
        {
            Instance = this;
        }

        else if(Instance != this)
        {
            Destroy(Instance.gameObject);
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        Application.targetFrameRate = 60;
        canGetModelTower = true;
        isAutoRunEnabled = false;

        ChangeGameState(GameState.Buy);

        foreach(GameSpaceNode n in StartNodes)
        {
            // Numbers each path from 1 along its NextNode chain.
            n.MyNode.ID = 1;
            n.MyNode.UpdateID();
        }
    }

    private void Update()
    {
        LivesText.text = "Lives: " + Health;
        MoneyText.text = "Money: " + Money;

        if (isAutoRunEnabled && gameState == GameState.Buy)
        {
            ChangeGameState(GameState.WaveSpawn);
        }
    }

    public void ChangeGameState(GameState newState)
    {
        gameState = newState;

        switch(gameState)
        {
            case GameState.Buy:
                PlayButton.SetActive(true);
                break;

            case GameState.WaveSpawn:
                PlayButton.SetActive(false);
                waveSpawnerCoroutine = SpawnWave();
                StartCoroutine(waveSpawnerCoroutine);
                break;
        }
    }

    IEnumerator SpawnWave()
    {
        waveCount++;
        enemySpawning = true;
        // Each start node gets waveCount * 3 enemies in turn, 0.6 s apart. Wave 2 with two start
        // nodes spawns 12 enemies over about 7.2 seconds.
        int idealEnemyCount = waveCount * 3;

        foreach (GameSpaceNode n in StartNodes)
        {
            for (int i = 0; i < idealEnemyCount; i++)
            {
                SpawnEnemy(n);
                yield return new WaitForSeconds(0.6f);
            }
        }

        enemySpawning = false;
        WaveChecker();
        yield return null;

    }

    private void SpawnEnemy(GameSpaceNode n)
    {
        enemyCount++;
        GameObject enemyObject = Instantiate(EnemyToSpawn, n.MyNode.nodePosition, Quaternion.identity);
        Enemy enemy = enemyObject.GetComponent<Enemy>();
        enemy.EnemySpawn(n);
    }

    public void EnemyDeath(int money)
    {
        enemyCount--;
        MoneyEdit(money);
        WaveChecker();
    }

    public void MoneyEdit(int money)
    {
        Money += money;
    }

    public void BaseDamage(int damage)
    {
        enemyCount--;
        WaveChecker();
        Health -= damage;
    }
    
    public void WaveChecker()
    {
        // The enemySpawning check stops a field that is empty mid-wave from ending the wave early.
        if(enemyCount <= 0 && !enemySpawning)
        {
            enemyCount = 0;
            ChangeGameState(GameState.Buy);
        }
    }

}
