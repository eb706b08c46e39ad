/*
 * Stand-in for the analytics plug-in (not the plug-in): no hit leaves this machine. Each hit is
 * written to the log.
 */
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession() {
		Debug.Log("Analytics StartSession");
	}

	public void LogScreen(string title) {
		Debug.Log("Analytics LogScreen " + title);
	}

	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("Analytics LogEvent " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
	}
}
