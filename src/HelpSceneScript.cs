/*
 * Shows how-to-play text and returns to the stage select scene on the first tap. Start fills the
 * two labels with Japanese text, and replaces the text with English on any other system language.
 * LateUpdate reacts to the first left mouse press only. It shows a tap effect and plays a sound,
 * then fades out, loads the next scene and fades back in.
 */
using UnityEngine;

public class HelpSceneScript : MonoBehaviour
{
	bool MoveSceneFlag = false;
	public UILabel Title;
	public UILabel Info;

	void Start () {
		
		Info.text = "[FFFFFF]□[FFD700]星[FFFFFF]を集めて敵を倒して、[FFD700]最速[FFFFFF]でゴールを目指せ！" 
					+ "\n[FFFFFF]□[FFD700]上•下•右にフリック[FFFFFF]するとユニティちゃんがアクションするよ！"
					+ "\n[FFFFFF]□アクションは[FFD700]体力が減る[FFFFFF]よ！残り体力に注意！"
					+ "\n[FFFFFF]□アクション中は[FFD700]敵を吹っ飛ばせ[FFFFFF]る！"
					+ "\n[FFFFFF]□ハートは[FFD700]体力回復！[FFFFFF]渦巻きは[FFD700]加速！[FFFFFF]";
		// The comparison is against the enum's name, so every language other than Japanese,
		// including an unknown one, gets the English text.
		if (Application.systemLanguage.ToString() != "Japanese") {
			Title.text = "How To Play";
			Info.text = "□Take the stars! Defeat the enemy! Aim the goal soon!" 
				+ "\n□ACTION flick to the right or up or down!"
					+ "\n□ACTION use Stamina!"
					+ "\n□ACTION to defeat the enemy!"
					+ "\n□Stamina to recover Heart!Spiral to accelerate!";
		}
	}
	
	void LateUpdate ()
	{
		if (Input.GetMouseButtonDown (0) && !MoveSceneFlag) {
			// Set before the fade starts so that clicks during the half-second fade cannot queue a
			// second scene load.
			MoveSceneFlag = true;
			Vector3 screenToWorld = Input.mousePosition;
			// ScreenToWorldPoint treats z as the distance from the camera, so the effect appears 3
			// units in front of it.
			screenToWorld.z = 3.0f;
			Vector3 EffPosition = Camera.main.ScreenToWorldPoint (screenToWorld);
			GameObject Tap = (GameObject)Instantiate (Resources.Load ("Effect/Tap"), EffPosition, Quaternion.identity);
			// Duration plus start lifetime lets the last emitted particles finish before the
			// object is removed.
			Destroy (Tap, Tap.particleSystem.duration + Tap.particleSystem.startLifetime);
			audio.PlayOneShot (Resources.Load ("SE/Tap") as AudioClip);
			
			// The scene loads only once the fade-out callback runs. The fade-in starts right after
			// the load call.
			SingletonMonoBehaviour<FadeCamera>.Instance.FadeOut (0.5f, () => {
				Application.LoadLevel("StageSelectScene");
				SingletonMonoBehaviour<FadeCamera>.Instance.FadeIn (0.5f, () => {
				});
			});
		}
	}
}
