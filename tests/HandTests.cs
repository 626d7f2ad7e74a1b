/*
 * Drives the Pinch and Game scenes through typed hand and pointer commands, then checks where the
 * ball, hand and box end up and whether the ship dies. Play's constructor restarts the host before
 * each test, so both pinch tests begin with the ball at (0, 3).
 */
using UnityEngine;
using Xunit;

public class HandTests : Play {
	static Vector3 Ball () { return Find("Ball").transform.position; }

	static Vector3 Velocity (string name) { return Find(name).GetComponent<Rigidbody>().velocity; }

	[Fact]
	public void APinchPullsTheBallToTheThumbUntilTheHandOpens () {
		Type("load Pinch", "hand 0 200 0 open", "wait 0.2");
		Assert.Equal(new Vector3(0, 3), Ball());
		Vector3 thumb = new Vector3(-0.4f, 2.8f);
		Type("hand 0 200 0 pinch", "wait 0.1");
		Assert.True((Ball() - thumb).magnitude < 0.3f);
		// While the ball is held, the hand's rigidbody stays still and the box at (1, 2) is not
		// pulled along.
		Assert.Equal(Vector3.zero, Velocity("Hand"));
		Assert.Equal(new Vector3(1, 2), Find("Box").transform.position);
		Type("hand 0 300 0 pinch", "wait 0.3");
		Assert.True(Ball().y > 3.3f);
		// One frame after the hand opens, the ball's velocity is read; it must be unchanged 0.2 s
		// later.
		Type("hand 0 300 0 open", "wait 0.02");
		Vector3 velocity = Velocity("Ball");
		Type("wait 0.2");
		Assert.Equal(velocity, Velocity("Ball"));
	}

	[Fact]
	public void APinchOutOfReachOrNoHandMovesNothing () {
		// A pinch from 600 is out of reach, and "hand none" removes the hand; neither may move the
		// ball or print an exception.
		Type("load Pinch", "hand 0 600 0 pinch", "wait 0.2", "hand 0 200 0 open", "wait 0.1", "hand none", "wait 0.1");
		Assert.Equal(new Vector3(0, 3), Ball());
		Assert.DoesNotContain("Exception", printed.ToString());
		// A pinch in reach afterwards still pulls the ball, so the earlier commands left nothing
		// stuck.
		Type("hand 0 200 0 pinch", "wait 0.1");
		Assert.NotEqual(new Vector3(0, 3), Ball());
	}

	[Fact]
	public void AShipIgnoringTheWallsPassesThroughThemAlive () {
		// Passing true keeps the player's collider on, so only the ignored pairs keep the ship
		// alive.
		LoadGame(true);
		Type("point 0 400 0", "wait 0.02");
		GameObject player = Find("Player");
		GameObject[] walls = Walls();
		foreach (GameObject wall in walls)
			Leap.Utils.IgnoreCollisions(player, wall);
		// A null wall with false must neither throw nor restore the ignored wall collisions.
		Leap.Utils.IgnoreCollisions(player, null, false);
		Type("wait 2");
		Assert.False(player.GetComponent<Movement>().isDead);
		// Undoing each pair lets the next frame's wall contact kill the ship.
		foreach (GameObject wall in walls)
			Leap.Utils.IgnoreCollisions(player, wall, false);
		Type("wait 0.02");
		Assert.True(player.GetComponent<Movement>().isDead);
	}
}
