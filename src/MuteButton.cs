/*
 * Overlay controls: a mute toggle at the top right, the Escape key that returns to scene 0 or
 * quits from there, and a More Games button outside scene 0. Both input and drawing are skipped
 * while Loading_Manager.instance.inProcess is true.
 */
using UnityEngine;

public class MuteButton : MonoBehaviour {


	private bool sound;
	
	public Texture2D ButtonMute;
	public Texture2D ButtonUnmute;

	Texture2D tex;
	GUISkin gS;

	Texture2D googlePlayImage;
	private int relWidth, relHeight;
	private Texture2D button;
	
	
	void Start () {
		gS = Resources.Load("TP", typeof(GUISkin))as GUISkin;
		tex = ButtonMute;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D))as Texture2D;
		button = Resources.Load("Button", typeof(Texture2D))as Texture2D;

		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update () {

		if (Loading_Manager.instance.inProcess) return;

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape in scene 0 quits; from any other scene it loads scene 0.
			if(Application.loadedLevel == 0){
				Application.Quit();
			}else{

				Application.LoadLevel(0);

			}
		}



	}
	
	void OnGUI() {

		if (Loading_Manager.instance.inProcess) return;
		
		GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
		GUI.skin.label.fontSize = (int)(0.035f * Screen.width);

		relWidth = (int)(Screen.width * 0.1f);
		relHeight = (int)(Screen.height * 0.1f);

		GUI.DrawTexture (new Rect (Screen.width - 50,10, 40,40), tex);
		// A fully transparent tint hides the button's own look, leaving the icon drawn just before
		// as its visible face. The colour is reset to opaque afterwards.
		GUI.color = new Vector4(1,1,1,0);
		if(GUI.Button(new Rect(Screen.width - 40,0,40,40),""))
		{
			// A sound value of true means muted: the global listener volume goes to 0 and the icon
			// switches to the unmute image.
			sound = !sound;
			if(sound){
				AudioListener.volume = 0;
				tex = ButtonUnmute;
			}else{
				AudioListener.volume = 1;
				tex = ButtonMute;
			}
		}

		GUI.color = new Vector4(1,1,1,1);
		GUI.skin = gS;
		// Time.timeScale must be exactly 1, so the button is hidden whenever game time is scaled,
		// for example at 0.
		if (Application.loadedLevel != 0 && Time.timeScale == 1) {
			GUI.DrawTexture (new Rect (relWidth * 0, relHeight * 0, (relWidth * 2), (relWidth * 0.72f)), button);
			gS.label.normal.textColor = Color.black;
			GUI.Label(new Rect(relWidth * 0 - 2, relHeight * 0 + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
			GUI.Label(new Rect(relWidth * 0 - 2, relHeight * 0 - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
			GUI.Label(new Rect(relWidth * 0 + 2, relHeight * 0 - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
			GUI.Label(new Rect(relWidth * 0 + 2, relHeight * 0 + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
			if (GUI.Button(new Rect(relWidth * 0, relHeight * 0, (relWidth * 2), (relWidth * 0.72f)), "More Games")) {
				Utility.instance.LogEvent("Button", "MoreGamesClick", "");
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
			}
		}

	}
	
}
