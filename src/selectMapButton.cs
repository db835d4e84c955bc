/*
 * One level tile on the map screen. It stays locked until the previous level has a time, shows the
 * stored result and the overall level number, and starts its level.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectMapButton : MonoBehaviour {	

	public int level;

	private bool locked = false;

	// Use this for initialization
	void Start () {
		int pack = PlayerPrefs.GetInt("pack");

		// A skipped previous level (0) also unlocks this one.
		if (level > 1 && DataBean.Instance.getLevelTime(pack,level-1) < 0 ) {
		
			gameObject.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("box_locked");		
		
			Transform text = transform.FindChild("Result");  		
			text.gameObject.GetComponent<Text> ().text = string.Empty;
			text = transform.FindChild("Text");  		
			text.gameObject.GetComponent<Text> ().text = string.Empty;
			locked = true;
			return;
		} 
		
		int  sec = DataBean.Instance.getLevelTime(pack,level);
		
		Transform t = transform.FindChild("Result");  		
		Text res = t.gameObject.GetComponent<Text> ();
		// A time of 42 shows "42 s", 0 shows "SKIPED", and -1 shows "-".
		res.text = sec > 0 ? sec + " s" : sec == 0 ? "SKIPED" : "-";
		
		if (sec == 0) {
			res.color = Color.red;
		}
		
		Transform t2 = transform.FindChild("Text");  		
		t2.gameObject.GetComponent<Text> ().text = (string.Empty + ((pack - 1) * 6 + level));	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void RunLevel(){	
	
		if (locked) return;
		// Picking a different level resets the retry count used by LevelLost's achievement.
		if (DataBean.Instance.level != level) {
			DataBean.Instance.retries = 0;
		}
		DataBean.Instance.level = level;
		Application.LoadLevel("game");
	}
}
