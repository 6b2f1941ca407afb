/*
 * Moves and tilts a camera to follow one target, or the midpoint of two, while keeping the
 * camera's own height. Start records the horizontal gap to the followed point. Each Update eases
 * the camera toward that point minus the gap and eases its pitch toward the point.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target1;
    public Transform target2;

    public Vector3 offset;

    public Players players;
    void Start ()
    {
        if (players == Players.One)
        {
            // The offset is built from the camera's own Y, so its Y part is zero and the camera
            // never changes height.
            offset = new Vector3(target1.position.x, transform.position.y, target1.position.z) - transform.position;
        }
        else
        {
            offset = new Vector3((target1.position.x + target2.position.x) / 2, transform.position.y, (target1.position.z + target2.position.z) / 2) - transform.position;
        }
    }
	void Update ()
    {

        if(players == Players.One)
        {
            Vector3 targetPos = new Vector3(target1.position.x, transform.position.y, target1.position.z) - offset;
            // A factor of 0.05 closes 5% of the remaining gap each frame, so the follow speed
            // depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.05f);

            Vector3 direction = (target1.position - transform.position);

            // Pitch uses only the Y and Z parts of the direction. A point 1 below and 1 ahead
            // gives Atan2(-1, 1) = -45°, and the negation turns that into a 45° downward tilt.
            float x = Mathf.Atan2(direction.y, direction.z) * -Mathf.Rad2Deg;
            //Angulo de rotação 
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(x, 0, 0), 0.05f);
        }
        else
        {
            Vector3 targetPos = new Vector3((target1.position.x + target2.position.x) / 2 , transform.position.y, (target1.position.z + target2.position.z)/ 2) - offset;
            transform.position = Vector3.Lerp(transform.position, targetPos, 0.05f);

            // The camera aims at the midpoint of both targets, the same point used for its
            // position.
            Vector3 direction = ((target1.position + target2.position) / 2 - transform.position);

            float x = Mathf.Atan2(direction.y, direction.z) * -Mathf.Rad2Deg;
            //Angulo de rotação 
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(x, 0, 0), 0.05f);
        }
    }
}
