/*
 * Counts down a timer, and each time it reaches zero spawns a random prefab at a random spawn
 * point. It then reloads the timer from GameManager's current interval.
 */
using UnityEngine;

public class SpawnerManager : MonoBehaviour
{
    [Header("Spawners")]
    [SerializeField] private Transform[] _spawners;

    [Header("Prefab")]
    [SerializeField] private GameObject[] _prefabs;

    [Header("Timer")]
    public float timeBetweenSpawn;

    void Start()
    {
        timeBetweenSpawn = GameManager.instance.startSpawnTime;
    }

    void Update()
    {

        timeBetweenSpawn -= Time.deltaTime;

        if (timeBetweenSpawn <= 0)
        {
            SpawnObject();
            timeBetweenSpawn = GameManager.instance.startSpawnTime;
        }
    }

    public void SpawnObject()
    {
        // Integer Random.Range excludes the upper bound, e.g. three spawners give index 0, 1 or 2.
        int randomSpawn = Random.Range(0, _spawners.Length);
        int randomPrefab = Random.Range(0, _prefabs.Length);

        Instantiate(_prefabs[randomPrefab], _spawners[randomSpawn].position, transform.rotation);
    }
}
