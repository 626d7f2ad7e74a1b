/*
 * Checks the way from splash to menu to game: the logo fade and when Menu loads, scrolling walls,
 * hiding the menu while the tracker is out, music toggling, and choosing menu buttons by hovering.
 * Time passes only through typed waits. Count reads the shared printed text, so a Host.Start in
 * the middle of a test adds to earlier counts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : Play {
	[Fact]
	public void SplashFadesTheLogoInAndOutThenLoadsMenu () {
		Type("wait 0.5");
		// The logo shows half alpha at both 0.5 s and 3.5 s, so it fades in and then out. Menu
		// loads only between 3.5 s and 4.05 s.
		Assert.Equal(0.5f, Find("Canvas/Logo").GetComponent<Image>().color.a, 2);
		Type("wait 3");
		Assert.Equal(0.5f, Find("Canvas/Logo").GetComponent<Image>().color.a, 2);
		Assert.Equal(0, Count("loaded Menu"));
		Type("wait 0.55");
		Assert.Equal(1, Count("loaded Menu"));

		// The restart writes to the same printed writer, so the count reaches 2. Here Submit skips
		// the splash.
		Host.Start();
		Type("press Submit", "wait 0.02");
		Assert.Equal(2, Count("loaded Menu"));
	}

	[Fact]
	public void MenuWallsScrollAndTheMenuHidesWhileTheTrackerIsOut () {
		Type("wait 4.5");
		Assert.Equal(new Rect(0, 0, 1024, 768), Find("PluginLeapNotice").GetComponent<GUITexture>().pixelInset);
		GameObject first = Walls().First(), last = Walls().Last();
		float x = last.transform.position.x;
		Assert.InRange(x, 17.5f, 18);
		Type("wait 1");
		// The walls move left 2 units a second. Within 3 s the first wall is destroyed and none
		// goes past -18.
		Assert.Equal(x - 2, last.transform.position.x, 3);
		Type("wait 2");
		Assert.DoesNotContain(first, Engine.objects);
		Assert.All(Walls(), wall => Assert.True(wall.transform.position.x > -18));

		Type("disconnect", "wait 0.1");
		// While the tracker is disconnected, the whole Canvas is gone.
		Assert.Null(Find("Canvas"));
		Type("connect", "wait 0.1");
		Assert.NotNull(Find("Canvas"));
	}

	[Fact]
	public void MusicPlaysAcrossScenesAndMTogglesIt () {
		Type("wait 4.5", "load Game", "load Menu", "wait 0.1");
		// The music object survives scene loads and is not duplicated when Menu loads again.
		GameObject music = Assert.Single(Engine.objects, o => o.name == "Music(Clone)");
		Assert.True(music.audio.isPlaying);
		Type("press m", "wait 0.1");
		Assert.False(music.audio.isPlaying);
		// The pref holds 1 while muted and 0 while playing.
		Assert.Equal(1, PlayerPrefs.GetInt("music"));
		Type("press m", "wait 0.1");
		Assert.True(music.audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
	}

	[Fact]
	public void HoveringAboutForASecondShowsTheInstructionsAndQuitTakesThemBack () {
		Type("wait 4.5");
		Assert.Equal("Highscore: 0", Text("Canvas/Highscore"));
		// At y 265 the pointer is on About. About lightens to 0.7 grey while Play stays dim, and
		// the cursor shrinks as the hover goes on.
		Type("point 0 265 0", "wait 0.5");
		Assert.Equal(new Color(0.7f, 0.7f, 0.7f, 1), Find("Canvas/About").GetComponent<Image>().color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.8f), Find("Canvas/Play").GetComponent<Image>().color);
		RectTransform cursor = (RectTransform)Find("Canvas/Cursor").transform;
		float size = cursor.rect.width;
		Type("wait 0.2");
		Assert.True(cursor.rect.width < size);

		// Moving away and back restarts the hover: 0.6 s is not enough, but 1.1 s shows the
		// instructions.
		Type("point 0 400 0", "wait 0.1", "point 0 265 0", "wait 0.6");
		Assert.Null(Find("Canvas/Instructions"));
		Type("wait 0.5");
		Assert.NotNull(Find("Canvas/Instructions"));
		Assert.Equal("Back to Menu", Text("Canvas/Quit/Text"));
		// At y 242 is Quit. While the instructions show, it only leads back to the menu.
		Type("point 0 242 0", "wait 1.1");
		Assert.Null(Find("Canvas/Instructions"));
		Assert.Equal("Quit", Text("Canvas/Quit/Text"));
	}

	[Fact]
	public void HoveringPlayLoadsTheGameAndQuitEndsIt () {
		// Hovering Play loads Game after more than 0.9 s and within 1.9 s.
		Type("wait 4.5", "point 0 289 0", "wait 0.9");
		Assert.Equal(0, Count("loaded Game"));
		Type("wait 1");
		Assert.Equal(1, Count("loaded Game"));

		Host.Start();
		Type("wait 4.5", "point 0 242 0", "wait 1.1");
		// After Quit, the last printed line is "quit".
		Assert.Contains("Quit Game!", printed.ToString());
		Assert.EndsWith("\nquit\n", printed.ToString());
		Assert.True(Engine.quit);
	}
}
