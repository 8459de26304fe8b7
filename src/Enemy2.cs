using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is the enemy script that aims at and shoots the player.
/// </summary>
public class Enemy2 : MonoBehaviour {
										
				
	#region declaration

	/// <summary>
	/// Object of Enemy
	/// </summary>
	Transform Myself;
				
	/// <summary>
	/// Player transform the enemy aims at
	/// </summary>
	public Transform playr;

	/// <summary>
	/// This is the Muzzle gameObject.
	/// </summary>
	public GameObject Muzzle;
				
	/// <summary>
	/// Blood Gameobject 
	/// </summary>
	public GameObject Blood;
				
	/// <summary>
	/// Slider
	/// </summary>
	public GameObject Slider;
				
	/// <summary>
	/// The sight.
	/// </summary>
	Ray sight;

	#endregion
	void Start () 
	{
		
		if (Myself == null) {
			Myself = gameObject.transform;
		}

		
					
	}
		


	/// <summary>
	/// Late Update.
	/// </summary>
	void LateUpdate () 
	{
		
		transform.LookAt (new Vector3 (playr.transform.position.x, Myself.position.y , playr.transform.position.z));
		sight.origin = new Vector3(transform.position .x , transform.position.y+3, transform.position.z);
		sight.direction = transform.forward ;

		RaycastHit hit ;

		if (Physics.Raycast (sight, out hit, 5000)) 
		{
			
			Debug.DrawLine (sight.origin, hit.point, Color.red);
			if ( hit.collider.tag == "Player" && Time.timeScale != 0) {
				Blood.GetComponent<Image> ().enabled = true;
				transform.GetChild (0).transform.gameObject.SetActive (true);
				Slider.GetComponent<Slider> ().value = Slider.GetComponent<Slider> ().value-1;
				if(Slider.GetComponent<Slider> ().value <=0) {
					GameManager.game_manager.MissionFailed ();
				}
			} 

			if (hit.collider.tag != "Player" && hit.collider.tag !="Enemy") {
				Blood.GetComponent<Image> ().enabled = false;
				transform.GetChild (0).transform.gameObject.SetActive (false);

			}


		}
		transform.LookAt (new Vector3 (playr.transform.position.x, Myself.position.y , playr.transform.position.z));

		Myself.GetComponent<Animation> ().CrossFade ("FireGun",0.3f );
	}
		
	}
