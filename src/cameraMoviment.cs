using UnityEngine;

public class cameraMoviment : MonoBehaviour {


    public Vector3 direction;
    public float velocity;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along local axes at velocity units per second, whatever the frame rate.
        transform.Translate(direction * velocity * Time.deltaTime);
	}
}
