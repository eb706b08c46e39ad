/*
 * The host example: the host's part of the Unity player (a stand-in, not the game's code). It
 * registers the scenes and Resources, loads scene 0 and runs frames with the input typed into it,
 * one command a line, from standard input or from a file named on the command line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Example {
	public static void Main(string[] args) {
		Start();
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!Host.Quit && (line = input.ReadLine()) != null) {
			Console.Write(Do(line));
		}
	}

	public static void Start() {
		Host.Reset();
		Scenes.Register();
		Host.Start();
	}

	// Runs one command and returns what it prints. A click, key or mouse move runs its frame and the
	// next, so that what it brings is drawn.
	public static string Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		var o = new StringBuilder();
		try {
			switch (w.Length == 0 ? "" : w[0]) {
				case "": break;
				case "frames": Frames(int.Parse(w[1])); break;
				case "click": Host.Click(f(1), f(2)); Frames(2); break;
				case "key": Host.Key(Enum.Parse<KeyCode>(w[1])); Frames(2); break;
				case "mouse": Host.Mouse(f(1), f(2)); Frames(2); break;
				case "touch": Host.Touch(f(1), f(2)); break;
				case "release": Host.Release(); break;
				case "place": Find(w[1]).transform.position = new Vector3(f(2), f(3), f(4)); break;
				case "speed": Find(w[1]).rigidbody.velocity = new Vector3(f(2), f(3), f(4)); break;
				case "collide": Host.Collide(Find(w[1]), Find(w[2])); break;
				case "send": Host.Send(Find(w[1]), w[2], w.Length > 3 ? w[3] : null); break;
				case "show": Show(o); break;
				case "inspect": Inspect(Find(w[1]), o); break;
				case "quit": Host.Quit = true; break;
				default: o.AppendLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) {
			o.AppendLine("error: " + e.Message);
		}
		return o.ToString();
	}

	static void Frames(int n) {
		for (int i = 0; i < n && !Host.Quit; i++) Host.Frame();
	}

	// Active objects first; hidden ones can be looked at too. A space in a name is typed as _.
	static GameObject Find(string name) {
		return Host.World.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name.Replace(' ', '_') == name)
			?? throw new ArgumentException("no object " + name);
	}

	// The scene, each text and button drawn in the last frame once, each texture where it is drawn,
	// active pads and UI texts.
	static void Show(StringBuilder o) {
		o.AppendLine("scene " + Application.loadedLevelName);
		foreach (Draw d in Host.Draws.GroupBy(d => (d.kind, d.text, d.style, d.texture, d.kind == "label" ? "" : "" + d.rect)).Select(g => g.First())) {
			o.AppendLine(d.kind + " " + (d.texture ?? "\"" + d.text + "\"") + " " + d.rect + (d.style == null ? "" : " style " + d.style));
		}
		foreach (GameObject g in Host.World.Where(g => g.activeInHierarchy)) {
			GUITexture pad = g.GetComponent<GUITexture>();
			Text text = g.GetComponent<Text>();
			if (pad) o.AppendLine("pad " + g.name + " " + pad.GetScreenRect() + " texture " + pad.texture);
			if (text) o.AppendLine("text " + g.name + " \"" + text.text + "\"");
		}
	}

	static void Inspect(GameObject g, StringBuilder o) {
		o.AppendLine(g.name + " at " + g.transform.position + " parent " + (g.transform.parent ? g.transform.parent.name : "none") + " active " + g.activeInHierarchy);
		foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform))) {
			o.Append("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ":");
			foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object v = field.GetValue(c);
				o.Append(" " + field.Name + "=" + (v is UnityEngine.Object u ? (u ? u.name : "null") : v));
			}
			o.AppendLine();
		}
	}
}
