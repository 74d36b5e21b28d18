/*
 * Persistent singleton that loads the main game scene on start and on restart, keeps the best
 * score across scene loads, and shortens the spawn interval as play time grows so SpawnerManager
 * picks up the new delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [Header("Managers")]
    [SerializeField] private SceneLoadManager _sceneLoadManager;

    [Header("Score")]
    public int maxScore;

    [Header("SpawnerManager")]
    public float startSpawnTime;
    public float currentTime;

    public static GameManager instance;

    public SceneLoadManager SceneLoadManager { get { return _sceneLoadManager; } }

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        _sceneLoadManager.LoadScene("MainGame");
    }

    private void Update()
    {
        // Time.deltaTime is zero while MenuManager pauses with timeScale 0, so this clock only
        // advances during play.
        currentTime += Time.deltaTime; //Starting at easy :)))

        // For example, at 45 seconds the second branch gives 1; past 90 seconds the interval drops
        // to 0.5.
        if(currentTime < 20)
        {
            startSpawnTime = 2f;
        }else if(currentTime >= 20 && currentTime < 90)
        {
            startSpawnTime = 1f;
        }
        else
        {
            startSpawnTime = .5f;
        }
    }

    public void RestartGame()
    {
        _sceneLoadManager.LoadScene("MainGame");
    }
}
