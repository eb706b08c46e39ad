/*
 * Checks the services around play: the loading manager's screens and ad after a retry, the
 * cross-promotion drawn from its file or failing to load, and Utility's music toggle, selection
 * and next-level loading. Ad.I is swapped for ReadyAd where a test needs an ad to be ready.
 */
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class ServiceTests : Play {
	/// <summary>
	/// Reports an ad as ready, so Show_Ad_Now goes on to the interstitial.
	/// </summary>
	class ReadyAd : Ad {
		public override bool IsAdReady() {
			return true;
		}
	}

	// Crashes in the level and retries through the game-over menu.
	static void Retry() {
		Do("collide car cone", "frames 4");
		Click("Retry");
	}

	[Fact]
	public void TheLoadingScreenLoadsTheLevelThenTheButtonScreenHidesOrShowsAnAd() {
		Enter(1);
		Do("send Music(Clone) CrossPromo", "frames 3");
		Retry();
		Loading_Manager manager = Loading_Manager.instance;
		Assert.True(manager.Loading_Screen.activeSelf);
		// While loading, the cross-promotion is hidden and no buttons are drawn.
		Assert.True(CrossPromoOldGUI.instance.hide);
		Assert.DoesNotContain(Host.Draws, d => d.kind == "button");
		// The button screen comes up between 45 and 55 frames after the retry.
		Do("frames 45");
		Assert.False(manager.Button_Screen.activeSelf);
		Do("frames 10");
		Assert.True(manager.Button_Screen.activeSelf);
		Assert.Contains("text Text \"Retry\"", Do("show"));
		// With no ad ready, Show_Ad_Now hides all three screens.
		Do("send Loading_Manager Show_Ad_Now");
		Assert.False(manager.Loading_Screen.activeSelf || manager.Button_Screen.activeSelf || manager.Black_Screen.activeSelf);

		Ad.I = new ReadyAd();
		Retry();
		Do("frames 55", "send Loading_Manager Show_Ad_Now");
		Assert.True(manager.Black_Screen.activeSelf);
		Assert.False(manager.Button_Screen.activeSelf);
		Assert.Contains("Ad ShowInterstitial", Host.Log);
	}

	[Fact]
	public void TheCrossPromoShowsOneGameFromItsFileAndOpensItsLink() {
		Do("frames 2", "send Music(Clone) CrossPromo", "frames 3");
		Draw title = Host.Draws.Single(d => d.kind == "label" && d.text.StartsWith("Promo Game") && d.rect.x == 35);
		// The title is "Promo Game " (11 characters) followed by the id, so a title ending in 7
		// gives the id "7".
		string id = title.text.Substring(11);
		Assert.Contains(Host.Draws, d => d.texture == "promo/" + id + ".png");
		Do("click 100 300");
		Assert.Contains("Analytics LogEvent Button XML Click  0", Host.Log);
		Assert.Contains("OpenURL market://details?id=promo.game" + id, Host.Log);
	}

	[Fact]
	public void AFailedCrossPromoDownloadIsLoggedAndDrawsNothing() {
		((GameObject)Host.Resources["CrossPromo"]).GetComponent<CrossPromoOldGUI>().crossPromoXMLUrlWeb = "promo/missing.xml";
		Do("frames 2", "send Music(Clone) CrossPromo", "frames 3");
		Assert.Contains(Host.Log, l => l.StartsWith("ERROR: "));
		Assert.DoesNotContain(Host.Draws, d => d.texture == "PromoBackground");
	}

	[Fact]
	public void UtilityTogglesMusicKeepsOneSelectionAndLoadNewLevelGoesOn() {
		Do("frames 2", "send Music(Clone) ToggleMusic false");
		Assert.Equal(0, Utility.instance.music.volume);
		Do("send Music(Clone) ToggleMusic true");
		Assert.Equal(0.4f, Utility.instance.music.volume);
		Enter(1);
		// Only the last selection, wall, is cloned into level 2, and Utility's selected object
		// stays inactive.
		Do("send Music(Clone) SetSelection cone", "send Music(Clone) SetSelection wall", "send game LoadNewLevel", "frames 2");
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Equal("wall(Clone)", Host.World.Single(g => g.name.EndsWith("(Clone)") && g.name != "Music(Clone)").name);
		Assert.False(Utility.instance.selectedObject.activeSelf);
		Enter(10);
		// From level 10, LoadNewLevel returns to scene 0.
		Do("send game LoadNewLevel", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}
}
