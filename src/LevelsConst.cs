/*
 * Maps a 1-based overall level id to a level file name in Resources/levels. The position in the
 * array, not the name, decides which file each pack and level plays.
 */
using UnityEngine;

public class LevelsConst {

	private static string[] levelNames = { "level1-1", "easy1","easy2","easy3","level1-2","level1-3","easy4","easy8","easy5"
		,"level1-4","easy6","easy7","easy9","level1-5","easy12","level1-6","easy10"
		,"level2-1","easy11","level2-2","level2-3","easy13","level2-4","level2-5","easy14","level2-6","easy15"
		,"level3-1","level3-2","level3-3","level3-4","easy16","level3-5","easy17","easy18","easy19","level3-6"
		,"level4-1","easy20","level4-2","easy21","level4-3","level4-4","easy22","level4-5","level4-6"
		,"level5-1","level5-2","level5-3","level5-4","level5-5","level5-6"
		,"level6-1","level6-2","easy23","level6-3","level6-4","easy24","level6-5","level6-6"
		,"level7-1","level7-2","level7-3","level7-4","level7-5","level7-6" 
	};

	public static string getLevelName(int id){
		// Id 1 reads index 0; an id below 1 or past the end throws IndexOutOfRangeException.
		return levelNames [id - 1];
	}
}
