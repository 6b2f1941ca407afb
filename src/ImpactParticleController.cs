using UnityEngine;

public class ImpactParticleController : MonoBehaviour
{
    public GameObject particlePrefab;

	// Use this for initialization
	void Start ()
    {
        		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // This uses the first contact point and fails if a collision reports no contacts. The
        // particle is destroyed after 1 second.
        GameObject particle = Instantiate(particlePrefab, collision.contacts[0].point, Quaternion.Euler(-90, 0, 0));
        Destroy(particle, 1);
    }
}
