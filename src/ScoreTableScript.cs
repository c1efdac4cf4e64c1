/*
 * Maps a stage key to one of two fixed base values: a time value when TimeFlag is set, otherwise a
 * score value. Keys take the form "StageNNN_M", with five entries for each of four stages.
 */
using UnityEngine;

public class ScoreTableScript : MonoBehaviour {

	/// <summary>
	/// For example, ("Stage002_3", true) returns 20 and ("Stage002_3", false) returns 235.
	/// </summary>
	public int ScoreBasicTable(string Key, bool TimeFlag)
	{
		switch (Key) {
		case "Stage001_1":	
			if(TimeFlag){return 30;}else{return 155;}
		case "Stage001_2":	
			if(TimeFlag){return 20;}else{return 110;}
		case "Stage001_3":	
			if(TimeFlag){return 29;}else{return 175;}
		case "Stage001_4":	
			if(TimeFlag){return 22;}else{return 135;}
		case "Stage001_5":	
			if(TimeFlag){return 13;}else{return 400;}

		case "Stage002_1":	
			if(TimeFlag){return 23;}else{return 205;}
		case "Stage002_2":	
			if(TimeFlag){return 25;}else{return 225;}
		case "Stage002_3":	
			if(TimeFlag){return 20;}else{return 235;}
		case "Stage002_4":	
			if(TimeFlag){return 25;}else{return 155;}
		case "Stage002_5":	
			if(TimeFlag){return 20;}else{return 400;}

		case "Stage003_1":	
			if(TimeFlag){return 28;}else{return 185;}
		case "Stage003_2":	
			if(TimeFlag){return 23;}else{return 175;}
		case "Stage003_3":	
			if(TimeFlag){return 24;}else{return 260;}
		case "Stage003_4":	
			if(TimeFlag){return 23;}else{return 300;}
		case "Stage003_5":	
			if(TimeFlag){return 30;}else{return 400;}

		case "Stage004_1":	
			if(TimeFlag){return 20;}else{return 140;}
		case "Stage004_2":	
			if(TimeFlag){return 27;}else{return 100;}
		case "Stage004_3":	
			if(TimeFlag){return 25;}else{return 200;}
		case "Stage004_4":	
			if(TimeFlag){return 25;}else{return 200;}
		case "Stage004_5":	
			if(TimeFlag){return 45;}else{return 400;}


		// Unlisted keys, and also null, land here and return 100 whatever TimeFlag is.
		default:
			return 100;
		}


	}
}
