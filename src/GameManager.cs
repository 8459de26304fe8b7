/*
 * Runs one mission scene. Start picks the enemy count and mission label from the loaded scene
 * index. Update shows the remaining count and finishes the mission once that count reaches zero.
 * The button handlers pause, resume, restart, go home or advance. only_pause and only_resume are
 * the shared pair that swap the gameplay UI for the background panel, set Time.timeScale and write
 * the "Level" preference (2 while paused, 1 while running). Completion waits two seconds, pauses,
 * and writes a per-level preference that MainMenuPanel reads to deactivate that level's object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;

/// <summary>
/// This is GameManager.cs script which manages the GameScenes functions like
/// MissionComplete,MissionFailed,Pause etc.
/// </summary>

public class GameManager : MonoBehaviour {


	
	/// <summary>
	/// GameObject PanelPause
	/// </summary>
	public GameObject PanelPause;
				
	/// <summary>
	/// GameOBject PanelGamePlay
	/// </summary>
	public GameObject PanelGamePlay;
				
	/// <summary>
	/// GameObject PanelComplete
	/// </summary>
	public GameObject PanelComplete;
				
	/// <summary>
	/// GameObject PanelFailed
	/// </summary>
	public GameObject PanelFailed;

	public GameObject m24_gun;
				
	public GameObject cf2_canvas;
				
	/// <summary>
	/// Set in Start to this component, and Update calls MissionComplete through it, so if several
	/// instances exist, the last one started is the one that completes.
	/// </summary>
	public static GameManager game_manager ;
				

				
	/// <summary>
	/// Number of enemies left
	/// </summary>
	public float Enemies = 1;
				
	/// <summary>
	/// Mission name in UI Text
	/// </summary>
	public Text level;

	/// <summary>
	/// Enemies in UI Text
	/// </summary>
	public Text enemiesleft;

	public float EnemyHealth = 100;

	///GameObjects Radar and  background panel

	public GameObject radar;

	public GameObject background_panel;
				
	/// <summary>
	/// bool to set and unset the pause functionality 
	/// </summary>
	public static bool pause;

	/// <summary>
	/// Latches on the first MissionComplete call, so the completion coroutine starts only once per
	/// scene instance even though Update calls MissionComplete every frame while Enemies is zero or
	/// less.
	/// </summary>
	bool complete;
														

	
	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		#region Setting Scene names in matching Text form
		// Scene index N in 1 to 15 gives N+1 enemies and the label "Mission N"; scene 3, for
		// example, needs 4 kills. Any other index keeps the inspector value of Enemies and leaves
		// the label text as it is.
		if (Application.loadedLevel == 1) {
			Enemies = 2f;
			level.text = "Mission 1";
			
		}
		else if (Application.loadedLevel == 2) {
						Enemies = 3f;
			level.text = "Mission 2";
					}
		else if (Application.loadedLevel == 3) {
						Enemies = 4f;
			level.text = "Mission 3";
		} else if (Application.loadedLevel == 4) {
						Enemies =5f;
			level.text = "Mission 4";
				
				}
		else if (Application.loadedLevel == 5) {
						Enemies = 6f;
			level.text = "Mission 5";
					}

		else if (Application.loadedLevel == 6) {
						Enemies = 7f;
			level.text = "Mission 6";
					}
		else   if (Application.loadedLevel == 7) {
					Enemies = 8f;
			level.text = "Mission 7";
					}
		else   if (Application.loadedLevel == 8) {
					Enemies = 9f;
			level.text = "Mission 8";
					}

		else   if (Application.loadedLevel == 9) {
					Enemies = 10f;
			level.text = "Mission 9";
					}
		else   if (Application.loadedLevel == 10) {
					Enemies = 11f;
			level.text = "Mission 10";
					}

		else   if (Application.loadedLevel == 11) {
					Enemies = 12f;
			level.text = "Mission 11";
					}

		else   if (Application.loadedLevel == 12) {
					Enemies = 13f;
			level.text = "Mission 12";
					}
		else   if (Application.loadedLevel == 13) {
					Enemies = 14f;
			level.text = "Mission 13";
					}
		else   if (Application.loadedLevel == 14) {
					Enemies = 15f;
			level.text = "Mission 14";
					}
		else   if (Application.loadedLevel == 15) {
					Enemies = 16f;
			level.text = "Mission 15";
					}
		#endregion

		// Restores normal time in case the scene was loaded while time was stopped, and records 1
		// under "Level" to mark play as running.
		Time.timeScale = 1f;
		PlayerPrefs.SetInt ("Level",1);
		game_manager = GetComponent<GameManager>();
	}

	void Update()
	{
		// The comparison is <=, so a count that drops below zero still completes the mission.
		if (Enemies <= 0) {
			game_manager.MissionComplete ();

		}
		// Enemies is a float, so the label uses its default formatting, e.g. "Enemies : 3".
		enemiesleft.text = "Enemies : "+Enemies;
	}
			
	

	public void ButtonGamePaused()
	{
		print ("my game paused adds");
		PanelPause.SetActive (true);
		// Pausing sets Time.timeScale to 0, which also halts scaled timers such as the two-second
		// wait in MissionCompleteRoutine until only_resume runs.
		only_pause ();

		AdsManager.Instance.aqiblargepanel ();
		AdsManager.Instance.aqibmediumri8middle ();
		AdsManager.Instance.ShowUnityHeyzappStartapp ();

	}

	public void ButtonGameResume()
	{
		PanelPause.SetActive (false);
		only_resume ();
		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();
	}
	public void MissionComplete()
	{
		// The flag is checked before it is set, so the first call starts the coroutine and every
		// later call does nothing.
		if (!complete) StartCoroutine (MissionCompleteRoutine ());
		complete = true;
	}
	public  IEnumerator MissionCompleteRoutine()
	{
		// WaitForSeconds runs on scaled time, so pausing during these two seconds delays the
		// complete panel until the game is resumed.
		yield return new WaitForSeconds (2);
		only_pause ();

		print ("my level_complete adds");
		PanelComplete.SetActive (true);
		// Finishing scene N writes 2 under "Level{N+1}", and MainMenuPanel.Start then deactivates
		// that level's object. For example, finishing scene 3 writes Level4 = 2. Scene 15 matches
		// no branch and writes nothing.
		if (Application.loadedLevel == 1) {
			PlayerPrefs.SetInt ("Level2",2);
		}
		if (Application.loadedLevel == 2) {
			PlayerPrefs.SetInt ("Level3",2);
		}
		if (Application.loadedLevel == 3) {
			PlayerPrefs.SetInt ("Level4",2);
		}
		if (Application.loadedLevel == 4) {
			PlayerPrefs.SetInt ("Level5",2);
		}
		if (Application.loadedLevel == 5) {
			PlayerPrefs.SetInt ("Level6",2);
		}
		if (Application.loadedLevel == 6) {
			PlayerPrefs.SetInt ("Level7",2);
		}
		if (Application.loadedLevel == 7) {
			PlayerPrefs.SetInt ("Level8",2);
		}
		if (Application.loadedLevel == 8) {
			PlayerPrefs.SetInt ("Level9",2);
		}
		if (Application.loadedLevel == 9) {
			PlayerPrefs.SetInt ("Level10",2);
		}
		if (Application.loadedLevel == 10) {
			PlayerPrefs.SetInt ("Level11",2);
		}
		if (Application.loadedLevel == 11) {
			PlayerPrefs.SetInt ("Level12",2);
		}
		if (Application.loadedLevel == 12) {
			PlayerPrefs.SetInt ("Level13",2);
		}
		if (Application.loadedLevel == 13) {
			PlayerPrefs.SetInt ("Level14",2);
		}
		if (Application.loadedLevel == 14) {
			PlayerPrefs.SetInt ("Level15",2);
		}
		Time.timeScale = 0;

		AdsManager.Instance.aqiblargepanel ();
		AdsManager.Instance.aqibmediumri8middle ();
		AdsManager.Instance.ShowHeyzappUnityAdmob ();
	}
	public void MissionFailed()
		{
		// Unlike MissionComplete there is no latch here, so each call repeats the pause and shows
		// the failed panel again.
		only_pause ();

		print ("my mission failed adds");
		PanelFailed.SetActive (true);
		AdsManager.Instance.aqiblargepanel ();
		AdsManager.Instance.aqibmediumri8middle ();
		AdsManager.Instance.ShowUnityAdmobStartApp ();
		}
		

	public void ButtonHome()
	{

	// Time.timeScale is set back to 1 so that the menu scene does not start frozen after a pause
	// or a completion.
	Application.LoadLevel(0);
	Time.timeScale =1;
		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();
		}
	public void ButtonRestart()
	{
		only_resume ();
		// Reloads the current scene index, which creates a fresh GameManager whose Start sets
		// Enemies, the label and the complete flag again.
		Application.LoadLevel(Application.loadedLevel );
		Time.timeScale =1;
		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();
	}
	public void ButtonNext()
	{
		// Loads the next scene index; from scene 3 this is scene 4, which Start labels "Mission
		// 4".
		Application.LoadLevel(Application.loadedLevel+1);
		Time.timeScale =1;
		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();
	}

	/// <summary>
	/// Every step is reversed by only_resume on the same objects. In the "Level" preference, 2
	/// marks the paused state and 1 the running one.
	/// </summary>
	public void only_pause()
	{
		PlayerPrefs.SetInt ("Level",2);
		PanelGamePlay.SetActive (false);
		radar.SetActive (false);
		background_panel.SetActive (true);
		Time.timeScale = 0;
	}
	public void only_resume()
	{
		background_panel.SetActive (false);
		PanelGamePlay.SetActive (true);
		radar.SetActive (true);
		PlayerPrefs.SetInt ("Level",1);
		Time.timeScale = 1;	
	}
}
