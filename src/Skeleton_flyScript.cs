/*
 * Flying skeleton that keeps SkeletonScript's action logic but uses its own clip names, death clip
 * and child object. After the base Update, it bobs vertically while unpaused and alive.
 */
using UnityEngine;

public class Skeleton_flyScript : SkeletonScript {

	//移動
	float MoveSpeedYNow;
	readonly float SpeedBorder = 1.8f;
	readonly float MoveSpeedYRate = 0.05f;
	bool UpMoveFlag = true;
	
	//継承元より
	//初期設定
	public override  void Start () {
		
		//アクションを起こす距離を設定
		//ほぼ画面端からユニティの攻撃エリアがモンスターの目前に被るまで伸ばす
		ActionRage = 6.0f; 
		
		//モーション名等の再初期化
		IdleName = "skeleton_idle1";
		DefaultAnimeName = IdleName;
		AnimeNameNow = DefaultAnimeName;
		AttackName = "skeleton_attack";
		//範囲指定は１秒単位で数える
		//40フレームからいきなりユニちゃんに刺されたように見えるので、30フレームからで調整
		DeathEndTime = 0.3f;
		DeathName = "skeleton_die";
		//アニメーションしているオブジェクトを設定
		Anime = gameObject.transform.Find ("skeleton_fly").gameObject.animation;
	}
	
	public override  void Update () {
		
		//停止でなかったら動く
		base.Update ();
		if (!StopFlag && !DeathFlag) {
			//モンスターのコントローラ情報
			CharacterController MonsterCharacterController = GetComponent<CharacterController> ();
		
			//浮遊の設定
			if (UpMoveFlag && MoveSpeedYNow > SpeedBorder) {
				UpMoveFlag = false;
			} else if (!UpMoveFlag && MoveSpeedYNow < -SpeedBorder) {
				UpMoveFlag = true;
			}
			//移動速さ
			if (UpMoveFlag) {
				MoveSpeedYNow += MoveSpeedYRate;
			} else {
				MoveSpeedYNow -= MoveSpeedYRate;
			}
			//初めに向いた方向に攻撃モーションまでをまっすぐ移動
			Vector3 SCDef = new Vector3 (MoveSpeedNow, MoveSpeedYNow, 0);

			//移動開始
			MonsterCharacterController.Move (SCDef * Time.deltaTime);
		}
	}
	
}
