/*
 * Stand-in for the Unity engine (not Unity): the application, time, screen, input, prefs,
 * Resources, WWW, physics without simulation, audio, textures and image effects, under Unity's
 * names. Their state lives in EngineStandIn.Host, where the host sets it.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using EngineStandIn;

namespace UnityEngine {
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
	public enum KeyCode { Escape, F1 }
	public enum HideFlags { HideAndDontSave = 61 }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public class ExecuteInEditMode : Attribute { }
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	public static class Application {
		public static int loadedLevel { get { return Host.Level; } }
		public static string loadedLevelName { get { return Host.Scenes[Host.Level].name; } }
		public static int levelCount { get { return Host.Scenes.Count; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// Loads at the end of the frame.
		public static void LoadLevel(int index) { Host.LoadLater(index, null); }
		/// <summary>
		/// A name that no scene has gives index -1, which leaves no load pending, so nothing
		/// happens; Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Host.Scenes.FindIndex(s => s.name == name)); }
		public static AsyncOperation LoadLevelAsync(int index) {
			var op = new AsyncOperation();
			Host.LoadLater(index, op);
			return op;
		}
		public static void Quit() { Host.Quit = true; Print("Application.Quit"); }
		public static void OpenURL(string url) { Print("OpenURL " + url); }
		static void Print(string line) { Host.Log.Add(line); Console.WriteLine(line); }
	}

	public class AsyncOperation { public bool isDone { get; internal set; } }

	public static class Debug {
		public static void Log(object message) { Host.Log.Add("" + message); Console.Error.WriteLine(message); }
	}

	public static class Time {
		public static float timeScale = 1;
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds scaled by timeScale. Unity measures the real
		/// frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get; internal set; }
	}

	public static class Screen {
		/// <summary>
		/// A fixed 800 by 480 screen; Unity reports the actual display or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public struct Touch {
		public int tapCount;
		public Vector2 position;
	}

	public static class Input {
		public static Touch[] touches { get { return Host.touches.ToArray(); } }
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
		/// <summary>
		/// Same as GetKeyDown here: true in the frame a key is typed. Unity reports the key's
		/// release.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Host.keys.Contains(key); }
		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0; }
	}

	public static class PlayerPrefs {
		public static int GetInt(string key) { return Host.prefs.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { Host.prefs[key] = value; }
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			return Host.Resources.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	// A real read: an http(s) URL, a file URL, or a path beside the program.
	public class WWW {
		readonly string url;
		public readonly string text, error;
		public WWW(string url) {
			this.url = url;
			try {
				var uri = new Uri(new Uri(AppContext.BaseDirectory), url);
				byte[] data = uri.IsFile ? File.ReadAllBytes(uri.LocalPath)
					: new HttpClient { Timeout = TimeSpan.FromSeconds(10) }.GetByteArrayAsync(uri).Result;
				text = Encoding.UTF8.GetString(data);
			}
			catch (Exception e) {
				error = (e.InnerException ?? e).Message;
			}
		}
		// Pictures are blank placeholders here.
		public Texture2D texture { get { return new Texture2D(1, 1) { name = url }; } }
	}

	public class Collision {
		internal Collision(GameObject other) { gameObject = other; }
		public GameObject gameObject { get; }
	}

	public class Rigidbody : Component {
		public Vector3 velocity, centerOfMass;
		public bool isKinematic;
	}

	public class Collider : Component {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
		/// <summary>
		/// Ignores rotation, scale and any collider centre offset, which Unity's bounds take into
		/// account.
		/// </summary>
		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle, radius = 0.5f, suspensionDistance = 0.1f;
		// Rolls with the body it is attached to.
		public float rpm {
			get {
				Transform t = transform;
				while (t != null && !t.gameObject.rigidbody) t = t.parent;
				return t == null ? 0 : t.gameObject.rigidbody.velocity.magnitude / (2 * (float)Math.PI * radius) * 60;
			}
		}
	}

	public struct RaycastHit { public Vector3 point; }

	public static class Physics {
		// Against the boxes of the colliders that don't hold the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (BoxCollider c in Host.Active().SelectMany(g => g.comps).OfType<BoxCollider>()) {
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = best;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				float[] lo = { b.center.x - b.size.x / 2, b.center.y - b.size.y / 2, b.center.z - b.size.z / 2 };
				float[] hi = { b.center.x + b.size.x / 2, b.center.y + b.size.y / 2, b.center.z + b.size.z / 2 };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(d[i]) < 1e-6f) {
						if (o[i] < lo[i] || o[i] > hi[i]) near = far + 1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					best = near;
					hit = true;
					hitInfo.point = origin + direction * near;
				}
			}
			return hit;
		}
	}

	public class Camera : Behaviour { }
	public class AudioSource : Behaviour { public float volume = 1; }
	public static class AudioListener { public static float volume = 1; }

	public class Texture : Object { }
	public class Texture2D : Texture { public Texture2D(int width, int height) { } }
	public class RenderTexture : Texture { }

	public class Shader : Object {
		public bool isSupported { get; internal set; }
	}

	// Keeps what is set on it.
	public class Material : Object {
		readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();
		public Material(Shader shader) { }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public Texture GetTexture(string name) { return values.TryGetValue(name, out object v) ? (Texture)v : null; }
		public float GetFloat(string name) { return values.TryGetValue(name, out object v) ? (float)v : 0; }
	}

	public static class Graphics {
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { Host.Blits.Add(mat); }
	}

	public static class SystemInfo {
		public static bool supportsImageEffects { get { return Host.ImageEffects; } }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text; }
}

// Loading_Manager names this namespace and uses none of it.
namespace UnityEngine.SceneManagement {
	public static class SceneManager { }
}

// Utility names this namespace and uses none of it.
namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { }
}
