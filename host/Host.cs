// The one short example that does Unity's part: it builds the game's scenes in the Unity stand-in,
// with the names, tags and wiring that the scripts look up, loads Splash, and runs frames from
// commands typed on standard input (see the README).
using System;
using System.Collections.Generic;
using System.Linq;
using Leap;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All of Host's state lives in the static Engine and Tracker, so Start has to run before Do, and
/// calling Start again throws away the previous run, stored PlayerPrefs included.
/// </summary>
public static class Host {
	public static void Main () {
		Start();
		string line;
		// The && short-circuits, so a null line at the end of input never reaches Do; the loop
		// also stops on the first command after which the game has quit.
		while ((line = Console.ReadLine()) != null && Do(line)) { }
	}

	// Starts the engine and the tracker anew and loads Splash.
	public static void Start () {
		// Engine.Reset empties the scene list, so both resets have to come before the Scene calls
		// below; Tracker.Reset leaves the tracker connected, with no hand and the tip at zero.
		Engine.Reset();
		Tracker.Reset();
		// The UI helper's default rect, centre (512, 384) and size 1024 by 768, is exactly this
		// screen, so the two have to change together.
		Screen.width = 1024;
		Screen.height = 768;
		// Registration order is the build index that Engine.Load stores in
		// Application.loadedLevel: Splash 0, Menu 1, Game 2, Pinch 3.
		Scene("Splash", Splash);
		Scene("Menu", Menu);
		Scene("Game", Game);
		Scene("Pinch", Pinch);
		Engine.Load("Splash");
	}

