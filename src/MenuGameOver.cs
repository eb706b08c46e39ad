/*
 * Draws the crash screen in the old immediate-mode GUI: a "Crashed" title and buttons to retry the
 * current scene, open the more-games store page or go to the main menu. It uses the same layout
 * grid and outlining as the level-cleared screen. Nothing is drawn while Loading_Manager reports a
 * load in progress.
 */
using UnityEngine;

public class MenuGameOver : MonoBehaviour 
{
	private GUISkin gS;
	private Texture2D googlePlayImage;
	private Texture2D button;
	private int relWidth;
	private int relHeight;
	private void Start () 
	{
		//taking UISkin reference
		gS = Resources.Load("TP", typeof(GUISkin)) as GUISkin;
		//loading resources
		googlePlayImage = Resources.Load("ButtonGPlay",typeof(Texture2D)) as Texture2D;
		button = Resources.Load("Button",typeof(Texture2D)) as Texture2D;
	}
	private void OnGUI()
	{
		if (Loading_Manager.instance.inProcess) { return; }
		GUI.skin = gS;
		GUI.skin.button.fontSize = (int)(0.04f*Screen.width);
		// The title font is 7% of screen width, for example 89 on a 1280-wide screen. Both sizes
		// are set to 3.5% again before the buttons.
		GUI.skin.label.fontSize = (int)(0.07f*Screen.width);		
		relWidth = (int)(Screen.width*0.1f);
		relHeight = (int)(Screen.height*0.1f);
		
		gS.label.normal.textColor = Color.black;
		// Black copies offset two pixels diagonally, then a yellow copy on top, give the outlined
		// title. textColor is changed on the shared gS asset, so each draw sets it first.
		GUI.Label(new Rect(relWidth*3-2,relHeight*1+2,relWidth*4,relHeight*1.5f),"Crashed");
		GUI.Label(new Rect(relWidth*3-2,relHeight*1-2,relWidth*4,relHeight*1.5f),"Crashed");
		GUI.Label(new Rect(relWidth*3+2,relHeight*1-2,relWidth*4,relHeight*1.5f),"Crashed");
		GUI.Label(new Rect(relWidth*3+2,relHeight*1+2,relWidth*4,relHeight*1.5f),"Crashed");
		gS.label.normal.textColor = Color.yellow;
		GUI.Label(new Rect(relWidth*3,relHeight*1,relWidth*4,relHeight*1.5f),"Crashed");
		//same for every menu
		GUI.skin.label.fontSize = (int)(0.035f*Screen.width);
		GUI.skin.button.fontSize = (int)(0.035f*Screen.width);
		GUI.DrawTexture(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),button);
		gS.label.normal.textColor = Color.black;
		GUI.Label(new Rect(relWidth*4-2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Retry");
		GUI.Label(new Rect(relWidth*4-2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Retry");
		GUI.Label(new Rect(relWidth*4+2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Retry");
		GUI.Label(new Rect(relWidth*4+2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Retry");
		if(GUI.Button(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),"Retry"))
		{
			// Reloads the same build index with a one-second delay and the loading screen, while
			// Main Menu below loads its scene directly.
			Loading_Manager.instance.Load_Level(Application.loadedLevel,1.0f,"Retry",true);
		}
		GUI.DrawTexture(new Rect(relWidth*4, relHeight*5.8f, relWidth*2, relWidth*0.72f),button);
		gS.label.normal.textColor = Color.black;
		GUI.Label(new Rect(relWidth*4-2, relHeight*5.8f+2, relWidth*2, relWidth*0.72f),"Main Menu");
		GUI.Label(new Rect(relWidth*4-2, relHeight*5.8f-2, relWidth*2, relWidth*0.72f),"Main Menu");
		GUI.Label(new Rect(relWidth*4+2, relHeight*5.8f-2, relWidth*2, relWidth*0.72f),"Main Menu");
		GUI.Label(new Rect(relWidth*4+2, relHeight*5.8f+2, relWidth*2, relWidth*0.72f),"Main Menu");
		if(GUI.Button(new Rect(relWidth*4, relHeight*5.8f, relWidth*2, relWidth*0.72f),"Main Menu"))
		{
			Application.LoadLevel("MainMenu");
		}
		// This button is drawn after Main Menu but placed between it and Retry. Rows 3, 4.4 and
		// 5.8 give tops of 216, 316.8 and 417.6 on a 720-high screen.
		GUI.DrawTexture(new Rect(relWidth*4, relHeight*4.4f, relWidth*2, relWidth*0.72f),button);
		gS.label.normal.textColor = Color.black;
		GUI.Label(new Rect(relWidth*4-2, relHeight*4.4f+2, relWidth*2, relWidth*0.72f),"More Games");
		GUI.Label(new Rect(relWidth*4-2, relHeight*4.4f-2, relWidth*2, relWidth*0.72f),"More Games");
		GUI.Label(new Rect(relWidth*4+2, relHeight*4.4f-2, relWidth*2, relWidth*0.72f),"More Games");
		GUI.Label(new Rect(relWidth*4+2, relHeight*4.4f+2, relWidth*2, relWidth*0.72f),"More Games");
		if(GUI.Button(new Rect(relWidth*4, relHeight*4.4f, relWidth*2, relWidth*0.72f),"More Games"))
		{
			Utility.instance.LogEvent("Button","MoreGamesClick",string.Empty);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Bit+of+Game");
		}
	}
}
