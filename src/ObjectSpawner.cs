/*
 * Spawns one randomly chosen prefab under each spawn point on wake; the integer range excludes the
 * upper bound.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour
{
    public Transform[] spawnPoints;
    public GameObject[] objectPool;

    void Awake(){
        
        for (int i=0; i<spawnPoints.Length; i++){
            Instantiate(objectPool[Random.Range(0,objectPool.Length)], spawnPoints[i]);
        }
    }

}
