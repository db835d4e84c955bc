using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using GooglePlayGames;
using UnityEngine;

// Runs the host in process on typed commands, with a new game state each time, as a new start would.
static class Host {
	public const string Start = "scene: start\nHeyzap started\nPlay Games activated\nPlay Games signed in\nanalytics: Start screen\n";
	public const string Pack1 = "click PlayButton PlayGame\nclick PackSelect OpenLevelPack 1\n";

	// Maps are given for the levels of pack 1 in order; a null one is missing.
	public static string Play (string commands, params string[] maps) {
		typeof (DataBean).GetField ("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		PlayGamesPlatform.Instance = null;
		string[] paths = maps.Select ((map, i) => "levels/" + LevelsConst.getLevelName (i + 1)).ToArray ();
		for (int i = 0; i < maps.Length; i++) {
			Resources.registered [paths [i]] = maps [i] == null ? null : new TextAsset { text = maps [i] };
		}
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			Program.Run (new StringReader (commands));
		} finally {
			foreach (string path in paths) {
				Resources.registered.Remove (path);
			}
		}
		return output.ToString ();
	}

	// A map of rows of comma separated cells.
	public static string Map (params string[] rows) {
		return "width=" + rows [0].Split (',').Length + "\nheight=" + rows.Length + "\ndata=\n" + string.Join (",\n", rows) + ",\n";
	}

	public static string LastScene (string output) {
		MatchCollection scenes = Regex.Matches (output, "scene: (.*)");
		return scenes [scenes.Count - 1].Groups [1].Value;
	}

	public static string Position (string output, string name) {
		return Regex.Match (output, Regex.Escape (name) + @" \(([^)]*)\)").Groups [1].Value;
	}
}
