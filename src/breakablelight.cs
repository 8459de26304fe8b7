using UnityEngine;

public class breakablelight : MonoBehaviour {

    // Use this for initialization
    public Transform brokenobject;
    
    public float hitpoints = 50f;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (hitpoints <= 0)
        {
            Instantiate(brokenobject, transform.position, transform.rotation);
            Destroy(gameObject);
        }
	}
    /// <summary>
    /// Reached by name through SendMessageUpwards; the break happens on the next Update.
    /// </summary>
    void Damage(float damage)
    {
        hitpoints -= damage;
    }
}
