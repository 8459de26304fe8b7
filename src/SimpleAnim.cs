using UnityEngine;

/// <summary>
/// Plays the attached animation every two seconds.
/// </summary>
public class SimpleAnim : MonoBehaviour {

	void Start () {
		Invoke ("UpdateA", 2f);
	}

	void UpdateA () {
		GetComponent<Animation> ().Play ();
		Invoke ("UpdateA", 2f);
	}
}
