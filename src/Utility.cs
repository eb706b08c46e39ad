/*
 * Keeps one Utility object alive across scene loads. It wraps scene loading with a full-screen
 * loading image, forwards screen views and events to analytics, sets music volume and holds a
 * persistent hidden copy of a selected object. Code reaches it through the instance getter, which
 * creates it from a prefab when the scene has none.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Utility : MonoBehaviour {
	
	private static Utility _instance;
	
	public Texture2D loadingTexture;
	public bool loading;
	public bool amazon;
	
	private float t;
	private float t2;
	
	public bool loadStore;
	
	public bool showAdAfterNextLoad;
	
	public GameObject selectedObject;
	
	public AudioSource music;
	public List<string> levelEditorObjects;
	public string levelEditorName;

	public GoogleAnalyticsV3 googleAnalytics;
	
	public static Utility instance {
		get {
			// Lookup order: the cached field, then any Utility in the scene, then a new copy of
			// the Music prefab from Resources. The object found is kept across scene loads.
			if (_instance == null) {
				_instance = FindObjectOfType<Utility>();
				
				if (_instance == null) {
					GameObject g = Instantiate(Resources.Load("Music", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
					_instance = g.GetComponent<Utility>();
				}
				
				DontDestroyOnLoad(_instance.gameObject);
			}
			
			return _instance;
		}
	}
	
	void Awake () {
		// The first Utility to wake claims the static slot; later ones leave it unchanged.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	public void Init(){
	}
	
	void Start(){
		googleAnalytics.StartSession();
	}
	
	void Update () {
	}
	
	public void ToggleMusic(bool b) {
		// true gives a volume of 0.4, and false silences the music.
		music.volume = b ? 0.4f : 0;
	}
	
	public void LoadLevel(int i) {
		// loading stays true until OnLevelWasLoaded clears it. While it is set, OnGUI covers the
		// screen and disables controls.
		loading = true;
		Application.LoadLevel(i);
	}
	
	public void LoadLevel(string s) {
		loading = true;
		Application.LoadLevel(s);
	}
	
	public void CrossPromo() {
		Instantiate(Resources.Load("CrossPromo", typeof(GameObject)));
	}
	
	void OnLevelWasLoaded(int i) {
		loading = false;

		if(Application.loadedLevel == 0){
			googleAnalytics.LogScreen(Application.loadedLevelName);				//MENU
		}else{
			googleAnalytics.LogScreen(Application.loadedLevelName);				//LVL X
		}
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel){
		// The event value is always 0.
		googleAnalytics.LogEvent(eventCategory, eventAction, eventLabel, 0);
	}
	
	void OnApplicationFocus(bool pauseStatus) {
	}
	
	void OnGUI() {
		if (loading) {
			GUI.depth = -1;
			GUI.enabled = false;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), loadingTexture);
			GUI.depth = 0;
		}
		else {
			GUI.enabled = true;
		}
	}
	
	public void SetSelection(GameObject g) {
		// Destroys the previous copy first, so only one is held. The new clone survives scene
		// loads and stays inactive until something enables it.
		if (selectedObject != null) Destroy(selectedObject);
		GameObject go = Instantiate(g) as GameObject;
		DontDestroyOnLoad(go);
		go.SetActive(false);
		selectedObject = go;
	}
}
