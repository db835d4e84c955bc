/*
 * Level-lost scene: logs the loss, and its buttons either return to level selection or retry the
 * level.
 */
using UnityEngine;
using GA.API;
using GooglePlayGames;

public class LevelLost : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int pack = PlayerPrefs.GetInt("pack");
		int level = DataBean.Instance.level;
		
		Design.NewEvent("Level lost:"+pack+"-"+level); 

	}
	
	void OnButtonContinue(){
		Application.LoadLevel("mapselect");
	}

	void OnButtonRetry(){
		// retries is reset only when selectMapButton starts a different level, so this counts
		// retries of one level in a row; the achievement fires exactly on the 30th.
		DataBean.Instance.retries++;
		string ach = "";

		if (DataBean.Instance.retries == 30 && 
		    DataBean.Instance.achievments.TryGetValue("stubborn",out ach)) {
			Social.ReportProgress (ach, 100.0, success => {
			});
		}

		Application.LoadLevel("game");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
