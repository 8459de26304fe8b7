using UnityEngine;

public class explosive : MonoBehaviour {

    // Use this for initialization
    public Transform spawnobject;
    public GameObject explosion;
    public float hitpoints = 100f;
    public float radius = 3f;
    public float power = 100f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (hitpoints <= 0)
        {
            Instantiate(spawnobject, transform.position, transform.rotation);
            // The spawned explosion deals the damage; the loop below only pushes.
            Instantiate(explosion, transform.position, Quaternion.identity);
            Vector3 explosionpos = transform.position;
            Collider[] colliders = Physics.OverlapSphere(explosionpos, radius);
            foreach (Collider hit in colliders)
            {
                if (hit.GetComponent<Rigidbody>() != null)
                {
                    Rigidbody rb = hit.GetComponent<Rigidbody>();
                    rb.AddExplosionForce(power, explosionpos, radius, 3.0f);
                }

            }
            // Destroyed in the same frame so the break runs only once.
            Destroy(gameObject);
        }
	}
    void Damage(float damage)
    {
        hitpoints -= damage;
    }
}
