/*
 * Pack selection screen: plays music, may show an ad when returning from a level, and saves the
 * chosen pack.
 */
using UnityEngine;

public class selectPack : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("soundOn") == 1) {	
			AudioSource audios = gameObject.AddComponent<AudioSource> ();
			audios.clip = Resources.Load<AudioClip> ("sounds/Arcade Spring");		
			audios.Play ();
		}		

		// Ads show only after a level was played and at most once every 60 s. Random.Range(0,3)
		// gives 0 to 2, so a video is tried two times in three and an interstitial is shown
		// otherwise. Resetting level to 0 prevents another ad until a level runs again.
		if (DataBean.Instance.level > 0 && Time.realtimeSinceStartup - DataBean.Instance.lastTimeOfAd > 60f) {
			if (Random.Range (0, 3) != 1 && HZVideoAd.isAvailable ("default")) {
				HZVideoAd.show ("default");
				HZVideoAd.fetch ("default");
			} else {
				HZInterstitialAd.show ("default");
			}
			DataBean.Instance.level = 0;
			DataBean.Instance.lastTimeOfAd = Time.realtimeSinceStartup;
		}

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {				
			Application.LoadLevel("start");
		}
	}

	public void OpenLevelPack(int pack){
		// Saved in PlayerPrefs, so the pack survives scene loads and restarts, and the other
		// scenes read it from there.
		PlayerPrefs.SetInt("pack",pack);
		Application.LoadLevel("mapselect");
	}
}
