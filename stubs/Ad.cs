/*
 * Stand-in for the ad service (not the service): there is no ad network here, so no ad is ever
 * ready. Only a test may put a ready one in Ad.I.
 */
using UnityEngine;

public class Ad {
	public static Ad I = new Ad();

	public virtual bool IsAdReady() {
		return false;
	}

	public virtual void ShowInterstitial() {
		Debug.Log("Ad ShowInterstitial");
	}
}
