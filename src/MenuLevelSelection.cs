/*
 * Draws the level-select screen with Unity's immediate-mode GUI: a grid of ten level buttons,
 * unlocked from the saved level number, plus More Games and Back buttons. Sizes are recomputed
 * from the screen on every OnGUI call, so the layout follows resolution changes. Back swaps this
 * component for MenuMain on the same GameObject, which is how the menus move between screens
 * without a scene load.
 */
using UnityEngine;

public class MenuLevelSelection : MonoBehaviour {

  private GUISkin gS;
  private Texture2D googlePlayImage, lockedLevel, level, button;
  private int relWidth, relHeight;

  void Start() {
    gS = Resources.Load("TP", typeof(GUISkin))as GUISkin;
    googlePlayImage = Resources.Load("ButtonGPlay", typeof(Texture2D))as Texture2D;
    lockedLevel = Resources.Load("LockedLevel", typeof(Texture2D))as Texture2D;
    level = Resources.Load("Level", typeof(Texture2D))as Texture2D;
    button = Resources.Load("Button", typeof(Texture2D))as Texture2D;
  }

  void Update (){
  }

  void OnGUI() {
    GUI.skin = gS;
    // Font sizes are fractions of screen width: a 1000-pixel width gives 40 for buttons and 50 for
    // labels.
    GUI.skin.button.fontSize = (int)(0.04f * Screen.width);
    GUI.skin.label.fontSize = (int)(0.05f * Screen.width);
    
    relWidth = (int)(Screen.width * 0.1f);
    relHeight = (int)(Screen.height * 0.1f);

    int x = (int)(relWidth * 2.85f);
    int y = (int)(relHeight * 1f);

    // A missing key reads as 0, which unlocks only level 1.
    int curLevel = PlayerPrefs.GetInt("level");
    for (int i = 1; i <= 10; i ++) {
      

      
      // Level i is open when it is at most one past the saved level: with curLevel 3, levels 1 to
      // 4 are playable and 5 to 10 show the locked image.
      if (i == 1 || curLevel + 1 >= i) {
        GUI.enabled = true;
        GUI.DrawTexture(new Rect(x, y, relWidth, relWidth), level);
        // Level numbers use a larger button font, which is restored after the button is drawn.
        GUI.skin.button.fontSize = (int)(0.05f * Screen.width);

        gS.label.normal.textColor = Color.black;
        // Four black copies offset diagonally by 2 pixels form an outline behind the button's own
        // text.
        GUI.Label(new Rect(x - 2, y + 2, relWidth, relWidth), "" + i);
        GUI.Label(new Rect(x - 2, y - 2, relWidth, relWidth), "" + i);
        GUI.Label(new Rect(x + 2, y - 2, relWidth, relWidth), "" + i);
        GUI.Label(new Rect(x + 2, y + 2, relWidth, relWidth), "" + i);
        if (GUI.Button(new Rect(x, y, relWidth, relWidth), "" + i)) {
          Utility.instance.LoadLevel("Level " + i);
        }
        GUI.skin.button.fontSize = (int)(0.04f * Screen.width);
      }
      else {
        GUI.DrawTexture(new Rect(x, y, relWidth, relWidth), lockedLevel);
      }
      
      
      // Cells step by 1.1 cell widths and wrap once x reaches 7 widths. At relWidth 100, x runs
      // 285, 395, 505 and 615, then 725 wraps, giving rows of 4, 4 and 2.
      x += (int)(relWidth * 1.1f);
      if (x >= relWidth * 7) {
        x = (int)(relWidth * 2.85f);
        y += (int)(relHeight * 2f);
      }
      
    }
    GUI.skin.label.fontSize = (int)(0.035f * Screen.width);
    GUI.skin.button.fontSize = (int)(0.035f * Screen.width);
    
    GUI.enabled = true;
	GUI.DrawTexture (new Rect (relWidth * 3, relHeight * 7, (relWidth * 2), (relWidth * 0.72f)), button);
	gS.label.normal.textColor = Color.black;
	GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 7 + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
	GUI.Label(new Rect(relWidth * 3 - 2, relHeight * 7 - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
	GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 7 - 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
	GUI.Label(new Rect(relWidth * 3 + 2, relHeight * 7 + 2, (relWidth * 2), (relWidth * 0.72f)), "More Games");
	if (GUI.Button(new Rect(relWidth * 3, relHeight * 7, (relWidth * 2), (relWidth * 0.72f)), "More Games")) {
		Utility.instance.LogEvent("Button", "MoreGamesClick", "");
  		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}
	GUI.DrawTexture (new Rect (relWidth * 5, relHeight * 7, (relWidth * 2), (relWidth * 0.72f)), button);
	gS.label.normal.textColor = Color.black;
	GUI.Label(new Rect(relWidth * 5 - 2, relHeight * 7 + 2, (relWidth * 2), (relWidth * 0.72f)), "Back");
	GUI.Label(new Rect(relWidth * 5 - 2, relHeight * 7 - 2, (relWidth * 2), (relWidth * 0.72f)), "Back");
	GUI.Label(new Rect(relWidth * 5 + 2, relHeight * 7 - 2, (relWidth * 2), (relWidth * 0.72f)), "Back");
	GUI.Label(new Rect(relWidth * 5 + 2, relHeight * 7 + 2, (relWidth * 2), (relWidth * 0.72f)), "Back");
	if (GUI.Button(new Rect(relWidth * 5, relHeight * 7, (relWidth * 2), (relWidth * 0.72f)), "Back")) {
      // Removing this component and adding MenuMain brings back the main menu in place.
      Destroy(this);
      gameObject.AddComponent<MenuMain>();
  }


  }
}
