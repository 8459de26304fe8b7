/*
 * Holds an inspector reference E1_1; Start and Update are empty.
 */
using UnityEngine;

public class LevelsManager : MonoBehaviour {

	public GameObject E1_1;

				
	void Start () 
	{
		
	}
	
	void Update () 
	{
	
	}
}
