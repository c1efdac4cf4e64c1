/*
 * Plays a licence voice clip on start and replaces the licence label with an English notice
 * whenever the system language is not Japanese. It also starts a sign-up with the Lobi ranking
 * service, and the reply is only logged. The first tap spawns a tap effect, plays a sound and
 * fades out to the next scene. A saved flag makes that scene the help scene the first time and the
 * stage select scene every time after.
 */
using UnityEngine;

public class LoadSceneScript : MonoBehaviour
{
		/// <summary>
		/// Set on the first tap and never cleared, so taps during the fade are ignored.
		/// </summary>
		private bool MoveSceneFlag;
		public UILabel LiceneLabel;

		void Start ()
		{
				audio.PlayOneShot (Resources.Load ("Voice/Licence") as AudioClip);
		}

		void Awake ()
		{
				Application.targetFrameRate = 60;
		
				// Compares the enum's name as a string, so every language other than Japanese gets
				// the English notice.
				if (Application.systemLanguage.ToString () != "Japanese") {
						LiceneLabel.text = "These contents are licensed under the\n“Unity-Chan“ License Terms and Conditions.\nhttp://unity-chan.com/download/license.html\nYou are allowed to use these contents only if you follow the Character Use Guidelines set by Unity Technologies Japan G.K.,for the usage of its characters.";
				}

				//Lobi Log In
				Kayac.Lobi.SDK.LobiCoreAPIBridge.SignupWithBaseName (gameObject.name, "SignupWithBaseNameCallback", "UnityChan-");

		}

		void SignupWithBaseNameCallback (string message)
		{
				Debug.Log ("called SignupWithBaseNameCallback");
				Debug.Log (message);
		}
	
		void LateUpdate ()
		{
				if (Input.GetMouseButtonDown (0) && !MoveSceneFlag) {
						MoveSceneFlag = true;
						Vector3 Tappos = Input.mousePosition;
						// ScreenToWorldPoint needs a depth, so the effect is placed 3 units in
						// front of the main camera.
						Tappos.z = 3.0f;
						Vector3 Screenpos = Camera.main.ScreenToWorldPoint (Tappos);
						GameObject GameObj = Instantiate (Resources.Load ("Effect/Tap"), Screenpos, Quaternion.identity) as GameObject;
						// Lives for the emission duration plus one particle lifetime, so the last
						// particles can finish.
						Destroy (GameObj, GameObj.particleSystem.duration + GameObj.particleSystem.startLifetime);
		
						audio.PlayOneShot (Resources.Load ("SE/Tap") as AudioClip);

						FadeCamera.Instance.FadeOut (0.5f, () => {
								// GetInt returns 0 for an unset key, so the first run sets the
								// flag and goes to HelpScene.
								if (PlayerPrefs.GetInt ("HELPFlag") == 1) {
										Application.LoadLevel ("StageSelectScene");
								} else {
										PlayerPrefs.SetInt ("HELPFlag", 1);
										Application.LoadLevel ("HelpScene");
								}

								FadeCamera.Instance.FadeIn (0.5f, () => {
								});
						});
				}
		}
}
