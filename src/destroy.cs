using UnityEngine;

public class destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Repeated each frame; the first call already removes the object about a second later.
        Destroy(gameObject, 1);

	}
}
