/*
 * Drives a wolf that each frame turns toward the Player-tagged object, gets a forward physics push
 * and plays its current clip. Touching the player switches it to attack and starts a loop that
 * drains the Slider-tagged health bar. Player bullets lower GameManager's shared EnemyHealth, and
 * reaching zero completes the mission.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Wolf that runs at the player, bites and can be shot.
/// </summary>
public class wolf : MonoBehaviour {

	/// <summary>
	/// The animation currently played.
	/// </summary>
	string anim = "walk";

	void Start () {
		anim = "walk";
	}

	void LateUpdate () {
		transform.LookAt (GameObject.FindGameObjectWithTag ("Player").transform);
		// The force is added again every frame, so speed builds up unless drag or collisions hold
		// it back.
		transform.GetComponent<Rigidbody> ().AddForce (transform.forward * 300f);
		GetComponent<Animation> ().Play (anim);
	}

	void OnCollisionEnter (Collision col) {
		if (col.gameObject.tag == "Player") {
			transform.GetComponent<Rigidbody> ().isKinematic = false;
			anim = "Attack2";
			StartCoroutine (BloodOnOFF ());
		}
		if (col.gameObject.tag == "PlayerBullet") {
			print ("PlayerBullet");
			Destroy (col.gameObject);
			// Takes 5 from the pool shared by all wolves; from 100, the 20th hit ends the mission.
			GameManager.game_manager.EnemyHealth = GameManager.game_manager.EnemyHealth - 5;
			if (GameManager.game_manager.EnemyHealth <= 0) {
				transform.GetComponent<Rigidbody> ().isKinematic = true;
				print ("MissionComplete");
				anim = "Death";
				GameManager.game_manager.MissionComplete ();
			}
		}
	}

	void OnCollisionExit (Collision col) {
		if (col.gameObject.tag == "Player" && anim == "Attack2") {
			anim = "walk";
			// Ending all coroutines stops the slider drain loop as soon as contact ends.
			StopAllCoroutines ();
		}
	}

	public IEnumerator BloodOnOFF () {
		// Each 2.5 s cycle costs 2 slider points and hides the Blood image for the first 2 s.
		GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ().value = GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ().value - 2;
		GameObject.FindGameObjectWithTag ("Blood").GetComponent<Image> ().enabled = false;
		yield return new WaitForSeconds (2f);
		GameObject.FindGameObjectWithTag ("Blood").GetComponent<Image> ().enabled = true;
		yield return new WaitForSeconds (0.5f);
		// The loop restarts only while the wolf is still attacking. The failure check below still
		// runs in this pass.
		if (anim == "Attack2") StartCoroutine (BloodOnOFF ());
		if (GameObject.FindGameObjectWithTag ("Slider").GetComponent<Slider> ().value <= 0) {
			GameManager.game_manager.MissionFailed ();
		}
	}
}
