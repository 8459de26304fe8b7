using UnityEngine;

public class crate : MonoBehaviour {

    // Use this for initialization
    public Transform spawnobject;
    public float hitpoints = 100f;
    public float radius = 3f;
    public float power = 100f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Polled each frame; Damage only lowers hitpoints, so the break comes on the next Update.
	    if (hitpoints <= 0)
        {
            Instantiate(spawnobject, transform.position, transform.rotation);
            Vector3 explosionpos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionpos, radius);
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>() != null)
                {
                    Rigidbody rb = hit.GetComponent<Rigidbody>();
                    // Upwards modifier 3 lifts nearby bodies as they are pushed; no damage is
                    // sent.
                    rb.AddExplosionForce(power, explosionpos, radius, 3.0f);
                }

            }
            Destroy(gameObject);
        }
	}
    void Damage(float damage)
    {
        hitpoints -= damage;
    }
}
