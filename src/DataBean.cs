/*
 * Holds game state shared across scenes in one lazily created instance, and maps achievement keys
 * to platform achievement ids. Best times are saved in PlayerPrefs under each level's file name. A
 * stored -1 means never finished, 0 means skipped, and a positive value is the time in seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataBean
{

	private static DataBean _instance;
	/// <summary>
	/// Scenes look these up with TryGetValue; the grade keys are built from the pack number plus
	/// "_grade".
	/// </summary>
	public Dictionary<string,string> achievments;
	public int levelSeconds;
	public int level;

	public string screenShot;

	public int retries;
	public float lastTimeOfAd;


	private DataBean ()
	{

		Dictionary<string,string> dict = new Dictionary<string,string> ();
		dict.Add ("first_level","ACHIEVEMENT_ID_FIRST_LEVEL");		
		dict.Add ("got_experience","ACHIEVEMENT_ID_GOT_EXPERIENCE");		
		dict.Add ("perfectionist","ACHIEVEMENT_ID_PERFECTIONIST");		
		dict.Add ("stubborn","ACHIEVEMENT_ID_STUBBORN");
		dict.Add ("1_grade","ACHIEVEMENT_ID_GRADE_1");		
		dict.Add ("2_grade","ACHIEVEMENT_ID_GRADE_2");		
		dict.Add ("3_grade","ACHIEVEMENT_ID_GRADE_3");
		dict.Add ("4_grade","ACHIEVEMENT_ID_GRADE_4");		
		dict.Add ("5_grade","ACHIEVEMENT_ID_GRADE_5");		
		dict.Add ("6_grade","ACHIEVEMENT_ID_GRADE_6");
		dict.Add ("7_grade","ACHIEVEMENT_ID_GRADE_7");

		achievments = dict;
		level = 1;

	}

	public static DataBean Instance {
		get { return getInstance(); }
	}
	
	private static DataBean getInstance () {
		if (_instance == null) {
			_instance = new DataBean();
		}
		return _instance;
	}

	public int getLevelTime(int pack,int level){
		// pack*6+level-6 equals (pack-1)*6+level, the 1-based id LevelsConst expects; pack 2,
		// level 3 gives id 9.
		string filename = LevelsConst.getLevelName (pack * 6 + level - 6);
		if (PlayerPrefs.HasKey ("reztime-" + filename)) {
			return PlayerPrefs.GetInt("reztime-"+filename);
		} else {
			// Falls back to an older "rezult" key for names that start with "level", so "level1-2"
			// reads "rezult1-2".
			if(filename.Substring(0,5) == "level"  
				 && PlayerPrefs.HasKey("rezult"+filename.Substring(5))){
				return PlayerPrefs.GetInt ("rezult" + filename.Substring (5));
			}
		}

		return -1;
	}
	
	public void setLevelTime(int pack,int level,int s){
		string filename = LevelsConst.getLevelName (pack * 6 + level - 6);
		PlayerPrefs.SetInt("reztime-"+filename,s);
	}
	
}
