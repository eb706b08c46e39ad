/*
 * Fetches an XML list of promoted games for the current platform, picks one entry at random, and
 * shows its text and downloaded thumbnail as a clickable panel in the immediate-mode GUI. Start
 * downloads and parses the XML. ProcessGames picks a node and starts setThumb, which sets loaded
 * once the image arrives. OnGUI draws nothing until then, nor while hide is set or Loading_Manager
 * reports a load in progress. Awake assigns the static instance so Loading_Manager.Load_Level can
 * set hide.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
public class CrossPromoOldGUI : MonoBehaviour {
	public static CrossPromoOldGUI instance;
	public bool hide;
	private int id;
	private string promoText;
	private string thumbURL;
	private string link;
	public Texture2D background;
	public GUISkin gS;
	private bool loaded;
	public string crossPromoXMLUrlIOS = "http://promo.example/crosspromo/games.xml";
	public string crossPromoXMLUrlWeb = "http://promo.example/crosspromo/games.xml";
	public string crossPromoXMLUrlAndroid = "http://promo.example/crosspromo/games.xml";
	private Texture2D image;
	private string text;
	private Utility util;
	private void Awake()
	{
		instance = this;
	}
	private IEnumerator Start()
	{
		hide = true;
		hide=false;
		
		WWW www;
		if(Application.platform == RuntimePlatform.Android)
		{
			www = new WWW(crossPromoXMLUrlAndroid);
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			www = new WWW(crossPromoXMLUrlIOS);
		}
		else
		{
			www = new WWW(crossPromoXMLUrlWeb);
		}
		yield return www;
		if(www.error == null)
		{
			XmlDocument xmlDoc = new XmlDocument(); //xmlDoc is the new xml document.
			xmlDoc.LoadXml(www.text); //load the file.
			ProcessGames(xmlDoc.SelectNodes("games/game"));
		}
		else
		{
			Debug.Log("ERROR: "+www.error);
		}
		yield return null;
	}
	void ProcessGames(XmlNodeList nodes)
	{
		// Flooring a float in [1, 3.99] gives 1, 2 or 3, so only games whose id attribute is 1 to
		// 3 can be shown. For example, 2.7 floors to 2 and matches id="2".
		double cross = System.Math.Floor(Random.Range(1F,3.99F)); 
		foreach (XmlNode node in nodes)
		{
			if(cross == System.Convert.ToInt16(node.Attributes.GetNamedItem("id").Value))
			{
				promoText = node.SelectSingleNode("promoText").InnerText;
				thumbURL = node.SelectSingleNode("thumbURL").InnerText;
				link = node.SelectSingleNode("Link").InnerText;
				text = promoText;
				StartCoroutine("setThumb");
			}
		}	
	}
	private IEnumerator setThumb()
	{
		WWW www = new WWW(thumbURL);
		yield return www;
		image = www.texture;
		loaded = true;
	}
	private void OnGUI()
	{
		if (Loading_Manager.instance.inProcess) { return; }
        if (Utility.instance != null && !Utility.instance.loading && loaded && !hide)
		{
			GUI.skin = gS;
			GUI.skin.label.fontSize = (int)(Screen.width*0.0225f);
			
			// The panel is sized from screen width. On a 1000x600 screen it is (20, 240, 250,
			// 300), and the text and thumbnail rects below are offsets inside it.
			Rect r = new Rect(Screen.width*0.02f,Screen.height*0.4f,Screen.width*0.25f,Screen.width*0.3f);
			// The empty-label button covers the whole panel to catch the click, and the background
			// drawn next sits over it visually.
			if(GUI.Button(r,string.Empty))
			{
				Utility.instance.LogEvent ("Button", "XML Click", string.Empty);
				Application.OpenURL(link);
			}
			GUI.DrawTexture(r,background);
			r.x += (Screen.width*0.025f);
			r.y += Screen.width*0.02f;
			r.height = Screen.width*0.05f;
			r.width = Screen.width*0.2f;
			OutlinedText(r,text);
			r.y += Screen.width*0.05f;
			// Makes the thumbnail square, for example 200x200 on a 1000-wide screen, starting one
			// text row below the label.
			r.height = r.width;
			GUI.DrawTexture(r,image);
		}
	}
	/// <summary>
	/// Restores the label color afterwards because GUI.skin is shared with any other OnGUI code
	/// drawing in the same frame.
	/// </summary>
	public void OutlinedText(Rect r, string text)
	{
		DrawOutline(r,text);
		Color tempTextColor = GUI.skin.label.normal.textColor;
		GUI.skin.label.normal.textColor = Color.white;
		GUI.Label(r,text);
		GUI.skin.label.normal.textColor = tempTextColor;	
	}
	/// <summary>
	/// Draws the text four times, one pixel left, right, up and down of r, in the skin's current
	/// label color. OutlinedText then draws white on top to leave a border. Rect is a struct, so
	/// the caller's r is unchanged.
	/// </summary>
	public void DrawOutline(Rect r, string text)
	{
		int o = 1;
		r.x -= o;
		GUI.Label(r,text);
		r.x += (o*2);
		GUI.Label(r,text);
		r.x -= o;
		r.y -= o;
		GUI.Label(r,text);
		r.y += (o*2);
		GUI.Label(r,text);
	}
}
