/*
 * Turns this object toward player1 when within lookatdistance and, within attackdistance, raycasts
 * from MuzzleInitialPoint toward the player. A hit on a collider tagged Player1 or MainCamera
 * starts a timed chain of Invoke calls: newanim sets the fire animation, then newfun plays the
 * impact sound, cuts the Slider by 5, shows Blood, and schedules muzle, agin, OffBlood and stop.
 * The stopnewfun flag blocks a new chain until newfun of the current one has run.
 */
using UnityEngine;

public class lookscript : MonoBehaviour
{

    private Transform _me;
    public Transform player1;
    public Transform MuzzleInitialPoint;
    public Transform gun_muzzle;

    public Animator anim;
    public GameObject muzzleflash;

    public AudioClip my_impact;
    AudioSource audio_pl;

    int ran;
    public float lookatdistance = 50f;

    public GameObject Blood;
    public GameObject Slider;
    float timee;
    public float attackdistance;


	public bool stopnewfun;


	// Use this for initialization
	void Start () {

stopnewfun = true;
		audio_pl = GetComponent<AudioSource> ();
        if (!_me)
        {
            _me = transform;
        }

    }

    void Update()
    {
        // Nothing runs while the game is paused with a zero time scale.
        if (Time.timeScale != 0)
        {
            if (Vector3.Distance(player1.position, _me.position) <= lookatdistance)
            {
                _me.rotation = Quaternion.Slerp(_me.rotation, Quaternion.LookRotation(player1.position - _me.position), Time.deltaTime * 9);
                // Keeping only the yaw holds the object upright, so it turns around the vertical
                // axis without tilting.
                _me.eulerAngles = new Vector3(0, _me.eulerAngles.y, 0);
            }

            if (Vector3.Distance(player1.position, _me.position) <= attackdistance)
            {
                attack();
            }
        }
    }

    void attack()
    {

        Vector3 direction = player1.transform.position - MuzzleInitialPoint.position;
        RaycastHit hit;
       
        // The ray has no length limit and reports the first collider it meets, so anything between
        // muzzle and player blocks the shot.
        if (Physics.Raycast(MuzzleInitialPoint.position, direction, out hit))
        {
            Vector3 incoming = hit.point - MuzzleInitialPoint.position;
            Vector3 reflection = Vector3.Reflect(incoming, hit.normal);

            Debug.DrawLine(MuzzleInitialPoint.position, hit.point, Color.red);
            Debug.DrawRay(hit.point, reflection, Color.green);
            
            if (hit.collider.tag == "Player1"||hit.collider.tag== "MainCamera")
            {
               if(stopnewfun)
               {
                Invoke("newanim",2f);
                 stopnewfun = false;

               }
                
            }
        }
    }
    void newanim()
    {
        anim.SetBool("fire", true);
		Invoke("newfun",0.5f);
    }

    void OffBlood()
    {
        Blood.SetActive(false);
    }
    void muzle()
    {
        Instantiate(muzzleflash, gun_muzzle.position, gun_muzzle.rotation);
		Invoke ("agin", 0.5f);

    }

    void newfun()
    {
		audio_pl.PlayOneShot (my_impact,0.7f);

		Invoke ("muzle", 0.1f);
        Slider.GetComponent<UnityEngine.UI.Slider>().value = Slider.GetComponent<UnityEngine.UI.Slider>().value - 5;
       // A value of 6 drops to 1 here and fails the mission.
       if(Slider.GetComponent<UnityEngine.UI.Slider>().value<=1)
       {

           GameManager.game_manager.MissionFailed();
       }
        Blood.SetActive(true);
    
        Invoke("OffBlood",0.5f);
        Invoke("stop",1f);
		stopnewfun= true;
  
    }

    void stop()
    {
        anim.SetBool("fire", false);
    }

	void agin()
	{
		audio_pl.PlayOneShot (my_impact,0.7f);

		Instantiate(muzzleflash, gun_muzzle.position, gun_muzzle.rotation);


	}
}
