/*
 * Runs one donut's life. Hits from the cookie or the arena make it bounce with a particle effect
 * and a sound. A donut that is both glazed and topped plays its completion effects, reports to the
 * play state, hides itself and is destroyed five seconds later. Glaze comes from a Nappage-tagged
 * trigger or a direct SetNappage call, and topping comes from a Topping-tagged trigger that shows
 * the first child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DonutController : MonoBehaviour
{
    StatePlay statePlay;
    Material material;
    bool isTopping = false;
    bool isNappage = false;
    public int DonutScore = 10;

    public ParticleSystem ExplosionHit;
    public ParticleSystem ExplosionCompleted;
    public Vector3 initScale;
    public AudioSource  boingSound, completionSound;
    bool isCompleted = false;
    // Start is called before the first frame update
    void Start()
    {
        ExplosionHit.Stop();
        Renderer rend = GetComponent<Renderer>();
        // The copy is assigned back to the renderer, so the glaze colour changes only this donut.
        material = new Material(rend.material);
        rend.material = material;
        statePlay = StatePlay.InstanceStatePlay;
        initScale = transform.localScale;
        ExplosionCompleted.gameObject.SetActive(false);
        // The volumes are read once here, so later slider changes do not reach a donut that
        // already exists.
        boingSound.volume = StateSettings.InstanceSettings.audioController.soundVolume;
        completionSound.volume = StateSettings.InstanceSettings.audioController.soundVolume;

    }
    public void SetNappage()
    {
        isNappage = true;
        Color mAccent = new Color(0.9339623f, 0.110137f, 0.7150437f, 1f);
        material.SetColor("_ShapeColor", mAccent);
    }
    // Update is called once per frame
    void Update()
    {
        if(isNappage && isTopping && !isCompleted)
        {
            // isCompleted is set in the coroutine's first, synchronous step, so the coroutine
            // starts only once even though Update keeps checking.
            StartCoroutine(IsCompleted());

        }
           
    }
    IEnumerator IsCompleted()
    {
        isCompleted = true; 
        ExplosionCompleted.gameObject.SetActive(true);
        statePlay.DonutCompleted();
        ExplosionCompleted.Play();
        completionSound.Play();

        this.GetComponent<MeshRenderer>().enabled = false;
        this.GetComponent<SphereCollider>().enabled = false;
        // Hiding the mesh, collider and topping makes the donut vanish and stop colliding at once.
        this.transform.GetChild(0).gameObject.SetActive(false);
        // The wait lets the completion particles and sound finish before the object carrying them
        // is destroyed.
        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Nappage")
        {
            SetNappage();
        }
        if (other.tag == "Topping")
        {
            isTopping = true;
            GameObject topping = this.transform.GetChild(0).gameObject;
            topping.SetActive(true);
            topping.GetComponent<ParticleSystem>().Play();
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if(collision.transform.tag == "Cookie" || collision.transform.tag == "Arena")
        {
            ExplosionHit.Play();
            boingSound.Play();
           
            StartCoroutine(BounceScale());
        }
        
    }
    IEnumerator BounceScale()
    {

        var elapsedTime = 0f;
        float time = 0.5f;

        // Scale is uniform and based on initScale.y, swinging up to 0.08 above it for 0.5 seconds,
        // then it rests at initScale again.
        while (elapsedTime < time)
        {
            // With initScale (57.6, 53.76, 57.6), as RandomSpawnerDonuts sets it, x and z drop
            // into the 53.76 to 53.84 range for the length of the bounce.
            float scale = (Mathf.Abs(Mathf.Sin(Time.time * 10)) * 0.08f) + initScale.y;
            this.transform.localScale = new Vector3(scale, scale, scale);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        this.transform.localScale = initScale;
        yield return null;

    }
}
