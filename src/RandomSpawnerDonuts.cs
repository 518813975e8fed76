/*
 * Spawns one donut per call after a random delay, at a random ground point between two marker
 * transforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomSpawnerDonuts : MonoBehaviour
{
    [SerializeField]
    GameObject donutPrefab;
    [SerializeField]
    Transform zoneSpawnMax;
    [SerializeField]
    Transform zoneSpawnMin;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator spawnDonut(Vector2 randomTimeRange)
    {
        // The count rises before the wait, so it includes donuts still waiting to appear.
        StatePlay.InstanceStatePlay.nbDonutsOnScene += 1;
        
        yield return new WaitForSeconds(Random.Range(randomTimeRange.x, randomTimeRange.y));

        float x = Random.Range(zoneSpawnMin.position.x, zoneSpawnMax.position.x);
        float z = Random.Range(zoneSpawnMin.position.z, zoneSpawnMax.position.z);

        // The position is in world space at height 0; the spawner only becomes the parent.
        var newDonut = Instantiate(donutPrefab, new Vector3(x,0f,z), Quaternion.identity, transform);
        newDonut.transform.localScale = new Vector3(57.6f,53.76f,57.6f);
        // canSpawn is set back to true only once the donut exists.
        StatePlay.InstanceStatePlay.canSpawn = true;

    }
}
