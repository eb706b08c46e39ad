/*
 * Draws the level-cleared screen in the old immediate-mode GUI: a title, plus buttons to go on,
 * return to the main menu or open the more-games store page. The last scene in the build counts as
 * the final level, so on it the title changes and the Next Level button is left out. Nothing is
 * drawn while Loading_Manager has a load in progress. All positions come from tenths of the screen
 * size.
 */
using UnityEngine;

public class MenuCleared : MonoBehaviour 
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
		// Returning before anything is drawn keeps this menu hidden behind the loading and
		// continue screens.
		if (Loading_Manager.instance.inProcess) { return; }
		GUI.skin = gS;
		GUI.skin.label.fontSize = (int)(0.035f*Screen.width);
		GUI.skin.button.fontSize = (int)(0.035f*Screen.width);	
		// Rows are multiples of relHeight and columns of relWidth. On 1280x720 the buttons span x
		// 512 to 768, with tops at 216 (row 3), 316.8 (row 4.4) and 417.6 (row 5.8), each 92.16
		// high.
		relWidth = (int)(Screen.width*0.1f);
		relHeight = (int)(Screen.height*0.1f);
		// With five scenes, indexes 0 to 3 take this branch and index 4 is treated as the last
		// level.
		if(Application.loadedLevel < Application.levelCount-1)
		{
			GUI.DrawTexture(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),button);
			// The color is set on gS itself, the same asset assigned to GUI.skin, so it persists
			// between calls and frames. That is why each block sets black again before its outline
			// labels.
			gS.label.normal.textColor = Color.black;
			// Four copies offset two pixels diagonally form a black outline, and the button's own
			// label is drawn on top of them.
			GUI.Label(new Rect(relWidth*4-2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Next Level");
			GUI.Label(new Rect(relWidth*4-2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Next Level");
			GUI.Label(new Rect(relWidth*4+2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Next Level");
			GUI.Label(new Rect(relWidth*4+2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Next Level");
			if(GUI.Button(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),"Next Level"))
			{
				// Loads the next build index through Loading_Manager with its loading screen,
				// while Main Menu below loads its scene directly without it.
				Loading_Manager.instance.Load_Level(Application.loadedLevel+1,1.0f,"Start next level",true);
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
		}
		else
		{
			GUI.DrawTexture(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),button);
			gS.label.normal.textColor = Color.black;
			GUI.Label(new Rect(relWidth*4-2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Main Menu");
			GUI.Label(new Rect(relWidth*4-2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Main Menu");
			GUI.Label(new Rect(relWidth*4+2, relHeight*3-2, relWidth*2, relWidth*0.72f),"Main Menu");
			GUI.Label(new Rect(relWidth*4+2, relHeight*3+2, relWidth*2, relWidth*0.72f),"Main Menu");
			if(GUI.Button(new Rect(relWidth*4, relHeight*3, relWidth*2, relWidth*0.72f),"Main Menu"))
			{
				Application.LoadLevel("MainMenu");
			}
		}
		//same for every level
		GUI.skin.label.fontSize = (int)(0.07f*Screen.width);
		
		gS.label.normal.textColor = Color.black;
		if(Application.loadedLevel < Application.levelCount-1)
		{
			// Shows the build index of the current scene, for example "Cleared Level 2" when scene
			// 2 is loaded. The title rect is (256, 72, 768, 108) on 1280x720, with font size 89.
			GUI.Label(new Rect(relWidth*2-2,relHeight*1+2,relWidth*6,relHeight*1.5f),"Cleared Level "+Application.loadedLevel);
			GUI.Label(new Rect(relWidth*2-2,relHeight*1-2,relWidth*6,relHeight*1.5f),"Cleared Level "+Application.loadedLevel);
			GUI.Label(new Rect(relWidth*2+2,relHeight*1-2,relWidth*6,relHeight*1.5f),"Cleared Level "+Application.loadedLevel);
			GUI.Label(new Rect(relWidth*2+2,relHeight*1+2,relWidth*6,relHeight*1.5f),"Cleared Level "+Application.loadedLevel);
		}
		else
		{
			GUI.Label(new Rect(relWidth*2-2,relHeight*1+2,relWidth*6,relHeight*1.5f),"Cleared All Levels");
			GUI.Label(new Rect(relWidth*2-2,relHeight*1-2,relWidth*6,relHeight*1.5f),"Cleared All Levels");
			GUI.Label(new Rect(relWidth*2+2,relHeight*1-2,relWidth*6,relHeight*1.5f),"Cleared All Levels");
			GUI.Label(new Rect(relWidth*2+2,relHeight*1+2,relWidth*6,relHeight*1.5f),"Cleared All Levels");
		}
		// The yellow copy is drawn last, at the unshifted position, over the black copies.
		gS.label.normal.textColor = Color.yellow;
		
		if(Application.loadedLevel < Application.levelCount-1)
		{
			GUI.Label(new Rect(relWidth*2,relHeight*1,relWidth*6,relHeight*1.5f),"Cleared Level "+Application.loadedLevel);
		}
		else
		{
			GUI.Label(new Rect(relWidth*2,relHeight*1,relWidth*6,relHeight*1.5f),"Cleared All Levels");
		}
		//same for every level
		GUI.skin.label.fontSize = (int)(0.035f*Screen.width);
		GUI.skin.button.fontSize = (int)(0.035f*Screen.width);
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
