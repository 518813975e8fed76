/*
 * Lets the player drag the cookie over the ground with the mouse and flick it. While the cookie is
 * held, it follows the ground point under the cursor inside a rectangular border. When the pointer
 * crosses that border, the cookie is thrown with its last drag step scaled by 25. canRespawn is
 * true just after a respawn and false once the pointer has gone past the border. A released cookie
 * at rest returns to spawn only in the second case, so an unthrown cookie does not respawn every
 * frame.
 */
using UnityEngine;

public class CookieController : MonoBehaviour
{
    [SerializeField]
    StatePlay statePlay;

    [SerializeField]
    Transform spawn;

    Rigidbody rigidBody;
    bool isHeld = false;
    bool hasMoved = false;
    bool canRespawn = false;
    Vector3 oldPosition;

    public ParticleSystem Explosion;


    void OnEnable()
    {
        rigidBody = this.GetComponent<Rigidbody>();
        respawn();
    }

    private void OnMouseDrag()
    {
        isHeld = true;
    }

    private void OnMouseUp()
    {
        isHeld = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(isHeld)
        {
            Ray ray = statePlay.Camera3D.ScreenPointToRay(Input.mousePosition);
            if(statePlay.GroundCollider.Raycast(ray, out RaycastHit newPos, 100f))
            {
                if(newPos.point.x > statePlay.borderMin.position.x && newPos.point.x < statePlay.borderMax.position.x &&
                    newPos.point.z > statePlay.borderMin.position.z && newPos.point.z < statePlay.borderMax.position.z)
                {
                    hasMoved = true;
                    oldPosition = this.transform.position;
                    this.transform.position = newPos.point;
                }
                else
                {
                    if(hasMoved)
                    {
                        hasMoved = false;
                        // For example, a last position of (0,0,0) and a border crossing at
                        // (0.2,0,0.1) give a velocity change of (5,0,2.5).
                        Vector3 forceToAdd = newPos.point - oldPosition;
                        rigidBody.AddForce(25*forceToAdd, ForceMode.VelocityChange);
                    }

                    canRespawn = false;
                }
            }
        }
        else
        {
            // A cookie released inside the border keeps canRespawn true, so it stays where it was
            // left.
            if (rigidBody.velocity.magnitude <= 0.01 && canRespawn == false)
                respawn();
        }
    }
    private void respawn()
    {
        this.transform.position = spawn.position;
        rigidBody.velocity = Vector3.zero;
        rigidBody.angularVelocity = Vector3.zero;
        hasMoved = false;
        canRespawn = true;
        Debug.Log("J'ai respawn");
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("J'ai OnCollisionEnter");
        // Plays on every collision, whatever the other object is.
        Explosion.Play();
    }
}
