using UnityEngine;
using GA.API;

/// <summary>
/// Logs the start screen to analytics.
/// </summary>
public class googleAnalyticsController : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {
		googleAnalytics.LogScreen ("Start screen");
	}
	
	// Update is called once per frame
	void Update () {		
	}
}
