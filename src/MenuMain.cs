/*
 * Draws the main menu with Unity's immediate-mode GUI: a logo and Play, More Games and Quit
 * buttons laid out in tenths of the screen. Play replaces this component with MenuLevelSelection
 * on the same GameObject, so the screen changes without loading a scene. Start also reads
 * Utility.instance, whose getter finds or creates the persistent Utility object.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour {

	private GUISkin gS;
	private Texture2D googlePlayImage, logo, button;
	private int relWidth, relHeight;

	void Start() {
		gS = Resources.Load("TP", typeof(GUISkin))as GUISkin;
		googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D))as Texture2D;
		logo = Resources.Load("Logo", typeof(Texture2D))as Texture2D;
		// Init has an empty body. The call matters because reading Utility.instance creates the
		// Utility object if none exists yet.
		Utility.instance.Init();

		button = Resources.Load("Button", typeof(Texture2D))as Texture2D;
		
	}
	
	void OnGUI() {
		GUI.skin = gS;
		// Both font sizes are 3.5 percent of screen width, for example 35 on a 1000-pixel-wide
		// screen.
		GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
		GUI.skin.label.fontSize = (int)(0.035f * Screen.width);
		
		relWidth = (int)(Screen.width * 0.1f);
		relHeight = (int)(Screen.height * 0.1f);
		// The logo's height is also derived from relWidth, so the logo scales with screen width
		// only.
		GUI.DrawTexture(new Rect(relWidth * 1.00f, relHeight * 0.50f, (relWidth * 8), (relWidth * 2.18f)), logo);

		// Play
		GUI.DrawTexture (new Rect (relWidth * 3, relHeight * 4.5f, (relWidth * 2), (relWidth * 0.72f)), button);
		gS.label.normal.textColor = Color.black;
		// The four offset black labels form an outline around the button text drawn on top of
		// them.
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 4.5f + 2, (relWidth * 2), (relWidth * 0.72f)), "Play");
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 4.5f - 2, (relWidth * 2), (relWidth * 0.72f)), "Play");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 4.5f - 2, (relWidth * 2), (relWidth * 0.72f)), "Play");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 4.5f + 2, (relWidth * 2), (relWidth * 0.72f)), "Play");
		// GUI.Button returns true only on the frame of the click, so the swap happens once.
		if (GUI.Button(new Rect(relWidth * 3, relHeight * 4.5f, (relWidth * 2), (relWidth * 0.72f)), "Play")) {
			Destroy(this);
			gameObject.AddComponent<MenuLevelSelection>();
		}

		// More Games
		GUI.DrawTexture (new Rect (relWidth * 3, relHeight * 5.9f, (relWidth * 2), (relWidth * 0.72f)), button);
		gS.label.normal.textColor = Color.black;
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 5.9f + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 5.9f - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 5.9f - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 5.9f + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
		if (GUI.Button(new Rect(relWidth * 3, relHeight * 5.9f, (relWidth * 2), (relWidth * 0.72f)), "More Games")) {
			// Logs an analytics event before opening the store page.
			Utility.instance.LogEvent("Button", "MoreGamesClick", "");
    		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
		}

		// Quit
		GUI.DrawTexture (new Rect (relWidth * 3, relHeight * 7.3f, (relWidth * 2), (relWidth * 0.72f)), button);
		gS.label.normal.textColor = Color.black;
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 7.3f + 2, (relWidth * 2), (relWidth * 0.72f)), "Quit");
		GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 7.3f - 2, (relWidth * 2), (relWidth * 0.72f)), "Quit");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 7.3f - 2, (relWidth * 2), (relWidth * 0.72f)), "Quit");
		GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 7.3f + 2, (relWidth * 2), (relWidth * 0.72f)), "Quit");
		if (GUI.Button(new Rect(relWidth * 3, relHeight * 7.3f, (relWidth * 2), (relWidth * 0.72f)), "Quit")) {
			// Application.Quit has no effect inside the editor.
			Application.Quit();
		}
		
	}
	
}
