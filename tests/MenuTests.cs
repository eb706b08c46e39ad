/*
 * Checks the menus by clicking the buttons drawn in the last frame. It covers the main menu with
 * its music, store links and quit, level selection and loading, the game-over and mute controls,
 * and the Escape key. AllButtons and ClickMenu put a menu built on the Menu base into level 1 and
 * click one of its buttons, each time from a fresh start.
 */
using System.Linq;
using EngineStandIn;
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void TheMainMenuComesUpWithMusicAndItsButtonsWork() {
		string screen = Do("frames 3", "show");
		Assert.Contains("texture Logo", screen);
		Assert.True(Drawn("Play") && Drawn("More Games") && Drawn("Quit"));
		Assert.Single(Host.World, g => g.name == "Music(Clone)");
		Assert.Contains("Analytics StartSession", Host.Log);
		Click("More Games");
		Assert.Contains("Analytics LogEvent Button MoreGamesClick  0", Host.Log);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Host.Log);
		Click("Quit");
		Assert.True(Host.Quit);
		// A Music object placed in the first scene is kept across loads as the one instance.
		Example.Start();
		var menu = Host.Scenes[0].build;
		// Scene 0's build is wrapped so that it also instantiates Music, and entering level 1 must
		// keep the same Utility.instance.
		Host.Scenes[0] = ("MainMenu", () => { menu(); Object.Instantiate(Host.Resources["Music"]); });
		Host.Start();
		Utility music = Utility.instance;
		Enter(1);
		Assert.Same(music, Utility.instance);
	}

	[Fact]
	public void PlayShowsTheLevelsAndALevelButtonLoadsItsLevel() {
		Do("frames 3");
		Click("Play");
		Assert.True(Drawn("1"));
		Assert.False(Drawn("2"));
		// Only level 1 is open, so the other 9 of the 10 levels show the LockedLevel texture.
		Assert.Equal(9, Host.Draws.Count(d => d.texture == "LockedLevel"));
		Click("Back");
		Assert.True(Drawn("Quit"));
		Click("Play");
		GameObject music = GameObject.Find("Music(Clone)");
		Rect one = Host.Draws.First(d => d.text == "1" && d.kind == "button").rect;
		// The button is clicked directly and a single frame run, so the Loading texture can be
		// seen before the next frame finishes the load.
		Host.Click(one.x + 1, one.y + 1);
		Host.Frame();
		Assert.Contains(Host.Draws, d => d.texture == "Loading");
		Do("frames 1");
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Contains("Analytics LogScreen Level 1", Host.Log);
		Assert.DoesNotContain(Host.Draws, d => d.texture == "Loading");
		Assert.Same(music, Host.World.Single(g => g.name == "Music(Clone)"));
	}

	[Fact]
	public void TheGameOverMenuRetriesGoesToTheMainMenuAndShowsMoreGames() {
		Enter(1);
		Do("collide car cone", "frames 4");
		Click("More Games");
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Bit+of+Game", Host.Log);
		GameObject game = GameObject.Find("game");
		Click("Retry");
		Assert.True(Loading_Manager.instance.Loading_Screen.activeSelf);
		Do("frames 55");
		Assert.Equal("Level 1", Application.loadedLevelName);
		// This uses the engine's ==, so it checks that the reload destroyed the old level's game
		// object.
		Assert.True(game == null);
		// Show_Ad_Now clears the loading screens, so a second crash can reach the game-over menu
		// again.
		Do("send Loading_Manager Show_Ad_Now", "collide car cone", "frames 4");
		Click("Main Menu");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void TheMuteButtonTogglesTheSoundAndEscapeLeavesTheLevelThenTheGame() {
		Enter(1);
		// The point 780, 20 hits the mute button; each click toggles the listener volume between 0
		// and 1 and swaps the button's texture.
		Do("click 780 20");
		Assert.Equal(0, AudioListener.volume);
		Assert.Contains(Host.Draws, d => d.texture == "ButtonUnmute");
		Do("click 780 20");
		Assert.Equal(1, AudioListener.volume);
		Assert.Contains(Host.Draws, d => d.texture == "ButtonMute");
		Click("More Games");
		Assert.Contains("Analytics LogEvent Button MoreGamesClick  0", Host.Log);
		// The first Escape leaves the level for scene 0 without quitting, and the second one
		// quits.
		Do("key Escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Host.Quit);
		Do("key Escape");
		Assert.True(Host.Quit);
	}

	// A caller's menu, as a game built on the Menu base would make one.
	class AllButtons : Menu {
		// Button i lies at y i * 60.
		static Rect Row(int i) {
			return new Rect(200, i * 60, 100, 50);
		}

		public override void OnGUI() {
			base.OnGUI();
			MoreGamesButton(Row(0));
			PlayStoreButton(Row(1));
			MainMenuButton(Row(2));
			RetryButton(Row(3));
			PlayButton(Row(4));
			QuitButton(Row(5));
			BackButton(Row(6));
		}
	}

	// Puts a fresh menu of the caller's in level 1 and clicks its button number i.
	static GameObject ClickMenu(int i) {
		Example.Start();
		Enter(1);
		GameObject holder = GameObject.Find("game");
		holder.AddComponent<AllButtons>();
		// Clicks at x 250, the middle of the 100-wide rows that start at x 200, and at y i × 60 +
		// 25, the middle of the 50-high button; for i = 3 that is y 205.
		Do("frames 1", "click 250 " + (i * 60 + 25));
		return holder;
	}

	[Fact]
	public void TheMenuBaseLoadsItsArtAndItsButtonsDoWhatTheyAreNamed() {
		AllButtons menu = ClickMenu(0).GetComponent<AllButtons>();
		Assert.Equal("TP", menu.gS.name);
		Assert.Equal("Button", menu.button.name);
		Assert.Same(Utility.instance, menu.util);
		Assert.Equal(menu.gameLink.Contains("KeepRolling") ? "1" : menu.gameLink.Contains("Parking") ? "2" : "3", menu.gameIcon.name);
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Bit+of+Game", Host.Log);
		ClickMenu(1);
		Assert.Contains(Host.Log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id="));
		ClickMenu(2);
		Assert.Equal(0, Application.loadedLevel);
		ClickMenu(3);
		Assert.Equal("Retry", Loading_Manager.instance.startLevelButton.text);
		GameObject played = ClickMenu(4);
		// The Play button swaps the caller's menu for a MenuLevelSelection on the same object.
		Assert.True(played.GetComponent<MenuLevelSelection>());
		Assert.False(played.GetComponent<AllButtons>());
		// Back puts a MenuMain on the object.
		Assert.True(ClickMenu(6).GetComponent<MenuMain>());
		ClickMenu(5);
		Assert.True(Host.Quit);
	}
}
