using UnityEngine;

public class playrandomsound : MonoBehaviour {

    // Use this for initialization
    private AudioSource myaudio;
    public AudioClip[] Sounds;
	void Start () {
        myaudio = GetComponent<AudioSource>();
        // Slot 0 holds the clip picked last, so picks start at 1 and need two clips.
        int sndnumber = Random.Range(1, Sounds.Length);
        myaudio.clip = Sounds[sndnumber];
        myaudio.pitch = 0.9f + 0.1f * Random.value;
        myaudio.PlayOneShot(myaudio.clip);
        Sounds[sndnumber] = Sounds[0];
        Sounds[0] = myaudio.clip;
	}

}
