using UnityEngine;

/// <summary>
/// On each StageNNN_k button: when its stage is the one selected, fills its stage's ScoreBack labels
/// with the saved XP, time and stars.
/// </summary>
public class StageButtonScript : MonoBehaviour
{
	void StageSlect (string SelectStageName)
	{
		if (SelectStageName == name) {
			Transform Back = transform.parent.FindChild ("ScoreBack");
			Back.FindChild ("XPLabel").GetComponent<UILabel> ().text = PlayerPrefs.GetString (name + "_HighScore");
			Back.FindChild ("TimeLabel").GetComponent<UILabel> ().text = PlayerPrefs.GetFloat (name + "_Time").ToString ("F2");
			Back.FindChild ("StarLabel").GetComponent<UILabel> ().text = PlayerPrefs.GetInt (name + "_StarNum").ToString ();
		}
	}
}
