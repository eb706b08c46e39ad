/*
 * The host example's scenes and Resources (a stand-in for the game's Unity scenes and assets, which
 * are not part of its scripts): built as the scenes would hold them, in build order. All art is
 * blank placeholder textures.
 */
using EngineStandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and Resource entry in code; Host.Start loads scene 0, so MainMenu must stay
/// the first scene added.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Level picks four obstacle tags from this list: the first two entries every time, and two
	/// more from the last seven, which vary with the level number.
	/// </summary>
	static readonly string[] obstacles = { "cone", "wall", "crate", "baricade", "fence", "pole", "block", "pipe", "garadge" };

	public static void Register() {
		// When this skin is GUI.skin, a style given by a string resolves to the custom style of
		// that name. Any other name gets a fresh GUIStyle of that name.
		Host.Resources["TP"] = new GUISkin { name = "TP", customStyles = new[] { new GUIStyle { name = "time" }, new GUIStyle { name = "tpark" }, new GUIStyle { name = "tnpark" } } };
		foreach (string t in new[] { "ButtonGPlay", "Logo", "Button", "LockedLevel", "Level", "1", "2", "3" }) {
			Host.Resources[t] = Tex(t);
		}
		// Host.Prefab returns the first object created while it builds, so each builder passed to
		// it must create its root object before any child.
		Host.Resources["Music"] = Host.Prefab(Music);
		Host.Resources["CrossPromo"] = Host.Prefab(() => {
			var promo = new GameObject("CrossPromo").AddComponent<CrossPromoOldGUI>();
			promo.background = Tex("PromoBackground");
			// The games file shipped beside the program, never a remote host.
			promo.crossPromoXMLUrlWeb = promo.crossPromoXMLUrlAndroid = promo.crossPromoXMLUrlIOS = "promo/games.xml";
		});
		// Scene 0 is the menu and scenes 1 to 10 are Level 1 to Level 10, so each level's build
		// index equals its level number.
		Host.Scenes.Add(("MainMenu", MainMenu));
		for (int i = 1; i <= 10; i++) {
			// Copies the loop variable. Every lambda shares i, which ends at 11, so without n each
			// scene would build Level(11).
			int n = i;
			Host.Scenes.Add(("Level " + n, () => Level(n)));
		}
	}

	static Texture2D Tex(string name) {
		return new Texture2D(1, 1) { name = name };
	}

	static GameObject Make(string name, string tag, Transform parent, float x, float y, float z) {
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Box(string name, string tag, Transform parent, float x, float y, float z, float sx, float sy, float sz) {
		GameObject g = Make(name, tag, parent, x, y, z);
		g.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		return g;
	}

	static void Mute(GameObject g) {
		var mute = g.AddComponent<MuteButton>();
		mute.ButtonMute = Tex("ButtonMute");
		mute.ButtonUnmute = Tex("ButtonUnmute");
	}

	// Utility with its music and analytics; Loading_Manager with its three screens and the button's Text.
	static void Music() {
		var music = new GameObject("Music");
		var utility = music.AddComponent<Utility>();
		utility.loadingTexture = Tex("Loading");
		utility.music = music.AddComponent<AudioSource>();
		utility.googleAnalytics = music.AddComponent<GoogleAnalyticsV3>();
		var manager = Make("Loading_Manager", "Untagged", music.transform, 0, 0, 0).AddComponent<Loading_Manager>();
		manager.Loading_Screen = Make("Loading_Screen", "Untagged", manager.transform, 0, 0, 0);
		manager.Black_Screen = Make("Black_Screen", "Untagged", manager.transform, 0, 0, 0);
		manager.Button_Screen = Make("Button_Screen", "Untagged", manager.transform, 0, 0, 0);
		manager.startLevelButton = Make("Text", "Untagged", manager.Button_Screen.transform, 0, 0, 0).AddComponent<Text>();
		// Only Loading_Screen starts active. The Text under Button_Screen stays inactive in the
		// hierarchy until Button_Screen is shown.
		manager.Black_Screen.SetActive(false);
		manager.Button_Screen.SetActive(false);
	}

	static void MainMenu() {
		GameObject camera = Make("Camera", "MainCamera", null, 0, 1, -10);
		camera.AddComponent<Camera>();
		var gray = camera.AddComponent<GrayscaleEffect>();
		gray.shader = Host.Shader("Grayscale", true);
		gray.textureRamp = Tex("GrayscaleRamp");
		gray.rampOffset = 0.25f;
		GameObject menu = Make("Menu", "Untagged", null, 0, 0, 0);
		menu.AddComponent<MenuMain>();
		Mute(menu);
	}

	/// <summary>
	/// GetScreenRect adds the object's position, scaled by the screen size, to this inset. With the
	/// object at position zero, the rect is the inset itself from the bottom left: the Gas Pad
	/// covers x 680 to 780 and y 20 to 120, so a touch at 700 50 hits it.
	/// </summary>
	static void Pad(string name, float x, float y, float size) {
		var pad = new GameObject(name).AddComponent<GUITexture>();
		pad.texture = Tex(name);
		pad.pixelInset = new Rect(x, y, size, size);
		pad.gameObject.AddComponent<JoystickCS>();
	}

	// Level n: the car with its wheels, sensors and hook, the pads, the camera, obstacles and the
	// car's spot; even levels add the trailer with its sensors, guide and cargo, and its spot.
	static void Level(int n) {
		var game = Make("game", "game", null, 0, 0, 0).AddComponent<Game>();
		// timeLeft runs from 40 at Level 1 to 130 at Level 10.
		game.timeLeft = 30 + 10 * n;
		game.skin = (GUISkin)Host.Resources["TP"];
		game.connectedTex = Tex("Connected");
		game.disConnectedTex = Tex("Disconnected");
		Mute(game.gameObject);

		GameObject car = Box("car", "car", null, 0, 0.5f, 0, 1.2f, 0.6f, 2);
		car.AddComponent<Rigidbody>();
		var carScript = car.AddComponent<Car>();
		carScript.maxAngle = 30;
		carScript.maxTorque = 2000;
		carScript.brakeTorque = 100;
		carScript.turnSpeed = 60;
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++) {
			// Even i gives x 0.5 and odd i gives -0.5; i below 2 gives z 0.7 and the rest -0.7.
			// Wheels 0 to 3 thus line up with frontRight, frontLeft, backRight and backLeft as
			// assigned below.
			float x = i % 2 == 0 ? 0.5f : -0.5f, z = i < 2 ? 0.7f : -0.7f;
			wheels[i] = Make("WheelCollider " + i, "Untagged", car.transform, x, -0.2f, z).AddComponent<WheelCollider>();
			wheels[i].radius = 0.25f;
			wheels[i].suspensionDistance = 0.2f;
			Make("Wheel " + i, "Untagged", car.transform, x, -0.2f, z).AddComponent<Wheel>().wCollider = wheels[i];
			Make("carsensor", "carsensor", car.transform, x * 0.8f, 0, z * 1.2f);
		}
		carScript.frontRight = wheels[0];
		carScript.frontLeft = wheels[1];
		carScript.backRight = wheels[2];
		carScript.backLeft = wheels[3];
		Make("hook", "hook", car.transform, 0, 0, -1.3f);

		Pad("Single Joystick", 20, 20, 160);
		Pad("Brake Pad", 560, 20, 100);
		Pad("Gas Pad", 680, 20, 100);
		Pad("Connect Pad", 680, 140, 100);

		GameObject camera = Make("Camera", "MainCamera", null, 0, 3, -6);
		camera.AddComponent<Camera>();
		var orbit = camera.AddComponent<MouseOrbit>();
		orbit.target = car.transform;
		orbit.distance = 6;
		var color = camera.AddComponent<ColorCorrectionEffect>();
		color.shader = Host.Shader("ColorCorrection", true);
		color.textureRamp = Tex("ColorRamp");

		Box("ground", "Untagged", null, 0, -0.5f, 0, 400, 1, 400);
		for (int i = 0; i < 4; i++) {
			// i of 0 and 1 take cone and wall. i of 2 and 3 take index 2 + (n + i) % 7, so Level 3
			// adds pipe (7) and garadge (8).
			string tag = obstacles[i < 2 ? i : 2 + (n + i) % 7];
			Box(tag, tag, null, i % 2 == 0 ? 6 : -6, 0.5f, 4 * i + 4, 1, 1, 1);
		}
		GameObject spot = Box("carspot", "Untagged", null, 0, 0.5f, 20, 2, 2, 3);
		if (n % 2 == 1) {
			spot.AddComponent<Garage>().parkCar = true;
		} else {
			spot.AddComponent<CarParkingSpot>();
		}
		// Odd levels stop here, so only even levels get a trailer, its sensors, guide, cargo and
		// trailer spot.
		if (n % 2 == 1) return;

		GameObject trailer = Box("trailer", "trailer", null, 0, 0.5f, -3.5f, 1.2f, 0.8f, 2.4f);
		trailer.AddComponent<Rigidbody>();
		trailer.AddComponent<Trailer>();
		for (int i = 0; i < 5; i++) {
			Make("sensor", "sensor", trailer.transform, i < 4 ? (i % 2 == 0 ? 0.5f : -0.5f) : 0, 0, i < 4 ? (i < 2 ? 1 : -1) : 0);
		}
		GameObject guide = Make("guide", "guide", trailer.transform, 0, 0, 1.6f);
		guide.AddComponent<Rigidbody>();
		guide.AddComponent<Guide>().connectSpeed = 2;
		GameObject cargo = Box("cargo", "Untagged", trailer.transform, 0, 0.6f, 0, 0.8f, 0.4f, 0.8f);
		cargo.AddComponent<Rigidbody>();
		cargo.AddComponent<Cargo>();
		// Levels 2, 6 and 10 (n % 4 == 2) use a ParkingSpot; levels 4 and 8 use a Garage that
		// takes the trailer.
		GameObject trailerSpot = Box("trailerspot", "Untagged", null, 0, 0.5f, 17, 2, 2, 3.2f);
		if (n % 4 == 2) {
			trailerSpot.AddComponent<ParkingSpot>();
		} else {
			trailerSpot.AddComponent<Garage>().parkTrailer = true;
		}
	}
}
