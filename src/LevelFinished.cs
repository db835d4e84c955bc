/*
 * Runs once when the completion scene opens. It saves the time if it is a new best, logs and shows
 * it, submits the overall level number to the leaderboard, and unlocks the achievements that
 * apply.
 */
using UnityEngine;
using UnityEngine.UI;
using GA.API;
using GooglePlayGames;

public class LevelFinished : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int seconds = DataBean.Instance.levelSeconds;
		int pack = PlayerPrefs.GetInt("pack");
		int level = DataBean.Instance.level;
		
		int prevTime = DataBean.Instance.getLevelTime(pack,level);
		
		// A stored time below 1 (-1 for never finished, 0 for skipped) is always replaced;
		// otherwise only a faster time is saved.
		if (prevTime > seconds || prevTime<1) {
			DataBean.Instance.setLevelTime(pack, level, seconds);		
		} 
		
		Design.NewEvent("Finished level:"+pack+"-"+level,seconds); 
		
		GameObject gobj = GameObject.Find("Canvas"); 
		Transform text = gobj.transform.FindChild("FinishedText");  		
		Text main = text.GetComponent<Text>();  
		main.text = "Level finished in "+seconds+" seconds.";
		
		
		// The score is the overall level number, so pack 2, level 4 reports 10.
		Social.ReportScore((pack-1)*6+level, "LEADERBOARD_ID", success => {
		});
		
		string ach = "";

		// Uses prevTime as read before saving, so this fires only when a real earlier time was
		// beaten.
		if (prevTime > seconds && 
				DataBean.Instance.achievments.TryGetValue("perfectionist",out ach)) {
			Social.ReportProgress (ach, 100.0, success => {
			});
		}
		
		if (pack == 1 && 
				level == 4 && 
				DataBean.Instance.achievments.TryGetValue("got_experience",out ach)) {
			Social.ReportProgress (ach, 100.0, success => {
			});
		}
		
		
		if (pack == 1 && 
				level == 1 && 
				DataBean.Instance.achievments.TryGetValue("first_level",out ach)) {
			Social.ReportProgress (ach, 100.0, success => {
			});
		}
		
		// Pack 3 uses the key "3_grade", for example. A skipped level, stored as 0, blocks the
		// grade.
		if (DataBean.Instance.achievments.TryGetValue(pack+"_grade",out ach)) {
			bool finished = true;
			for (int i=1;i<=6;i++){
				if (DataBean.Instance.getLevelTime (pack, i) <= 0) {
					finished = false;
				}
			}
			if(finished){
				Social.ReportProgress (ach, 100.0, success => {
				});			
			}			
		}
		
		ShareScreen ();
	}
	
	
	void Update () {
		
	}
	
	void ShareScreen(){
		
	}
	
	void OnButtonContinue(){
		
		
		Application.LoadLevel("mapselect");
	}
}
