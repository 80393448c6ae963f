/*
 * Keeps spawning enemies at random points with x in -5..5 and y in -6..6. Start launches one
 * self-restarting coroutine per prefab, three on the short interval and two on the long one. Each
 * waits its interval, instantiates its prefab, plays the shared spawn sound and starts a fresh
 * copy of itself, so the chains run independently and in parallel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    [SerializeField] private GameObject swarmerPrefab;
    [SerializeField] private float swarmerInterval = 4;

    [SerializeField] private GameObject bigSwarmerPrefab;
    [SerializeField] private float bigSwarmerInterval = 10;

    [SerializeField] private GameObject evilflb;

    [SerializeField] private GameObject ss;

    [SerializeField] private GameObject sy;

    [SerializeField] private GameObject z;

    public AudioSource spawn;
    

    void Start()
    {

        
        StartCoroutine(spawnEnemy(swarmerInterval, ss));
        StartCoroutine(spawnEnemy(swarmerInterval, sy));




        StartCoroutine(spawnEnemy(swarmerInterval, swarmerPrefab));

        StartCoroutine(spawnEnemy(bigSwarmerInterval, bigSwarmerPrefab));
        StartCoroutine(spawnEnemy(bigSwarmerInterval, z));
    }

    /// <summary>
    /// The repeat is built from StartCoroutine calls rather than a loop, so each wait-spawn cycle
    /// is a new coroutine owned by this component, and all of them stop when its GameObject is
    /// disabled or destroyed.
    /// </summary>
    private IEnumerator spawnEnemy(float interval, GameObject enemy)
    {
        yield return new WaitForSeconds(interval);
        Instantiate(enemy, new Vector3(Random.Range(-5f, 5f), Random.Range(-6f, 6f), 0), Quaternion.identity);
        spawn.Play();
        StartCoroutine(spawnEnemy(interval, enemy));
        
    }
    private IEnumerator spawnEnemy2(float interval, GameObject ss)
    {
        yield return new WaitForSeconds(interval);
        Instantiate(ss, new Vector3(Random.Range(-5f, 5f), Random.Range(-6f, 6f), 0), Quaternion.identity);
        spawn.Play();
        StartCoroutine(spawnEnemy(interval, ss));
       
    }

    /// <summary>
    /// The restart passes the bigSwarmerInterval field rather than the interval argument, so every
    /// cycle after the first uses the serialized value.
    /// </summary>
    private IEnumerator bige(float interval, GameObject bigSwarmerPrefab)
    {
        yield return new WaitForSeconds(interval);
        Instantiate(bigSwarmerPrefab, new Vector3(Random.Range(-5f, 5f), Random.Range(-6f, 6f), 0), Quaternion.identity);
        spawn.Play();
        StartCoroutine(spawnEnemy(bigSwarmerInterval, bigSwarmerPrefab));

        
    }

    private IEnumerator spawnEne(float interval, GameObject sy)
    {
        yield return new WaitForSeconds(interval);
        Instantiate(sy, new Vector3(Random.Range(-5f, 5f), Random.Range(-6f, 6f), 0), Quaternion.identity);
        spawn.Play();
        StartCoroutine(spawnEnemy(interval, sy));

    }
}
