/*
 * Moves PlayerFPS while any of four direction flags is set. The *_enter methods set a flag and the
 * *_exit methods clear it, and Update applies every set flag each frame.
 */
using UnityEngine;

public class myControls : MonoBehaviour {

				bool b_left,b_right,b_up,b_back;
				public GameObject PlayerFPS;
				public float thrust =10f;
	// Use this for initialization
	void Start () {
		b_left = b_right = b_up = b_back = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (b_right) {
			// Distance is thrust times frame time. At thrust 10 and 60 fps that is about 0.17
			// units per frame, or 10 per second. Opposite flags set together cancel out.
			PlayerFPS.transform.localPosition+= PlayerFPS.transform.right * thrust * Time.deltaTime;
		}
		if (b_left) {
			PlayerFPS.transform.localPosition+= -PlayerFPS.transform.right * thrust * Time.deltaTime;
		}
		if (b_up) {
			PlayerFPS.transform.localPosition+= PlayerFPS.transform.forward * thrust * Time.deltaTime;
		}
		if (b_back) {
			PlayerFPS.transform.localPosition+= -PlayerFPS.transform.forward * thrust * Time.deltaTime;
		}
	}
	public void right_enter(){
		
		b_right = true;
	}
	public void left_enter(){
		
		b_left = true;
	}
	public void up_enter(){
		
		b_up = true;
	}

	public void back_enter(){
		
		b_back = true;
	}
	public void right_exit(){
		
		b_right = false;
	}
	public void left_exit(){
		
		b_left = false;
	}
	public void up_exit(){
		
		b_up = false;
	}

	public void back_exit(){
		
		b_back = false;
	}
}
