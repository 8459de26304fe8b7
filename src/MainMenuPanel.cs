/*
 * Drives the main menu scene. It seeds and reads the per-level preferences to decide which level
 * objects are active, switches between the main, level-select and exit panels on button presses
 * and the Escape key, and loads mission scenes by index. The static playPressed survives scene
 * loads, so the first menu visit shows a loading panel and calls showsplash after seven seconds,
 * while later visits call mystartapp shortly after Start instead. Most panel changes are paired
 * with AdsManager.Instance calls. The sound buttons swap their icons and enable or disable one
 * AudioSource.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuPanel : MonoBehaviour {
	/// <summary>
	/// Static, so it keeps its value across scene loads for the life of the process. Play sets it,
	/// and Start reads it to choose between the splash and the shorter delayed call.
	/// </summary>
	public static bool playPressed = false;
	/// <summary>
	/// Set by showsplash; not read in this class.
	/// </summary>
	public static bool splashShown;
				
	/// <summary>
	/// The main menu panel.
	/// </summary>
	public GameObject MMPanel;
				
	/// <summary>
	/// The level panel.
	/// </summary>
	
	public GameObject LevelPanel;
				
	/// <summary>
	/// The exit panel.
	/// </summary>
	public GameObject ExitPanel;
				
	/// <summary>
	/// The sound on.
	/// </summary>
	public GameObject sound_on;
				
	/// <summary>
	/// The sound off.
	/// </summary>
	public GameObject sound_off;
				
	/// <summary>
	/// The audio.
	/// </summary>
	public GameObject audio;
				
	/// <summary>
	/// level2 to level15 are switched in Start from the matching "LevelN" preference: active when
	/// the value is 1, inactive when it is 2.
	/// </summary>
	public GameObject level2;
				
	public GameObject level3;
				
	public GameObject level4;
				
	public GameObject level5;
				
	public GameObject level6;
				
	public GameObject level7;
				
	public GameObject level8;
				
	public GameObject level9;
				
	public GameObject level10;
				
	public GameObject level11;
				
	public GameObject level12;
				
	public GameObject level13;
				
	public GameObject level14;
				
	public GameObject level15;
				
	public GameObject loading;
				
	/// <summary>
	/// The isquit.
	/// </summary>
	bool isquit;
				
	/// <summary>
	/// The addload_panel.
	/// </summary>
	public GameObject addload_panel;

	void Awake () {
		
	
	}


	void Start () 
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Scaled time must run for the Invoke delays below to elapse. Back reloads this scene
		// without touching Time.timeScale, so it is reset here.
		Time.timeScale = 1;
		MMPanel.SetActive (true);

		// On a first run this seeds every key. A missing LevelN key is created with the value 1
		// and its object is activated at once.
		if(!PlayerPrefs.HasKey("Level"))
			PlayerPrefs.SetInt("Level",1);

		if(!PlayerPrefs.HasKey("Level1"))
			PlayerPrefs.SetInt("Level1",1);

		if(!PlayerPrefs.HasKey("Level2")){
			PlayerPrefs.SetInt("Level2",1);
			level2.SetActive (true);
		}
		if(!PlayerPrefs.HasKey("Level3")){
			PlayerPrefs.SetInt("Level3",1);
			level3.SetActive (true);
		}


		if(!PlayerPrefs.HasKey("Level4")){
			PlayerPrefs.SetInt("Level4",1);
			level4.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level5")){
			PlayerPrefs.SetInt("Level5",1);
			level5.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level6")){
			PlayerPrefs.SetInt("Level6",1);
			level6.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level7")){
			PlayerPrefs.SetInt("Level7",1);
			level7.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level8")){
			PlayerPrefs.SetInt("Level8",1);
			level8.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level9")){
			PlayerPrefs.SetInt("Level9",1);
			level9.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level10")){
			PlayerPrefs.SetInt("Level10",1);
			level10.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level11")){
			PlayerPrefs.SetInt("Level11",1);
			level11.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level12")){
			PlayerPrefs.SetInt("Level12",1);
			level12.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level13")){
			PlayerPrefs.SetInt("Level13",1);
			level13.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level14")){
			PlayerPrefs.SetInt("Level14",1);
			level14.SetActive (true);
		}

		if(!PlayerPrefs.HasKey("Level15")){
			PlayerPrefs.SetInt("Level15",1);
			level15.SetActive (true);
		}

		// This second pass applies the saved values: 1 activates the object, 2 (written by
		// GameManager when the previous scene is finished) deactivates it, and any other value
		// leaves the scene's default. For example, finishing scene 3 writes Level4 = 2, so level4
		// is hidden here.
		if (PlayerPrefs.GetInt ("Level2") == 1) {
			
			level2.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level2") == 2) {
			level2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level3") == 1) {
			
			level3.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level3") == 2) {
			level3.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level4") == 1) {
			
			level4.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level4") == 2) {
			level4.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level5") == 1) {
			
			level5.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level5") == 2) {
			level5.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level6") == 1) {
			
			level6.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level6") == 2) {
			level6.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level7") == 1) {
			
			level7.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level7") == 2) {
			level7.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level8") == 1) {
			
			level8.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level8") == 2) {
			level8.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level9") == 1) {
			
			level9.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level9") == 2) {
			level9.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level10") == 1) {
			
			level10.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level10") == 2) {
			level10.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level11") == 1) {
			
			level11.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level11") == 2) {
			level11.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level12") == 1) {
			
			level12.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level12") == 2) {
			level12.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level13") == 1) {
			
			level13.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level13") == 2) {
			level13.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level14") == 1) {
			
			level14.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level14") == 2) {
			level14.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Level15") == 1) {
			
			level15.SetActive (true);
		}
		if (PlayerPrefs.GetInt ("Level15") == 2) {
			level15.SetActive (false);
		}
		// The two checks are exclusive. Invoke looks up the method by its string name, so renaming
		// showsplash or mystartapp requires changing the string too.
		if (!playPressed) {
			addload_panel.SetActive (true);
			Invoke ("showsplash", 7f);
		}
		if (playPressed) {
			print ("showing startapp");
			Invoke ("mystartapp", 0.3f);
		}
		AdsManager.Instance.aqiblargepanelup ();
		AdsManager.Instance.aqibmediumri8middle ();

	}
	
	/// <summary>
	/// Update this instance for exit panel.
	/// </summary>
	void Update () 
	{
		// Only the first matching branch runs. The panel methods here keep just one of the three
		// panels active, so Escape from the main menu opens the exit panel, and Escape from either
		// of the other panels returns to the main menu. When none of the three panels is active,
		// Escape does nothing.
		if (Input.GetKeyDown (KeyCode.Escape) && MMPanel.activeSelf) {			
			LevelPanel.SetActive (false);
			ExitPanel.SetActive (true);
			MMPanel.SetActive (false);
			isquit = !isquit;
			AdsManager.Instance.farmaishi ();
			AdsManager.Instance.daqibmediumri8middle ();
			AdsManager.Instance.aqiblargepanel ();
			AdsManager.Instance.aqibmediumri8middle ();
			AdsManager.Instance.ShowHeyzappUnityApplovin ();
		} else if (Input.GetKeyDown (KeyCode.Escape) && LevelPanel.activeSelf) {
			MMPanel.SetActive (true);
			ExitPanel.SetActive (false);
			LevelPanel.SetActive (false);
			AdsManager.Instance.daqiblargepanel ();
			AdsManager.Instance.daqibmediumri8middle ();

		} else if (Input.GetKeyDown (KeyCode.Escape) && ExitPanel.activeSelf) {
			LevelPanel.SetActive (false);
			MMPanel.SetActive (true);
			ExitPanel.SetActive (false);
			AdsManager.Instance.daqiblargepanel ();
			AdsManager.Instance.daqibmediumri8middle ();
		}
	}
	/// <summary>
	/// Sets the same panel state as ExitNo, but without the AdsManager calls.
	/// </summary>
	public void click_on_levelsto_main()
	{
		LevelPanel.SetActive (false);
		MMPanel.SetActive (true);
		ExitPanel.SetActive (false);

	}
	/// <summary>
	/// Called through Invoke seven seconds after the first menu Start; it hides the panel that
	/// Start showed.
	/// </summary>
	public void showsplash()
	{
		AdsManager.Instance.showAdmobInterstitial ();
		addload_panel.SetActive (false);
		splashShown = true;
	}
	/// <summary>
	/// Forplaybutton
	/// </summary>
	public void Play()
	{

		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();

		AdsManager.Instance.farmaishi ();
		AdsManager.Instance.daqibmediumri8middle ();
		// Setting playPressed makes every later Start of this scene skip the seven-second splash
		// and use the delayed mystartapp call.
		LevelPanel.SetActive (true);
		ExitPanel.SetActive (false);
		MMPanel.SetActive (false);
		playPressed = true;
		AdsManager.Instance.ShowHeyzappUnityApplovin ();

	}
	/// <summary>
	/// For Sharebutton.
	/// </summary>
	public void Share()
	{
		// Opens a mail compose link, through the system's URL handler, with the store page address
		// in the message body.
		Application.OpenURL("mailto:?body=https://play.google.com/store/apps/details?id=com.renvevex.shooting.major.gun.simulator");
	}
	
	/// <summary>
	/// For Ratebutton.
	/// </summary>
	public void Rate()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.renvevex.shooting.major.gun.simulator");
	}
	
	/// <summary>
	/// For Morebutton.
	/// </summary>
	public void More()
	{
		// Opens the developer's store listing through the system's URL handler.
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
	}
	
	/// <summary>
	/// For Backbutton.
	/// </summary>
	public void Back()
	{
		// Reloads scene 0, the same index GameManager.ButtonHome returns to. Time.timeScale is not
		// touched here; Start resets it.
		Application.LoadLevel(0);
	}
	
	/// <summary>
	/// For Exit(yes) button on ExitPanel.
	/// </summary>
	public void ExitYes(){
	
		// Application.Quit is ignored in the editor and only closes a built player.
		Application.Quit ();
	}
	
	/// <summary>
	/// For Exit(no) button on ExitPanel.
	/// </summary>
	public void ExitNo()
	{
		AdsManager.Instance.daqiblargepanel ();
		AdsManager.Instance.daqibmediumri8middle ();
		AdsManager.Instance.farmaishi ();
		MMPanel.SetActive (true);
		LevelPanel.SetActive (false);
		ExitPanel.SetActive (false);
	}
	/// <summary>
	/// For turning sound off
	/// </summary>
	public void click_on_soundon()
	{
		sound_on.SetActive (false);
		sound_off.SetActive (true);
		// Toggles only the component on the audio object. The choice is not written to
		// PlayerPrefs, so reloading this scene restores the scene's default.
		audio.GetComponent<AudioSource> ().enabled = false;
	}
	/// <summary>
	/// For turning sound on.
	/// </summary>
	public void click_on_soundoff()
	{
		sound_off.SetActive (false);
		sound_on.SetActive (true);
		audio.GetComponent<AudioSource> ().enabled = true;
	}
	/// <summary>
	/// Levels
	/// </summary>
	public void level1(){

		// Each level button shows the loading panel and then loads scene index N, which
		// GameManager.Start maps to N+1 enemies and the label "Mission N".
		loading.SetActive (true);
		Application.LoadLevel (1);
	}

	public void Level2(){

		loading.SetActive (true);
		Application.LoadLevel (2);
	}


	public void Level3(){

		loading.SetActive (true);
		Application.LoadLevel (3);
	}
	public void Level4(){

		loading.SetActive (true);
		Application.LoadLevel (4);
	}
	public void Level5(){

		loading.SetActive (true);
		Application.LoadLevel (5);
	}
	public void Level6(){

		loading.SetActive (true);
		Application.LoadLevel (6);
	}
	public void Level7(){

		loading.SetActive (true);
		Application.LoadLevel (7);
	}
	public void Level8(){

		loading.SetActive (true);
		Application.LoadLevel (8);
	}
	public void Level9(){

		loading.SetActive (true);
		Application.LoadLevel (9);
	}

	public void Level10(){

		loading.SetActive (true);
		Application.LoadLevel (10);
	}

	public void Level11(){

		loading.SetActive (true);
		Application.LoadLevel (11);
	}
	public void Level12(){

		loading.SetActive (true);
		Application.LoadLevel (12);
	}
	public void Level13(){

		loading.SetActive (true);
		Application.LoadLevel (13);
	}
	public void Level14(){

		loading.SetActive (true);
		Application.LoadLevel (14);
	}
	public void Level15(){

		loading.SetActive (true);
		Application.LoadLevel (15);
	}
	/// <summary>
	/// Called through Invoke 0.3 seconds after Start, on menu visits after Play has been pressed.
	/// </summary>
	public void mystartapp()
	{
		AdsManager.Instance.ShowStartApp ();
	}





}
