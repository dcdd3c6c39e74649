using UnityEngine;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour {
	
	/// <summary>
	/// List order sets the level progression that LevelLoadNext follows.
	/// </summary>
	static List<string> levels = new List<string>
	{
		"level 1 terrain7" ,
		"erosion_intro" ,
		"erosion" ,
		"lvl2_robin" ,
		"house_intro" ,
		"house_builder" ,
		"level3-5" ,
		"cows_intro" ,
		"cows" ,
		"4-5" ,
		"pipe_intro" ,
		"PipeScene" ,
		"5-1" ,
		"movie"
	};

	public static void LevelLoadNext(string curLevel) {
		Debug.Log ("new load");
		// A name not in the list gives -1, so the first level loads; after the last one the menu
		// loads.
		int levelIndex = levels.IndexOf (curLevel);
		Application.LoadLevel (levelIndex + 1 < levels.Count ? levels[levelIndex + 1] : "Menu");
	}

}
