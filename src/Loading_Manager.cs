/*
 * Shows a loading screen and, after a delay, loads a scene by build index asynchronously, then
 * shows a button screen. On continue, Show_Ad_Now decides whether to show an interstitial ad.
 * inProcess is true while either screen is active, and the menus and the cross-promo panel check
 * it to stay hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Loading_Manager : MonoBehaviour {
	
	private static Loading_Manager _instance;
	
	public AsyncOperation async;
	public GameObject Loading_Screen;
	public GameObject Black_Screen;
	public GameObject Button_Screen;
	
	public Text startLevelButton;
	public bool isGameScene;
	
	
	public int LvlToLoad;
	
	private int TotalPlays = -1;
	private int AdLevels = 1;
	
	
	public static Loading_Manager instance{
		get{
			if(_instance == null)
			{
				_instance = FindObjectOfType<Loading_Manager>();
			}
			
			return _instance;
		}
	}
	
	public bool inProcess{
		get{
			return (Loading_Screen.activeSelf || Button_Screen.activeSelf);
		}
	}
	// Use this for initialization
	void Start () {
	
		Loading_Screen.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	 
		// Keeps game time running while loading, so the Invoke delay, which runs on scaled time,
		// still elapses if timeScale was 0.
		if(Loading_Screen.activeSelf)
		{
			Time.timeScale = 1; 
		}
	}
	
	// Loads the Level
	public void Load_Level(int LevelNumber, float Delay, string s = "Start New Level",bool ShowBlack = false){
		isGameScene = ShowBlack;
		Loading_Screen.SetActive(true);
		LvlToLoad = LevelNumber;
		startLevelButton.text = s;
		
		if(CrossPromoOldGUI.instance!=null)
		{
			CrossPromoOldGUI.instance.hide = true;
		}
		
		// Load_Now is invoked by name, so renaming that method breaks this call without a compile
		// error.
		Invoke ("Load_Now", Delay);
	}
   
	void Load_Now()
	{
		StartCoroutine(Load_Level_Dynamically(LvlToLoad));
	}
	
	IEnumerator Load_Level_Dynamically(int LevelToLoad) {

		// This workaround is needed for the loading screen to update properly after each level load, I guess this is some Unity bug or something
		async = Application.LoadLevelAsync(LevelToLoad);

		while(!async.isDone)
		{
			yield return null;
		}

		Button_Screen.SetActive(true);
    }

	void OnLevelWasLoaded()
	{
		// TotalPlays starts at -1, so the first call brings it to 0 and the ad threshold (AdLevels
		// = 1) is first met on the next call.
		TotalPlays ++;
	}

	public void Show_Ad_Now()
	{
		// When an ad is shown, the counter resets and Loading_Screen stays active behind
		// Black_Screen. Otherwise both screens close and inProcess becomes false.
		if(TotalPlays >= AdLevels && Ad.I.IsAdReady())
		{
			Black_Screen.SetActive(true);
			Button_Screen.SetActive(false);

			TotalPlays = 0;
			Ad.I.ShowInterstitial();
		}
		else
		{
			Loading_Screen.SetActive(false);
			Button_Screen.SetActive(false);
		}
	}
}