	// Runs one typed command; false once the game has quit.
	public static bool Do (string line) {
		// Runs of spaces give no extra words; a blank line gives no words at all, so
		// FirstOrDefault yields null and the command does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "connect":
		case "disconnect":
			Tracker.connected = words[0] == "connect";
			break;
		case "point":
			// Coordinates come from words 1 to 3; too few words throws IndexOutOfRangeException
			// and a word that is not a number throws FormatException, and Do catches neither.
			Tracker.tip = Millimetres(words);
			break;
		case "hand":
			// "none" is tested first, so "hand none" needs no coordinates; otherwise the fifth
			// word picks the pose, and any word but "pinch", such as "open", gives an open hand.
			Tracker.hand = words[1] == "none" ? null : new Hand(Millimetres(words), words[4] == "pinch");
			break;
		case "press":
			Engine.Press(words[1]);
			break;
		case "wait":
			// Seconds become whole frames at 60 a second, rounded: wait 0.5 runs 30 frames, wait
			// 0.02 rounds 1.2 down to one, and wait 0.001 runs none. The loop stops at once when a
			// frame sets Engine.quit.
			for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0 && !Engine.quit; i--)
				Engine.Frame(1 / 60f);
			break;
		case "load":
			Engine.Load(words[1]);
			break;
		case "show":
			// Objects come in creation order, one line each: the path, the position to at most two
			// decimals (1.5 prints as 1.5, 2 as 2), then what Show reports for each component.
			foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
				Vector3 p = o.transform.position;
				Console.WriteLine(o.path + string.Format(" ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z)
					+ string.Concat(o.GetComponents<Component>().Select(Show)));
			}
			break;
		default:
			Console.WriteLine("commands: connect, disconnect, point X Y Z, hand X Y Z open|pinch, hand none, press KEY, wait SECONDS, load SCENE, show");
			break;
		}
		// Engine.quit stays set until the next Start, so every Do after a quit prints quit again
		// and returns false.
		if (Engine.quit)
			Console.WriteLine("quit");
		return !Engine.quit;
	}

	static Vector Millimetres (string[] words) {
		return new Vector(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
	}

	// What a component holds that a player sees: text, colour, audio, light, inset, or that it is off.
	static string Show (Component c) {
		// The first type that matches wins, and a component of none of these types shows nothing;
		// newlines in a text are escaped so that each object stays on one output line.
		string shown = c is Text t ? "\"" + t.text.Replace("\n", "\\n") + "\" " + t.color
			: c is Image i ? i.color.ToString()
			: c is Renderer r ? r.material.color.ToString()
			: c is AudioSource a ? (a.isPlaying ? "playing" : "paused")
			: c is Light l ? l.intensity.ToString("0.###")
			: c is GUITexture g ? g.color + " " + g.pixelInset
			: null;
		bool off = c is Behaviour b && !b.enabled;
		// An enabled component with nothing to show adds an empty string, so a Transform or an
		// enabled Collider adds nothing; a disabled Text reading Loading adds Text "Loading"
		// RGBA(0.200, 0.200, 0.200, 1.000) disabled.
		return shown == null && !off ? "" : " " + c.GetType().Name + (shown == null ? "" : " " + shown) + (off ? " disabled" : "");
	}

	// Every scene starts with the tracker's notice; it prints "loaded NAME" once built.
	static void Scene (string name, Action build) {
		// The builder runs each time Engine.Load picks this name, after the old scene's objects
		// are gone, so every load makes fresh objects.
		Engine.scenes.Add(new KeyValuePair<string, Action>(name, () => {
			// Created first, the notice stands first in Engine.objects, so in each frame its
			// behaviours run before those of the scene's other objects.
			GameObject notice = new GameObject("PluginLeapNotice");
			notice.AddComponent<GUITexture>();
			notice.AddComponent<LeapNotice>();
			if (name == "Menu" || name == "Game")
				notice.AddComponent<StretchToScreen>();
			build();
			Console.WriteLine("loaded " + name);
		}));
	}

	static void Splash () {
		GameObject canvas = UI("Canvas", null);
		GameObject logo = UI("Logo", canvas);
		logo.AddComponent<Image>();
		Splash_fade fade = logo.AddComponent<Splash_fade>();
		fade.waitTime = 2;
		fade.fadeTime = 1;
		GameObject loading = UI("Loading", canvas);
		Text text = loading.AddComponent<Text>();
		text.text = "Loading";
		text.enabled = false;
		loading.AddComponent<Loading>();
	}

	static void Menu () {
		Camera();
		menuSpawner spawner = new GameObject("Spawner") { tag = "GameController" }.AddComponent<menuSpawner>();
		GameObject canvas = UI("Canvas", null);
		// Centres at 460, 360 and 260 pixels up, with a height of 80, make the buttons span
		// 420–500, 320–400 and 220–300, with 20 pixels between them.
		GameObject play = Button(canvas, "Play", "Play", 460), about = Button(canvas, "About", "About", 360),
			quit = Button(canvas, "Quit", "Quit", 260);
		UI("Highscore", canvas).AddComponent<Text>();
		GameObject instructions = UI("Instructions", canvas);
		instructions.AddComponent<Text>().text = "Hold a finger over a button for a second to press it. "
			+ "In the game the ship follows the finger's height: keep it clear of the cave's walls.";
		// While inactive it is not found by GameObject.Find, and Frame runs none of its behaviours
		// until SetActive(true) is called on it.
		instructions.SetActive(false);
		GameObject cursor = Cursor(canvas, "Cursor");
		LeapCursor leapCursor = cursor.AddComponent<LeapCursor>();
		// The wall, like Music, is a prefab: it is out of Engine.objects, so it gets no frames or
		// collisions, and only its clones made by Instantiate join the scene.
		spawner.cube = Wall<menuPlacement>();
		spawner.speed = 2;
		spawner.ui = canvas;
		spawner.musicObject = Prefab("Music");
		spawner.musicObject.AddComponent<AudioSource>();
		spawner.musicObject.AddComponent<DontDestroy>();
		foreach (GameObject button in new[] { play, about, quit })
			button.AddComponent<hoverFade>().mouse = (RectTransform)cursor.transform;
		leapCursor.play = (RectTransform)play.transform;
		leapCursor.instructions = (RectTransform)about.transform;
		leapCursor.quit = (RectTransform)quit.transform;
		leapCursor.waitTime = 1;
		leapCursor.black = Black(canvas, cursor);
		leapCursor.about = instructions;
	}

	static void Game () {
		GameObject camera = Camera();
		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<MeshRenderer>();
		player.AddComponent<Collider>();
		// At scale 0.5, against a wall of 0.5 by 10 by 1, Engine.Overlap reports a touch when the
		// centres are less than 0.5 apart in x, 5.25 in y and 0.75 in z.
		player.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		player.AddComponent<Movement>().explosion = Prefab("Explosion");
		camera.AddComponent<CamController>().player = player.transform;
		GameObject spawnerObject = new GameObject("Spawner") { tag = "GameController" };
		Spawner spawner = spawnerObject.AddComponent<Spawner>();
		spawner.cube = Wall<Placement>();
		spawner.speed = 5;
		Pause pause = spawnerObject.AddComponent<Pause>();
		GameObject background = new GameObject("Background");
		background.AddComponent<Renderer>();
		background.AddComponent<Background>().sky = new Color(0.53f, 0.81f, 0.92f);
		GameObject daylight = new GameObject("Daylight");
		daylight.AddComponent<Light>();
		daylight.AddComponent<Light_fader>();
		new GameObject("Ground").AddComponent<Ground_Mover>().transform.position = new Vector3(0, -6);

		GameObject canvas = UI("Canvas", null);
		GameObject ready = UI("Ready", canvas);
		ready.AddComponent<Text>();
		Restart restart = ready.AddComponent<Restart>();
		GameObject score = UI("Score", canvas);
		score.tag = "Score";
		score.AddComponent<Text>();
		score.AddComponent<Score>();
		UI("HS", canvas).AddComponent<Text>();
		GameObject highscore = UI("Highscore", canvas);
		highscore.AddComponent<Text>();
		GameObject replay = Button(canvas, "Restart", "Play Again", 420), toMenu = Button(canvas, "ToMenu", "Main Menu", 320);
		GameObject orb = UI("Orb", canvas);
		orb.AddComponent<Image>().enabled = false;
		Align align = orb.AddComponent<Align>();
		GameObject leap = Cursor(canvas, "Leap");
		GameCursor cursor = leap.AddComponent<GameCursor>();
		leap.SetActive(false);
		GameObject black = Black(canvas, leap);

		// Chained assignments hand the same objects to several scripts: the Restart button is both
		// Restart.replayButton and Pause.resume, and the Leap cursor goes to Restart, Align and
		// Pause alike.
		restart.replayButton = pause.resume = replay;
		restart.menuButton = pause.menu = toMenu;
		restart.highscoreText = highscore;
		restart.cursor = align.leap = pause.leap = leap;
		cursor.play = (RectTransform)replay.transform;
		cursor.menu = (RectTransform)toMenu.transform;
		cursor.waitTime = 1;
		cursor.black = pause.black = black;
		cursor.ui = pause.ui = canvas;
		pause.player = player;
	}

	static void Pinch () {
		// Each body is a 1-unit box, and Overlap needs a gap strictly under 1: Ball is 1 above
		// Hand and Box 1 to its right, so no pair touches when the scene starts. Only Hand and
		// Ball have a Rigidbody, so Frame moves only those two.
		GameObject hand = Body("Hand", 0, 2);
		hand.AddComponent<HandModel>();
		hand.AddComponent<MagneticPinch>();
		hand.AddComponent<Rigidbody>();
		Body("Ball", 0, 3).AddComponent<Rigidbody>();
		Body("Box", 1, 2);
	}

	static GameObject Body (string name, float x, float y) {
		GameObject body = new GameObject(name);
		body.AddComponent<Collider>();
		body.transform.position = new Vector3(x, y);
		return body;
	}

	static GameObject Camera () {
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		// With the Camera's orthographicSize of 5, WorldToScreenPoint gives 768 / 10 = 76.8 pixels
		// a unit and maps this camera's x and y to the screen centre (512, 384).
		camera.transform.position = new Vector3(0, 0, -10);
		return camera;
	}

	// Outside the scene: not found, not updated, until instantiated.
	static GameObject Prefab (string name) {
		GameObject prefab = new GameObject(name);
		// The GameObject constructor has just added it to Engine.objects; removing it keeps it out
		// of Find, FindWithTag and Frame, while components can still be added.
		Engine.objects.Remove(prefab);
		return prefab;
	}

	static GameObject Wall<T> () where T : Component, new() {
		GameObject wall = Prefab("Wall");
		wall.AddComponent<Collider>();
		wall.AddComponent<T>();
		wall.transform.localScale = new Vector3(0.5f, 10, 1);
		return wall;
	}

	// A UI object: a rect in screen pixels, by its centre and size; the whole screen unless given.
	static GameObject UI (string name, GameObject parent, float x = 512, float y = 384, float width = 1024, float height = 768) {
		GameObject o = new GameObject(name);
		RectTransform rect = o.AddComponent<RectTransform>();
		// Only the parent link is set, and position stays in screen pixels rather than relative to
		// the parent, so a child meant to sit on its parent repeats the parent's centre, as
		// Button's label does.
		rect.parent = parent == null ? null : parent.transform;
		rect.position = new Vector3(x, y);
		// The rect is offset from the centre: the defaults give (-512, -384, 1024, 768), so
		// GetWorldCorners runs from (0, 0) to (1024, 768).
		rect.rect = new Rect(-width / 2, -height / 2, width, height);
		return o;
	}

	static GameObject Button (GameObject canvas, string name, string label, float y) {
		GameObject button = UI(name, canvas, 512, y, 240, 80);
		button.AddComponent<Image>();
		UI("Text", button, 512, y, 240, 80).AddComponent<Text>().text = label;
		return button;
	}

	static GameObject Cursor (GameObject canvas, string name) {
		GameObject cursor = UI(name, canvas, 0, 0, 0, 0);
		cursor.AddComponent<Image>();
		return cursor;
	}

	static GameObject Black (GameObject canvas, GameObject cursor) {
		GameObject black = UI("Black", canvas);
		black.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		Fader fader = black.AddComponent<Fader>();
		fader.black = new Color(0, 0, 0, 1);
		fader.invis = new Color(0, 0, 0, 0);
		fader.leapCursor = cursor;
		return black;
	}
}
