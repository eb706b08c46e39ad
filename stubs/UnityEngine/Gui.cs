/*
 * Stand-in for the Unity engine (not Unity): immediate-mode GUI and GUITexture, under Unity's
 * names. Nothing is painted: each draw of a frame is kept in EngineStandIn.Host.Draws, and a
 * button is true for the first enabled button under the frame's click.
 */
using System.Linq;
using EngineStandIn;

namespace UnityEngine {
	public class GUIStyleState { public Color textColor = Color.black; }

	public class GUIStyle {
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		// A style named by a string is the current skin's custom style of that name.
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle GetStyle(string styleName) {
			return customStyles.FirstOrDefault(s => s.name == styleName) ?? new GUIStyle { name = styleName };
		}
	}

	public static class GUI {
		static GUISkin current, standard;
		public static GUISkin skin {
			get { return current ?? (standard ?? (standard = new GUISkin { name = "default" })); }
			set { current = value; }
		}
		public static Color color;
		public static bool enabled;
		public static int depth;

		public static void Label(Rect position, string text) { Record("label", position, text, null, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style.name, null); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, null, image ? image.name : "(none)"); }
		public static bool Button(Rect position, string text) {
			Record("button", position, text, null, null);
			if (!enabled || Host.clickUsed || Host.click == null || !position.Contains(Host.click.Value)) return false;
			return Host.clickUsed = true;
		}

		static void Record(string kind, Rect rect, string text, string style, string texture) {
			Host.drawing?.Add(new Draw { kind = kind, rect = rect, text = text, style = style, texture = texture });
		}
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;
		// Its place on the screen in pixels, bottom left 0,0: the viewport position plus the inset.
		public Rect GetScreenRect() {
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}
}
