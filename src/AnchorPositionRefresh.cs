/*
 * Each frame places this object at the target's position plus a fixed offset and 0.3 units along
 * the target's local up axis.
 */
using UnityEngine;

public class AnchorPositionRefresh : MonoBehaviour
{
    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private Vector3 targetPosition;

    [SerializeField]
    private Transform target;

    void Start ()
    {
        
    }

	void Update ()
    {
        // Stores the target's X tilt as (0, sin, cos); an X angle of 90 degrees gives (0, 1, 0).
        targetPosition = new Vector3(0, Mathf.Sin(Mathf.Deg2Rad*(target.eulerAngles.x)), Mathf.Cos(Mathf.Deg2Rad*(target.eulerAngles.x)));

        transform.position = target.position + offset + target.up * 0.3f;
        
    }
}
