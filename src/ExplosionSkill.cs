/*
 * Plays the end of an explosion skill along a path. The explosion is parked at the path's last
 * point, and the finish sequence runs once, when the trail comes within 0.1 units of that point.
 * It plays the explosion and shakes the camera, hides the trail 0.2 seconds later, then after
 * another 0.2 seconds glazes every Donut-tagged object that has a DonutController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathCreation;

public class ExplosionSkill : MonoBehaviour
{
    public PathCreator path;

    public ParticleSystem trail;
    public ParticleSystem explosion;
    bool isFinished = false;
    // Start is called before the first frame update
    void Start()
    {

        explosion.gameObject.SetActive(false);
        explosion.transform.position = path.path.GetPoint(path.path.NumPoints - 1);
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(trail.transform.position,path.path.GetPoint(path.path.NumPoints - 1)) <= 0.1f)
        {
            if(!isFinished)
                StartCoroutine(Finished());
            isFinished = true;
        }
    }

    IEnumerator Finished()
    {
        explosion.gameObject.SetActive(true);
        explosion.Play();
        
        StatePlay.InstanceStatePlay.SetcameraShakingDuration(0.8f, 10);

        yield return new WaitForSeconds(0.2f);

        trail.gameObject.SetActive(false);

        yield return new WaitForSeconds(0.2f);
        GameObject[] donuts = GameObject.FindGameObjectsWithTag("Donut");

        for (int i = 0; i < donuts.Length; i++)
        {
            if(donuts[i].gameObject.GetComponent<DonutController>())
                donuts[i].gameObject.GetComponent<DonutController>().SetNappage();
        }
    }

    private void OnDisable()
    {
        // Disabling the object therefore also destroys it.
        Destroy(this.gameObject);
    }

}
