/*
 * Moves the heroine each frame. A press and release farther than FlickRange apart becomes an
 * attack, a lane up or a lane down, and each costs ActionStamina. Her speed eases back toward
 * MoveSpeedOrder, gravity pulls her down, and she lands at her lane's height. She reads StopFlag
 * and DeathFlag from the GameMasterScript on the MainCamera and freezes motion and movement while
 * either is set. Damage costs stamina, halts her, and sets the master's DeathFlag once stamina
 * reaches 0.
 */
using UnityEngine;

/// <summary>
/// The heroine: runs right, and a flick right attacks, up jumps a lane, down drops a lane. Actions
/// cost stamina; damage with no stamina left ends the game.
/// </summary>
public class UnityChanMoveScipt : MonoBehaviour {

	public GameMasterScript Master;
	public string RunName = "RUN00_F";				//走りモーション名
	public string AttackName = "POSE28";			//攻撃モーション名(右フリック)
	public string JumpName = "JUMP00";				//ジャンプモーション名(上フリック)
	public string GetOffName = "JUMP01";			//降りるモーション名(下フリック)
	public string DamageName = "DAMAGED01";			//ダメージモーション名
	public string AnimeNameNow;						//現在のモーション名

	public float MoveSpeedOrder = 6.0f;				//走る速さ
	public float MoveSpeedNow;						//現在の速さ(MoveSpeedOrderに近づく)
	public float SpeedChangeRate = 4.0f;			//速さが1秒で近づく量
	public float JumpSpeed = 12.0f;					//ジャンプの初速
	public float Gravity = 20.0f;					//重力
	public float SpeedY;							//縦の速さ

	public int Stamina = 100;						//体力
	public int StaminaMax = 100;					//体力の最大値
	public int ActionStamina = 10;					//アクションで減る体力
	public int DamageStamina = 25;					//ダメージで減る体力

	public int LineNo;								//今いるレーン(0から2)
	readonly float LineHeight = 2.1f;				//レーンの高さの間隔
	readonly float FlickRange = 50.0f;				//フリックと見なす指の移動量(ピクセル)
	Vector3 StartTouchPos;
	bool StopFlag;
	float AnimationTimeNow;

	void Start () {
		Master = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameMasterScript> ();
		AnimeNameNow = RunName;
		animation.Play (RunName);
	}

	void Update () {
		//ポーズ中とゲームオーバー後は止まる(モーションも止めて、再開時に戻す)
		bool Stop = Master.StopFlag || Master.DeathFlag;
		// Acts only on a change of stop state. The motion's time is saved when stopping and
		// restored when resuming, so the motion continues from where it was frozen.
		if (Stop != StopFlag) {
			StopFlag = Stop;
			if (StopFlag) {
				AnimationTimeNow = animation [AnimeNameNow].time;
				animation.Stop ();
			} else {
				animation [AnimeNameNow].time = AnimationTimeNow;
				animation.Play (AnimeNameNow);
			}
		}
		if (StopFlag) {
			return;
		}
		FlickJudge ();
		//アクションのモーションが終わったら走りに戻る
		if (AnimeNameNow != RunName && animation [AnimeNameNow].time >= animation [AnimeNameNow].length) {
			AnimeNameNow = RunName;
			animation.CrossFade (RunName);
		}
		// Speed moves 4 a second toward MoveSpeedOrder from either side; after a swirl, 12 falls
		// back to 6 in 1.5 seconds.
		if (MoveSpeedNow < MoveSpeedOrder) {
			MoveSpeedNow = Mathf.Min (MoveSpeedOrder, MoveSpeedNow + SpeedChangeRate * Time.deltaTime);
		} else {
			MoveSpeedNow = Mathf.Max (MoveSpeedOrder, MoveSpeedNow - SpeedChangeRate * Time.deltaTime);
		}
		SpeedY -= Gravity * Time.deltaTime;
		GetComponent<CharacterController> ().Move (new Vector3 (MoveSpeedNow, SpeedY, 0) * Time.deltaTime);
		//落ちてきたらレーンの高さに着地
		Vector3 pos = transform.position;
		// She lands only while falling, so a jump's upward SpeedY of 12 carries her above the lane
		// until gravity turns it down.
		if (SpeedY <= 0 && pos.y <= LineNo * LineHeight) {
			pos.y = LineNo * LineHeight;
			SpeedY = 0;
			transform.position = pos;
		}
	}

	//フリック判定(走っている時だけアクションする)
	void FlickJudge () {
		if (Input.GetMouseButtonDown (0)) {
			StartTouchPos = Input.mousePosition;
		}
		// No action is taken while another motion plays or when stamina is below ActionStamina.
		// This check runs before the direction is read.
		if (!Input.GetMouseButtonUp (0) || AnimeNameNow != RunName || Stamina < ActionStamina
		    || Vector3.Distance (StartTouchPos, Input.mousePosition) <= FlickRange) {
			return;
		}
		float x = Input.mousePosition.x - StartTouchPos.x;
		float y = Input.mousePosition.y - StartTouchPos.y;
		string Name = null;
		// The larger axis decides. (100, 0) attacks and (0, 100) climbs a lane. An exact diagonal
		// such as (60, 60) matches no branch.
		if (x > Mathf.Abs (y)) {
			Name = AttackName;
		} else if (y > Mathf.Abs (x) && LineNo < 2) {
			LineNo++;
			SpeedY = JumpSpeed;
			Name = JumpName;
		} else if (-y > Mathf.Abs (x) && LineNo > 0) {
			LineNo--;
			Name = GetOffName;
		}
		// Stamina is charged only when an action was chosen; a flick up in lane 2 costs nothing.
		if (Name != null) {
			Stamina -= ActionStamina;
			MotionStart (Name);
		}
	}

	void MotionStart (string Name) {
		AnimeNameNow = Name;
		animation [Name].time = 0;
		animation.CrossFade (Name);
	}

	//敵に当たった時(SendMessageで呼ばれる)
	public void Damage () {
		Master.SEPlay ("SE/DAMAGED01");
		MotionStart (DamageName);
		Stamina -= DamageStamina;
		// Speed drops to 0 and then eases back up through Update.
		MoveSpeedNow = 0;
		// For example, 20 stamina minus 25 gives -5, which is clamped to 0 and ends the game.
		if (Stamina <= 0) {
			Stamina = 0;
			Master.DeathFlag = true;
		}
	}
}
