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
	}

	[Fact]
	public void PlayShowsTheLevelsAndALevelButtonLoadsItsLevel() {
		Do("frames 3");
		Click("Play");
		Assert.True(Drawn("1"));
		Assert.False(Drawn("2"));
		Assert.Equal(9, Host.Draws.Count(d => d.texture == "LockedLevel"));
		Click("Back");
		Assert.True(Drawn("Quit"));
		Click("Play");
		GameObject music = GameObject.Find("Music(Clone)");
		Rect one = Host.Draws.First(d => d.text == "1" && d.kind == "button").rect;
		Host.Click(one.x + 1, one.y + 1);
		Host.Frame();
		Assert.Contains(Host.Draws, d => d.texture == "Loading");
		Do("frames 1");
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Contains("Analytics LogScreen Level 1", Host.Log);
		Assert.DoesNotContain(Host.Draws, d => d.texture == "Loading");
		Assert.Same(music, Host.World.Single(g => g.name == "Music(Clone)"));
	}
}
