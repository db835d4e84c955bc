using UnityEngine;
using GooglePlayGames;
using GA.API;

/// <summary>
/// Buttons that open the Play Games leaderboard and achievements screens.
/// </summary>
public class ShowGoogleLeaderboard : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ShowLeaderboard(){
		int pack = PlayerPrefs.GetInt("pack");
		int level = DataBean.Instance.level; 
		
		PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
	}
	
	public void ShowAchievments(){
		PlayGamesPlatform.Instance.ShowAchievementsUI();		
	}
}
