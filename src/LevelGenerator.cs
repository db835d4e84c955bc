/*
 * Builds a level from a text file in Resources. It loads the file for the current pack and level,
 * parses its width, height and comma-separated grid, and creates a prefab for each known cell
 * code. It then puts ground under the level, starts random looping music, and each frame copies
 * the timer that PlayerController writes to DataBean into the countdown label.
 */
using UnityEngine;
using System.Collections.Generic;
using GA.API;
using UnityEngine.UI;
using GA.Utilities;
using System;


public class LevelGenerator : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	
	public GameObject countdownText;
	public GameObject leveNumberText;

	private int wasSeconds;
	/// <summary>
	/// Maps cell codes from the level file to prefabs; "ground" is not a cell code and is only
	/// placed beneath the grid.
	/// </summary>
	private Dictionary<string, GameObject> entities = new Dictionary<string, GameObject> ();


	// Use this for initialization
	void Start () {
		int pack = PlayerPrefs.GetInt ("pack");
		int level = DataBean.Instance.level;
		
		leveNumberText.GetComponent<Text> ().text = "Level " + ((pack - 1) * 6 + level);
		googleAnalytics.LogScreen ("Level-" + LevelsConst.getLevelName ((pack - 1) * 6 + level));
		int wasSeconds = DataBean.Instance.levelSeconds;
		
		entities.Add ("1", Resources.Load ("gameentity/Player") as GameObject);
		entities.Add ("2", Resources.Load ("gameentity/Block") as GameObject);
		entities.Add ("3", Resources.Load ("gameentity/Finish") as GameObject);
		entities.Add ("4", Resources.Load ("gameentity/Enemy") as GameObject);		
		entities.Add ("5", Resources.Load ("gameentity/KillBlock") as GameObject);		
		entities.Add ("6", Resources.Load ("gameentity/Block2") as GameObject);		
		entities.Add ("7", Resources.Load ("gameentity/Block3") as GameObject);				
		entities.Add ("ground", Resources.Load ("gameentity/ground") as GameObject);
		
		Design.NewEvent ("Play level:" + LevelsConst.getLevelName ((pack - 1) * 6 + level)); 
		
		TextAsset textAsset = Resources.Load ("levels/" + LevelsConst.getLevelName ((pack - 1) * 6 + level), 
		                                      typeof(TextAsset)) as TextAsset;		
		
		// If there is no file for this id, the player is sent back to level selection.
		if (textAsset == null || textAsset.text == null) {
			Application.LoadLevel("mapselect");
			return;
		}
		
		string[] lines = textAsset.text.Split (new[]{"\n"}, StringSplitOptions.RemoveEmptyEntries);
		
		int width = 0;
		int height = 0;
		// A value of -1 means the header is still being read. Once "data=" is seen, this counts
		// the grid lines left to read, so height must come before "data=" or no rows are
		// collected.
		int linesLeft = -1;
		string data = string.Empty;
		foreach (string l in lines) {			
			if (linesLeft == -1) {
				if (l.StartsWith ("width=")) {
					width = Convert.ToInt32 (l.Substring (6));
				}
				if (l.StartsWith ("height=")) {					
					height = Convert.ToInt32 (l.Substring (7));
				}
				if (l.StartsWith ("data=")) {
					linesLeft = height;					
				}
			} else if (linesLeft > 0) {					
				data = data + l;
				linesLeft--;
			}
		}
		
		string[] symbols = data.Split (new[]{","}, StringSplitOptions.None);
		
		int num = 0;
		
		int toRight = 0;
		int toLeft = 1000;
		float y = 0;
				
		// num counts every symbol, including unknown ones, so a skipped code still takes up a grid
		// cell. With width 10, symbol 23 lands at column 3, row 2, at position (7.677, -5.12).
		foreach (string s in symbols) {
			GameObject entity;
			if (entities.TryGetValue (s, out entity)) {
				int x = num % width;
				int row = num / width;				
				Instantiate (entity, new Vector2 (x * 2.559f, row * -2.56f), entity.transform.rotation);
				// y ends up as the row of the last cell placed, which is the lowest row with
				// content.
				y = row * -2.56f;
				if (x > toRight)
					toRight = x;
				
				if (x < toLeft)
					toLeft = x;				
			}		
			num++;
		}				
		
		GameObject ground;
		// The ground is centred under the occupied columns, since (toRight+toLeft)*1.28 is their
		// midpoint in world units; columns 2 to 8 give x 12.8. It sits 8 units below the lowest
		// row.
		if (entities.TryGetValue ("ground", out ground)) {			
			//horizontal
			Instantiate (ground, new Vector2 ((toRight + toLeft) * 1.28f, y - 8), ground.transform.rotation);			
		}
		
		if (PlayerPrefs.GetInt ("soundOn") == 1) {
			GameObject musicObject = Instantiate (new GameObject());
			AudioSource audios = musicObject.AddComponent<AudioSource>();
			// Integer Random.Range excludes the upper bound, so loop1 to loop11 can be chosen.
			audios.clip = Resources.Load ("sounds/loop" + UnityEngine.Random.Range (1, 12)) as AudioClip;
			audios.loop = true;
			audios.volume = 0.5f;
			audios.Play ();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// The label is rewritten only when the whole-second value changes.
		if (DataBean.Instance.levelSeconds != wasSeconds) {
			wasSeconds = DataBean.Instance.levelSeconds;			
			countdownText.GetComponent<Text> ().text = wasSeconds + "s";
		}
	}
}
