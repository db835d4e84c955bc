/*
 * Offers to skip the current level by watching a rewarded ad; the listener set in PlayButton
 * records the skip.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkipButton : MonoBehaviour {

	private bool canSkip = true;

	// Use this for initialization
	void Start () {
		// Hidden once the level has any stored time, including 0 for skipped.
		if (DataBean.Instance.getLevelTime(PlayerPrefs.GetInt("pack"),DataBean.Instance.level) >= 0 ) {
			
			gameObject.SetActive (false);			
		}

		//check skipeed  - can skip only 1
		int pack = PlayerPrefs.GetInt("pack");
		int skipedLevels = 0;
		for (int i = 1; i <= pack; i++) {
			for (int j=1; j<= 6; j++) {
				if(DataBean.Instance.getLevelTime(i,j) == 0){
					skipedLevels++;
				}
			}
		}
		Debug.Log ("Skipped levels : "+skipedLevels);

		// Counts levels stored as 0 in packs 1 up to the current one. With one level already
		// skipped, skipping is still allowed; with two, it is refused.
		if (skipedLevels > 1) {
			canSkip = false;
			Transform descriptionText = transform.FindChild("DescriptionText");  		
			descriptionText.gameObject.GetComponent<Text> ().text = "To skip this one, finish level skipped before.";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnButtonSkip(){
		if (canSkip && HZIncentivizedAd.isAvailable("default")) {
			HZIncentivizedAd.show("default");
		}

	}
}
