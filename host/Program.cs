// The host: does the engine's part for the scripts in src/. It registers the scenes, prefabs and
// blank art, loads "start", then reads one command a line and runs a frame after each.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo ("Tests")]

/// <summary>
/// Register fills Engine.scenes and Resources.registered; Run then starts the "start" scene and
/// turns each input line into engine state followed by one or more Engine.Frame calls.
/// </summary>
public class Program {

	static void Main () {
		Run (Console.In);
	}

	/// <summary>
	/// Input.key, Input.tap and Engine.input are cleared at the end of Engine.Frame, so a key, tap
	/// or click lasts only for the first frame of its line. Any other word, screen or an empty line
	/// just runs one frame.
	/// </summary>
	public static void Run (TextReader input) {
		Register ();
		Engine.Start ("start");
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) {
			string[] w = line.Split (' ');
			int frames = 1;
			switch (w [0]) {
			case "pref":
				// Engine.Start has already cleared PlayerPrefs, so values set here survive into
				// the Start calls of the next frame.
				PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				break;
			case "click":
				// Frame calls this after physics and before Update, and the lambda keeps this
				// line's words.
				Engine.input = () => Click (w);
				break;
			case "key":
				Input.key = (KeyCode)Enum.Parse (typeof (KeyCode), w [1]);
				break;
			case "tap":
				Input.tap = true;
				break;
			case "wait":
				// Seconds become 0.02 steps: wait 0.3 gives 15 frames, wait 1 gives 50, and wait 0
				// runs none.
				frames = (int)Math.Round (float.Parse (w [1]) / Time.deltaTime);
				break;
			}
			for (int i = 0; i < frames && !Engine.quit; i++) {
				Engine.Frame ();
			}
			if (w [0] == "screen") {
				PrintScreen ();
			}
		}
	}

	static void Click (string[] w) {
		// Only objects active in the hierarchy are found. The remaining words are parsed as ints,
		// so click PackSelect OpenLevelPack 1 calls OpenLevelPack(1), and Engine.Send skips a
		// method with another parameter count.
		GameObject o = GameObject.Find (w [1]);
		if (o == null) {
			Console.WriteLine ("no active object " + w [1]);
		} else {
			Engine.Send (o, w [2], w.Skip (3).Select (a => (object)int.Parse (a)).ToArray ());
		}
	}

	static void PrintScreen () {
		// Order follows Engine.objects. Each name gets its parents prefixed, as in
		// Canvas/FinishedText, then world x and y to at most two decimals, any Text in quotes and
		// any sprite name in brackets.
		foreach (GameObject o in Engine.objects.Where (o => o.activeInHierarchy)) {
			string path = o.name;
			for (Transform t = o.transform.parent; t != null; t = t.parent) {
				path = t.gameObject.name + "/" + path;
			}
			Text text = o.GetComponent<Text> ();
			Image image = o.GetComponent<Image> ();
			Console.WriteLine (path + " (" + o.transform.position.x.ToString ("0.##") + ", " + o.transform.position.y.ToString ("0.##") + ")"
				+ (text == null ? "" : " \"" + text.text + "\"") + (image == null ? "" : " [" + (image.sprite == null ? "" : image.sprite.name) + "]"));
		}
	}

	static GameObject Add (string name, Transform parent = null) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		Engine.objects.Add (o);
		return o;
	}

	static GameObject Label (string name, Transform parent = null) {
		GameObject o = Add (name, parent);
		o.AddComponent<Text> ();
		return o;
	}

	static GoogleAnalyticsV3 Analytics () {
		return Add ("GAv3").AddComponent<GoogleAnalyticsV3> ();
	}

	/// <summary>
	/// Prefabs stay out of Engine.objects, so they get no frames and their components get no Awake.
	/// Scripts reach them through Resources.Load of gameentity/ plus the name and then
	/// Object.Instantiate, whose copy is registered and sent Awake.
	/// </summary>
	static GameObject Solid (string name, string tag, float width, float height, bool body) {
		GameObject o = new GameObject (name) { tag = tag };
		o.AddComponent<Renderer> ().size = new Vector2 (width, height);
		o.AddComponent<Collider2D> ();
		if (body) {
			o.AddComponent<Rigidbody2D> ().mass = 4;
			o.AddComponent<Animator> ();
		}
		Resources.registered ["gameentity/" + name] = o;
		return o;
	}

	static void Register () {
		Engine.scenes ["start"] = () => {
			Add ("PlayButton").AddComponent<PlayButton> ();
			Add ("Leaderboard").AddComponent<ShowGoogleLeaderboard> ();
			Add ("Analytics").AddComponent<googleAnalyticsController> ().googleAnalytics = Analytics ();
		};
		Engine.scenes ["main"] = () => Add ("PackSelect").AddComponent<selectPack> ();
		Engine.scenes ["mapselect"] = () => {
			Add ("LevelButton").AddComponent<LevelButton> ().googleAnalytics = Analytics ();
			for (int i = 1; i <= 6; i++) {
				GameObject tile = Add ("Level" + i);
				tile.AddComponent<selectMapButton> ().level = i;
				tile.AddComponent<Image> ();
				Label ("Result", tile.transform);
				Label ("Text", tile.transform);
			}
		};
		Engine.scenes ["game"] = () => {
			LevelGenerator generator = Add ("LevelGenerator").AddComponent<LevelGenerator> ();
			generator.countdownText = Label ("Countdown");
			generator.leveNumberText = Label ("LevelNumber");
			generator.googleAnalytics = Analytics ();
			// Camera.main looks for this tag; the cloud layers are children, so their world
			// positions follow the camera's.
			GameObject camera = Add ("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera> ();
			camera.AddComponent<cameraMove> ();
			Add ("CloudsLayer0", camera.transform);
			Add ("CloudsLayer1", camera.transform);
		};
		Engine.scenes ["levelcompleted"] = () => {
			Label ("FinishedText", Add ("Canvas").transform);
			Add ("LevelFinished").AddComponent<LevelFinished> ();
		};
		Engine.scenes ["levellost"] = () => {
			Add ("LevelLost").AddComponent<LevelLost> ();
			GameObject skip = Add ("SkipButton");
			skip.AddComponent<SkipButton> ();
			Label ("DescriptionText", skip.transform);
		};

		Solid ("Player", "Player", 2, 2.4f, true).AddComponent<PlayerController> ();
		Solid ("Enemy", "Enemy", 2, 2, true).AddComponent<Enemy> ();
		foreach (string block in new[] { "Block", "Block2", "Block3" }) {
			Solid (block, "Block", 2.56f, 2.56f, false);
		}
		Solid ("Finish", "Finish", 2.56f, 2.56f, false);
		Solid ("KillBlock", "Lava", 2.56f, 2.56f, false);
		Solid ("ground", "Lose", 10000, 1, false);
		Resources.registered ["gameentity/DustFX"] = new GameObject ("DustFX");
		Resources.registered ["enemy_explode"] = new GameObject ("enemy_explode");
		// Range(1, 11) yields loop1 through loop11.
		foreach (string clip in new[] { "Arcade The Boss", "Arcade Spring", "puff", "wippy" }.Concat (Enumerable.Range (1, 11).Select (i => "loop" + i))) {
			Resources.registered ["sounds/" + clip] = new AudioClip { name = clip };
		}
		Resources.registered ["box_locked"] = new Sprite { name = "box_locked" };
	}
}
