/*
 * Drives the game through the host's typed commands and checks what the scripts do to the scene:
 * the ship's height, the scrolling cave, the fading sky and daylight, scoring and death, the death
 * screen's buttons, pausing, and an unplugged tracker. Each check reads state straight from scene
 * objects, found by the names and paths that Host gives them, or from PlayerPrefs. Time passes
 * only through wait, which Host turns into frames at 60 a second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	static float Height () { return Find("Player").transform.position.y; }

	static bool Dead () { return Find("Player").GetComponent<Movement>().isDead; }

	static Color Background () { return Find("Background").GetComponent<Renderer>().material.color; }

	static float Daylight () { return Find("Daylight").GetComponent<Light>().intensity; }

	static bool Paused () { return Find("Spawner").GetComponent<Pause>().paused; }

	[Fact]
	public void TheShipFollowsThePointersHeight () {
		LoadGame();
		Type("wait 0.5");
		// With the tip still at zero from Tracker.Reset, the ship holds height 0.
		Assert.Equal(0, Height());
		Type("point 0 350 0", "wait 0.1");
		// A tip at 350 mm puts the ship at 4 and one at 400 mm puts it at 4.75, so 50 mm of
		// pointer make 0.75 units of height.
		Assert.Equal(4, Height(), 3);
		Assert.Equal(0.5f, Find("Main Camera").transform.position.y, 3);
		Type("point 0 400 0", "wait 0.1");
		Assert.Equal(4.75f, Height(), 3);
	}

	[Fact]
	public void TheCaveNarrowsScrollsAndSpeedsUp () {
		LoadGame();
		// One frame (0.02 × 60 rounds to 1) is enough for the first walls to be there.
		Type("wait 0.02");
		GameObject[] walls = Walls();
		// The 52 walls stand in top and bottom pairs from x 3 to 15.5, 0.5 apart, making 26
		// columns; for 10-tall walls, the top's y minus the bottom's y minus 10 is the gap, about
		// 15 at the first pair and about 3 at the last.
		Assert.Equal(52, walls.Length);
		Assert.Equal(3, walls.Min(w => w.transform.position.x), 3);
		Assert.Equal(15.5f, walls.Max(w => w.transform.position.x), 3);
		Assert.InRange(walls[0].transform.position.y - walls[1].transform.position.y - 10, 14, 16);
		Assert.InRange(walls[51].transform.position.y - walls[50].transform.position.y + 10, -3.5f, -2.5f);
		Type("wait 1");
		// The first wall moves from 3 to -2 in one second, 5 units at the spawner's speed of 5.
		Assert.Equal(-2, walls[0].transform.position.x, 3);
		Assert.Contains(Walls().Skip(52), w => w.transform.position.x > 14);
		Assert.Equal(5, Find("Spawner").GetComponent<Spawner>().speed);
		Type("wait 5");
		Assert.True(Find("Spawner").GetComponent<Spawner>().speed > 5);
		Assert.DoesNotContain(walls[0], Engine.objects);
		Assert.All(Walls(), w => Assert.True(w.transform.position.x > -25));
		Type("wait 5");
		Assert.Null(Find("Ground"));
	}

	[Fact]
	public void TheSkyTurnsToStoneAndTheDaylightGoesOut () {
		LoadGame();
		Type("wait 1");
		Color sky = new Color(0.53f, 0.81f, 0.92f);
		// Only blue is compared, to three decimals: one second of fifteen moves the sky a
		// fifteenth of the way to gray.
		Assert.Equal(Color.Lerp(sky, Color.gray, 1 / 15f).b, Background().b, 3);
		Assert.Equal(196 / 550f, Daylight(), 3);
		Type("wait 14.1");
		Assert.Equal(Color.gray, Background());
		Assert.Null(Find("Daylight"));
	}

	[Fact]
	public void TheScoreCountsUntilTheShipHitsAWall () {
		LoadGame(true);
		Type("wait 1");
		Assert.Equal("Get Ready!", Text("Canvas/Ready"));
		Assert.Equal("Score: 10", Text("Canvas/Score"));
		Type("wait 2.1");
		Assert.Equal("", Text("Canvas/Ready"));
		Type("point 0 400 0", "wait 2");
		Assert.True(Dead());
		Assert.NotNull(Find("Explosion(Clone)"));
		Assert.False(Find("Player").GetComponent<MeshRenderer>().enabled);
		float best = PlayerPrefs.GetFloat("highscore");
		Assert.True(best > 20);
		Assert.Equal("New Highscore: " + best, Text("Canvas/Ready"));
		Assert.NotNull(Find("Canvas/Restart"));
		Assert.NotNull(Find("Canvas/ToMenu"));
		Assert.NotNull(Find("Canvas/Leap"));
		float x = Walls()[0].transform.position.x;
		int count = Walls().Length;
		Type("wait 0.5");
		// After the death, the walls neither move nor multiply.
		Assert.Equal(x, Walls()[0].transform.position.x);
		Assert.Equal(count, Walls().Length);
		Type("load Menu", "wait 0.1");
		Assert.Equal("Highscore: " + best, Text("Canvas/Highscore"));
	}

	[Fact]
	public void AScoreBelowTheBestReadsFinalScore () {
		PlayerPrefs.SetFloat("highscore", 1000);
		LoadGame(true);
		Type("point 0 400 0", "wait 2");
		Assert.Equal("Final Score: " + Find("Canvas/Score").GetComponent<Score>().scoreValue, Text("Canvas/Ready"));
		Assert.Equal("Highscore: 1000", Text("Canvas/Highscore"));
		Assert.Equal(1000, PlayerPrefs.GetFloat("highscore"));
	}

	[Fact]
	public void TheDeathScreenPlaysAgainOrGoesToTheMenu () {
		// No LoadGame here, so the run starts at Splash; tips of 289, 280 and 256 mm choose Play,
		// Play Again and Main Menu in turn, as the counts of loaded lines confirm.
		Type("wait 4.5", "point 0 289 0", "wait 2");
		Assert.Equal(1, Count("loaded Game"));
		Type("point 0 400 0", "wait 2", "point 0 280 0", "wait 2");
		Assert.Equal(2, Count("loaded Game"));
		Type("point 0 400 0", "wait 2", "point 0 256 0", "wait 2");
		Assert.Equal(2, Count("loaded Menu"));
	}

	[Fact]
	public void PauseFreezesTheGameUntilThePointerIsAlignedWithTheShip () {
		LoadGame();
		Type("wait 3.5", "press Cancel", "wait 0.1");
		Assert.True(Paused());
		Assert.Equal("Game Paused", Text("Canvas/Ready"));
		Assert.Equal("Resume", Text("Canvas/Restart/Text"));
		Assert.Equal("Quit to\nMenu", Text("Canvas/ToMenu/Text"));
		// The values captured below must stay unchanged for as long as the game is paused.
		Assert.Equal(0.4f, Find("Canvas/Black").GetComponent<Image>().color.a);
		Assert.False(Find("Music(Clone)").audio.isPlaying);
		float x = Walls()[0].transform.position.x, light = Daylight();
		string score = Text("Canvas/Score");
		Color stone = Background();
		int count = Walls().Length;
		Type("point 0 280 0", "wait 1.1");
		Assert.Equal(x, Walls()[0].transform.position.x);
		Assert.Equal(count, Walls().Length);
		Assert.Equal(score, Text("Canvas/Score"));
		Assert.Equal(stone, Background());
		Assert.Equal(light, Daylight());
		Assert.Equal("Align pointer to resume", Text("Canvas/Ready"));
		Assert.True(Find("Canvas/Orb").GetComponent<Image>().enabled);
		// The pointer's orb stands at the height it would give the ship: 1.2 units (92 pixels) above it.
		Assert.Equal(384 + 1.2f * 76.8f, Find("Canvas/Leap").transform.position.y, 1);
		Type("wait 0.5");
		Assert.True(Paused());
		// 280 mm left the game paused; 251 mm lines up with the ship and resumes it within a tenth
		// of a second.
		Type("point 0 251 0", "wait 0.1");
		Assert.False(Paused());
		Assert.Equal("", Text("Canvas/Ready"));
		Assert.True(Find("Music(Clone)").audio.isPlaying);
		Assert.True(Walls()[0].transform.position.x < x);
	}

	[Fact]
	public void CancelWhilePausedAlsoAsksForAlignment () {
		LoadGame(true);
		Type("wait 0.5", "press Cancel", "wait 0.1", "press Cancel", "wait 0.1");
		Assert.Equal("Align pointer to resume", Text("Canvas/Ready"));
		Type("point 0 250 0", "wait 0.1");
		Assert.False(Paused());
		Type("point 0 400 0", "wait 2");
		Assert.Equal("Play Again", Text("Canvas/Restart/Text"));
		Assert.Equal("Main Menu", Text("Canvas/ToMenu/Text"));
	}

	[Fact]
	public void UnpluggingTheTrackerPausesAndQuitToMenuPlaysTheMusicAgain () {
		LoadGame();
		Type("wait 0.5", "disconnect", "wait 0.1");
		Assert.True(Paused());
		// While the tracker is unplugged, no active Canvas is left for Find to return.
		Assert.Null(Find("Canvas"));
		Type("connect", "wait 0.1");
		Assert.Equal("Game Paused", Text("Canvas/Ready"));
		Type("point 0 256 0", "wait 2.5");
		Assert.Equal(2, Count("loaded Menu"));
		Assert.True(Find("Music(Clone)").audio.isPlaying);
	}
}
