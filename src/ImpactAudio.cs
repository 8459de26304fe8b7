using UnityEngine;

public class ImpactAudio : MonoBehaviour {

    // Use this for initialization
    private AudioSource myaudio;
    public AudioClip[] impactSounds;
	void Start () {
        myaudio = GetComponent<AudioSource>();
	}

    // I only want this to play when it has a significant collision- e.g. not scraping along something
    void OnCollisionEnter(Collision collision)
    {
        if (collision.relativeVelocity.magnitude > 2 && !myaudio.isPlaying)
        {
            // Slot 0 holds the clip played last, so picking from 1 up avoids a repeat; needs at
            // least two clips.
            int sndnumber = Random.Range(1, impactSounds.Length);
            myaudio.clip = impactSounds[sndnumber];
            myaudio.pitch = 0.9f + 0.1f * Random.value;
            myaudio.PlayOneShot(myaudio.clip);
            // Move the played clip into slot 0.
            impactSounds[sndnumber] = impactSounds[0];
            impactSounds[0] = myaudio.clip;
        }
    }

}
