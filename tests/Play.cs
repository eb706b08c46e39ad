using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example afresh in scene 0 and plays it with the example's commands.
public abstract class Play {
	protected Play() {
		Ad.I = new Ad();
		Example.Start();
	}

	protected static string Do(params string[] commands) {
		return string.Concat(commands.Select(Example.Do));
	}

	protected static T Get<T>(string name) where T : Component {
		return Host.World.First(g => g.name == name).GetComponent<T>();
	}

	// Enters level n as a script does, through Utility.LoadLevel, after the main menu is up.
	protected static void Enter(int n) {
		Do("frames 2", "send Music(Clone) LoadLevel " + n, "frames 2");
	}

	// Whether the last frame drew a button (or a label) with this text.
	protected static bool Drawn(string text, string kind = "button") {
		return Host.Draws.Any(d => d.kind == kind && d.text == text);
	}

	// Clicks the middle of the button with this text drawn in the last frame.
	protected static string Click(string text) {
		Rect r = Host.Draws.Last(d => d.kind == "button" && d.text == text).rect;
		return Do("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2));
	}
}
