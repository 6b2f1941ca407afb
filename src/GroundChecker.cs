/*
 * Each physics step, finds the layer-masked colliders within radius 1 and sets flags for touching
 * Wall- or Ground-tagged ones. grounded stays true while Ground is present. onGrounded is set only
 * on the step where grounded turns true, and OnGrounded consumes it, so each landing is reported
 * once. Any collision also plays a hit sound.
 */
using UnityEngine;

public class GroundChecker : MonoBehaviour {

    public LayerMask checkLayerMask;

    public bool grounded;
    public bool onGrounded;
    public bool onWall;

    Collider[] col;

    public SoundsOnGame audioController;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void FixedUpdate ()
    {

        // OverlapSphere returns an empty array when nothing overlaps, which leads to the else
        // branch below.
        col = Physics.OverlapSphere(transform.position, 1, checkLayerMask);

        if (col.Length > 0)
        {
            for (int i = 0; i < col.Length; i++)
            {
                // The first Wall collider sets onWall and ends the loop; otherwise each non-Wall
                // collider sets it false.
                if (col[i].transform.tag == "Wall")
                {
                    print("OnWall");
                    onWall = true;
                    break;
                }
                else
                onWall = false;

            }

            for (int i = 0; i < col.Length; i++)
            {
                if (col[i].transform.tag == "Ground")
                {
                    // Only the change from not grounded to grounded sets onGrounded; staying on
                    // Ground changes neither flag.
                    if(!grounded)
                    {
                        grounded = true;

                        onGrounded = true;
                        break;
                    }

                }
                else if (!System.Array.Exists(col, x => x.transform.tag == "Ground"))
                {
                    // This runs only when no collider in the sphere is Ground, so the result does
                    // not depend on the order of the colliders.
                    grounded = false;
                    onGrounded = false;
                }
            }
        }
        else
        {
            // With nothing in range only grounded is cleared; onWall keeps its last value.
            grounded = false;
        }
    
    }

    public bool isGrounded()
    {
        return grounded;
    }

    public bool OnWall()
    {
        return onWall;
    }

    public bool OnGrounded()
    {
        if (onGrounded == true)
        {
            print("OnGround");
            // Clearing the flag here means each landing returns true to a single call.
            onGrounded = false;
            return true;
        }
        else
        return false;
    }
    public void OnCollisionEnter(Collision collision)
    {
        audioController.HitSound();
    }
}
