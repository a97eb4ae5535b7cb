/*
 * Clones car at a random spawn point's position and rotation every spawnTime seconds, starting one
 * interval after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class CarSpawn : MonoBehaviour
{
    public GameObject car;
    public Transform[] spawnPoints;
    public float spawnTime = 3.0f;
    // Use this for initialization
    void Start()
    {
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }
    // Update is called once per frame
    void Update()
    {
     
    }
    void Spawn() {
        // Integer Range excludes its upper bound, so the index always fits the array.
        int spawnIndex =Random.Range(0, spawnPoints.Length);
        Instantiate(car, spawnPoints[spawnIndex].position,spawnPoints[spawnIndex].rotation);
    }
}
