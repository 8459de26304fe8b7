using UnityEngine;

public class explosionForce : MonoBehaviour {

    // Use this for initialization
    private AudioSource myaudio;
    public AudioClip[] explodeSounds;
    public float radius = 5.0f;
    public float power = 200f;
    public float waitTime = 5f;
    public float damage = 150f;
	void Start () {
        myaudio = GetComponent<AudioSource>();

        // Delayed so the sound can finish; everything else happens once, here.
        Destroy(gameObject, waitTime);
        int sndnumber = Random.Range(explodeSounds.Length > 1 ? 1 : 0, explodeSounds.Length);
        myaudio.clip = explodeSounds[sndnumber];
        myaudio.pitch = 0.9f + 0.1f * Random.value;
        myaudio.PlayOneShot(myaudio.clip);
        explodeSounds[sndnumber] = explodeSounds[0];
        explodeSounds[0] = myaudio.clip;

        Vector3 explosionpos = transform.position;
        Collider[] colliders = Physics.OverlapSphere(explosionpos, radius);
        foreach (Collider hit in colliders)
        {
            if (hit.GetComponent<Rigidbody>() != null)
            {
                Rigidbody rb = hit.GetComponent<Rigidbody>();
                rb.AddExplosionForce(power, explosionpos, radius, 3.0f);
            }
            // Reaches Damage on the hit object or a parent; 150 beats the default 100 hitpoints of
            // crates and explosives, so they break too.
            hit.transform.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
        }
	}
	

}
