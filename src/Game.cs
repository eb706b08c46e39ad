/*
 * Runs one round: counts the level's time down, collects end-of-round signals (out of time, crash,
 * lost cargo, parked) and, a frame later, attaches a game-over or cleared menu to this object.
 * Garage and ParkingSpot write carParked and trailerParked, Guide writes connected, and Update
 * reads these each frame to decide when the level is complete. The Car component found in Awake is
 * told about the timeout and the clear. OnGUI draws the clock and the trailer's hook and park
 * status from the same flags.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	
	private bool restartLevel;
	private bool nextLevel;
	/// <summary>
	/// Set by every end-of-round method; it makes Update switch to the game-over or cleared menu.
	/// </summary>
	private bool setTimer;
	private float timer;
	public float timerDelay;
	public float timeLeft;
	private int min;
	private int sec;
	public GUISkin skin;
	private bool outOfTime;
	private bool crashed;
	private bool cargoLost;
	private GameObject trailerObject;
	private GameObject carObject;
	public bool carParked;
	public bool trailerParked;
	private Car carScript;
	private bool isTrailer;
	public bool connected;
	private bool help;
	/// <summary>
	/// Awake clears it and Start sets it, so the countdown runs from the round's start until an
	/// end-of-round method stops it.
	/// </summary>
	public bool runTimer = true;
	
	public Texture2D connectedTex;
	public Texture2D disConnectedTex;
	private float t;
	private bool playing;

    void Awake()
	{
		Time.timeScale = 1;
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		runTimer = false;
		timerDelay = 0.1f;//delay before restarting or going to next level after crash etc.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //set screen to not dim or sleep
	} // end Awake
		
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		//find out if current level has trailer in it.
		GameObject findTrailer = GameObject.FindGameObjectWithTag("trailer");
		if(findTrailer) {
			isTrailer = true;
		}
		runTimer = true;
		timerDelay = 0.1f; //delay before restarting or going to next level after crash etc.
		Screen.sleepTimeout = SleepTimeout.NeverSleep; //set screen to not dim or sleep
		playing = true;
	} // end Start
	
	// Update is called once per frame
	void Update () {
		//set hud clock
		min = (int)timeLeft/60;
		sec = (int)timeLeft%60;
		
		if(runTimer) {
			if(timeLeft > 0) {
				timeLeft -= 1 * Time.deltaTime;
			} else {
				timeLeft = 0;
				OutOfTime();
			}
		}
		
		//check to see if player crashed or cargo lost and not get stuck
		if(setTimer){
			//check timer before restarting
			if(timer < timerDelay) {
				t = 0;
				timer = timerDelay;
			} else if(restartLevel) {
				GameOverScreen();
			} else if(nextLevel) {
				//show level cleared screen
				ClearedScreen();
			}
		}


		//Check if level is completed, parking spot etc
		if(isTrailer) {
			if(carParked && trailerParked) {
				NextLevel();
			}
		} else {
			if(carParked) {
				NextLevel();
			}
		}

		//press F1 for help screen. For web player
		if(Input.GetKeyUp(KeyCode.F1)) {
			if(help) {
				help = false;
			} else {
				help = true;
			}
		}
	} // end Update
	
	public void OutOfTime() {
		outOfTime = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
		carScript.OutOfTime();
	}
	
	public void CargoLost() {
		cargoLost = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}

	public void Crashed() {
		crashed = true;
		setTimer = true;
		restartLevel = true;
		runTimer = false;
	}
	
	public void NextLevel() {
		nextLevel = true;
		setTimer = true;
		runTimer = false;
		carScript.Clear();
	}

	public void LoadNewLevel() {
		int totalLevels = Application.levelCount;
		int curLevel = Application.loadedLevel;
		// Turns the count into the last index. With 5 scenes and scene 4 loaded, 4 < 4 fails, so
		// scene 0 is loaded.
		totalLevels--;
		//check if level is last one, then if so take back to welcome screen 1st level.
		if(curLevel < totalLevels)
		{
			Application.LoadLevel(curLevel+1);
		} else {
			Application.LoadLevel(0);
		}
	} // end LoadNewLevel

	void GameOverScreen() {
		// Update keeps calling this every frame, and playing makes sure the menu is set up only
		// once.
		if(!playing)
		{
			return;
		}
		playing = false;
		MonoBehaviour rotate = GameObject.Find("Camera").GetComponent("MouseOrbit") as MonoBehaviour;
		rotate.enabled = false;
		if(gameObject.GetComponent<MenuGameOver>() == null)
		{
			gameObject.AddComponent<MenuGameOver>();
		}
	}

	void ClearedScreen() {
		if(!playing)
		{
			return;
		}
		playing = false;

		// Stores the highest scene index cleared so far. GetInt returns 0 when the key is missing.
		if(PlayerPrefs.GetInt("level") < Application.loadedLevel)
		{
			PlayerPrefs.SetInt("level",Application.loadedLevel);
		}

		MonoBehaviour rotate = GameObject.Find("Camera").GetComponent("MouseOrbit") as MonoBehaviour;
		rotate.enabled = false;
		if(gameObject.GetComponent<MenuCleared>() == null)
		{
			gameObject.AddComponent<MenuCleared>();
		}
	} // end ClearedScreen

	
	void OnGUI() {
		GUI.skin = skin;
		

		string tVal = FormatTime();
		// Nothing is drawn once the game-over menu is attached, or while the time scale is
		// anything but 1.
		if(gameObject.GetComponent<MenuGameOver>() == null)
		{
			if(Time.timeScale == 1) {
				if(runTimer) {
					GUI.Label(new Rect(300, 0, 200, 30), tVal,"time");
				}
				//connect status
				if(isTrailer) {
					// The park status label sits at x 612 while the trailer is hooked and at x 640
					// when it isn't.
					if(connected) {
						if(trailerParked) {
							GUI.Label(new Rect(612, 30, 144.6667f, 20), "", "tpark");
						} else {
							GUI.Label(new Rect(612, 30, 144.6667f, 20), "", "tnpark");
						}
					}
					if(!connected) {
						if(trailerParked) {
							GUI.Label(new Rect(640, 30, 144.6667f, 20), "", "tpark");
						} else {
							GUI.Label(new Rect(640, 30, 144.6667f, 20), "", "tnpark");
						}
					}
				}
				GameObject connectPad = isTrailer ? GameObject.Find("Connect Pad") : null;
				if(connectPad != null) {
					if(connected)
					{
						// While the Connect Pad is shown, its texture is set again on every GUI
						// event to match the hook state.
						connectPad.GetComponent<GUITexture>().texture = connectedTex;
					} else {
						connectPad.GetComponent<GUITexture>().texture = disConnectedTex;
					}
				}
			}
		}
	} // end OnGUI
	
	string FormatTime() {
		string tVal;
		if(min < 10){
			tVal = "0" + System.Convert.ToString(min)+":";
		} else {
			tVal = System.Convert.ToString(min)+":";
		}
		if(sec < 10){
			tVal = tVal + "0"+System.Convert.ToString(sec);
		} else {
			tVal = tVal+System.Convert.ToString(sec);
		}
		
		return tVal;
	} // end FormatTime
}
