using UnityEngine;

public class waitAndDestroy : MonoBehaviour {

    // Use this for initialization
    public float waitTime = 5f;
	void Start () {
        // Removes this object waitTime seconds after it spawns.
        Destroy(gameObject, waitTime);
	}
	
	
}
