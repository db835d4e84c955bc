// Stand-in for the Google Analytics V3 plugin: screens logged are printed.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {

	public void LogScreen (string title) {
		Console.WriteLine ("analytics: " + title);
	}
}
