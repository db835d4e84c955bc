/*
 * Pack level-list screen: logs the current pack to analytics, plays menu music when sound is on,
 * returns to the main scene on Escape, and starts the chosen level.
 */
using UnityEngine;
using GA.API;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {


	public GoogleAnalyticsV3 googleAnalytics;

	// Use this for initialization
	void Start () {
		googleAnalytics.LogScreen ("Pack-" + PlayerPrefs.GetInt ("pack"));
		if (PlayerPrefs.GetInt ("soundOn") == 1) {	
			AudioSource audios = gameObject.AddComponent<AudioSource> ();
			audios.clip = Resources.Load<AudioClip> ("sounds/Arcade The Boss");		
			audios.Play ();
		}

	}

	public void GoBack(){
		Application.LoadLevel("main");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {				
			GoBack();
		}
	}	

	
	/// <summary>
	/// The game scene's LevelGenerator reads this level number.
	/// </summary>
	public void RunLevel(int lvl){
		DataBean.Instance.level = lvl;
		Application.LoadLevel("game");
	}
}
