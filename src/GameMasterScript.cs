/*
 * Keeps a stage's state on the Main Camera. ItemGet changes the star count or the heroine's
 * stamina or speed, the pause button toggles StopFlag, and Update advances TimeNow while not
 * paused. Once DeathFlag is set, or BossEndFlag is set, or the heroine passes GoalDistance, Update
 * takes the end path a single time, guarded by EndFlag. A clear first saves each record that beats
 * PlayerPrefs. Either way SceneMove then fades out, loads StageSelectScene and fades in.
 */
using UnityEngine;

/// <summary>
/// On the Main Camera of a stage: items, the pause, the stage's clock, and the end of the stage
/// (clear, with the records saved, or game over).
/// </summary>
public class GameMasterScript : MonoBehaviour {

	//アイテムの種類(SE/Effectのリソース名にも使う)
	public enum ITEMNAME{Star,Heart,Swirl};

	public GameObject UnityChan;					//ユニティちゃん
	public bool StopFlag;							//ポーズ判定
	public bool DeathFlag;							//ゲームオーバー判定
	public bool BossEndFlag;						//ボスを倒した判定
	public float GoalDistance;						//ゴールのX(ボスステージは0)
	public int StarNum;								//取ったスターの数
	public float TimeNow;							//ステージの経過時間
	public int HeartStamina = 30;					//ハートで回復する体力
	public float SwirlSpeedRate = 2.0f;				//渦巻きで上がる速さの倍率
	bool EndFlag;									//ステージ終了処理済み

	//SEを一回鳴らす
	public void SEPlay (string Name) {
		audio.PlayOneShot (Resources.Load (Name) as AudioClip);
	}

	//アイテムのゲット処理
	public void ItemGet (ITEMNAME Item) {
		UnityChanMoveScipt MoveScipt = UnityChan.GetComponent<UnityChanMoveScipt> ();
		if (Item == ITEMNAME.Star) {
			StarNum++;
		} else if (Item == ITEMNAME.Heart) {
			// Stamina is capped at the maximum; for example, 85 plus 30 gives 100.
			MoveScipt.Stamina = Mathf.Min (MoveScipt.StaminaMax, MoveScipt.Stamina + HeartStamina);
		} else if (Item == ITEMNAME.Swirl) {
			//MoveSpeedOrderより速くなり、だんだん戻る
			MoveScipt.MoveSpeedNow = MoveScipt.MoveSpeedOrder * SwirlSpeedRate;
		}
	}

	//ポーズボタン
	public void PauseButtonPush () {
		StopFlag = !StopFlag;
	}

	void Update () {
		if (EndFlag) {
			return;
		}
		if (DeathFlag) {
			EndFlag = true;
			SceneMove ();
		} else if (BossEndFlag || (GoalDistance > 0 && UnityChan.transform.position.x >= GoalDistance)) {
			EndFlag = true;
			StageClear ();
			SceneMove ();
		} else if (!StopFlag) {
			TimeNow += Time.deltaTime;
		}
	}

	//XPを計算して、前の記録を超えたものを保存
	void StageClear () {
		string Stage = Application.loadedLevelName;
		ScoreTableScript Table = GetComponent<ScoreTableScript> ();
		// Two table values are multiplied, divided by the elapsed time and truncated, then stars
		// are added. For example, a product of 600 over 30 seconds with 2 stars gives 22.
		int Score = (int)(Table.ScoreBasicTable (Stage, false) * Table.ScoreBasicTable (Stage, true) / TimeNow) + StarNum;
		int HighScore;
		// The high score is stored as a string, so a missing or unparsable value counts as no
		// record.
		if (!int.TryParse (PlayerPrefs.GetString (Stage + "_HighScore"), out HighScore) || Score > HighScore) {
			PlayerPrefs.SetString (Stage + "_HighScore", Score.ToString ());
		}
		if (StarNum > PlayerPrefs.GetInt (Stage + "_StarNum")) {
			PlayerPrefs.SetInt (Stage + "_StarNum", StarNum);
		}
		float BestTime = PlayerPrefs.GetFloat (Stage + "_Time");
		// A stored 0 means no time has been saved yet.
		if (BestTime == 0 || TimeNow < BestTime) {
			PlayerPrefs.SetFloat (Stage + "_Time", TimeNow);
		}
	}

	//ステージ選択へ戻る
	void SceneMove () {
		FadeCamera.Instance.FadeOut (0.5f, () => {
			Application.LoadLevel ("StageSelectScene");
			FadeCamera.Instance.FadeIn (0.5f, () => {
			});
		});
	}
}
