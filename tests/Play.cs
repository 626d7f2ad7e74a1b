using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the host anew, as a player starts the game, and types its commands.
public abstract class Play {
	protected readonly StringWriter printed = new StringWriter();

	protected Play () {
		Console.SetOut(printed);
		Host.Start();
	}

	protected static void Type (params string[] commands) {
		foreach (string command in commands)
			Host.Do(command);
	}

	// Reached once Menu has loaded, the ship out of the walls' reach unless the test is of death.
	protected static void LoadGame (bool walls = false) {
		Type("wait 4.5", "load Game");
		Find("Player").GetComponent<Collider>().enabled = walls;
	}

	protected static GameObject Find (string name) { return GameObject.Find(name); }

	protected static string Text (string name) { return Find(name).GetComponent<Text>().text; }

	protected static GameObject[] Walls () { return Engine.objects.Where(o => o.name == "Wall(Clone)").ToArray(); }

	protected int Count (string line) { return printed.ToString().Split('\n').Count(l => l == line); }
}
