/*
 * Start-screen controller: sets up ads and the Play Games social platform in Awake, signs the user
 * in, and quits on Escape.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System;
using UnityEngine.SocialPlatforms;

public class PlayButton : MonoBehaviour {

	void Awake () {
		HeyzapAds.start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

		HZVideoAd.fetch("default");

		// Define callback for completed ads
		HZIncentivizedAd.AdDisplayListener listener = (adState, adTag) => {
			// Runs when a rewarded ad completes or is closed. A level with no positive time is
			// recorded as 0, the skipped marker, and the next ad is fetched.
			if ( adState.Equals("incentivized_result_complete") || adState.Equals("hide") ){
				int pack = PlayerPrefs.GetInt("pack");
				int level = DataBean.Instance.level;
				if(pack>0 && level>0 && DataBean.Instance.getLevelTime(pack,level)<1){
					DataBean.Instance.setLevelTime(pack,level,0);
				}
				Application.LoadLevel("mapselect");
				HZIncentivizedAd.fetch("default");

			}
		};
		HZIncentivizedAd.setDisplayListener(listener);

		HZIncentivizedAd.fetch("default");

		PlayGamesClientConfiguration config =
			new PlayGamesClientConfiguration.Builder ().EnableSavedGames ().Build ();
		PlayGamesPlatform.InitializeInstance (config);
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate ();

	}

	
	void Start () {
		Social.localUser.Authenticate ((bool success) => {
		});
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape)) {				
			Application.Quit();
		}
	}	


	public void PlayGame(){
		// Setting level to 0 stops selectPack from showing an ad the next time the pack screen
		// opens.
		DataBean.Instance.level = 0;
		Application.LoadLevel("main");
	}


}
