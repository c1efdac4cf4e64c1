/*
 * Drives the stage select screen. Start shows an ad and sums the saved high scores and stars of
 * every stage button. It sends those totals to the rankings, or starts a sign-up, and scrolls back
 * to the last played stage. The first tap on a stage button selects it: the background cross-fades
 * when the stage group changes, the score labels are cleared and the selection is sent to every
 * stage button. A second tap on the same button saves and loads that stage. SceneMove allows only
 * one scene change and removes the ad before the fade.
 */
using UnityEngine;

public class StageSelectScript : MonoBehaviour
{
		/// <summary>
		/// Empty means nothing is selected. It is compared with the tapped button's name to detect
		/// a second tap.
		/// </summary>
		string SelectStageName = string.Empty;
		GameObject Ad;

		public GameObject ScrollView;
		public UILabel ScoreLabel;
		public UILabel StarLabel;
		/// <summary>
		/// Which of the two BackTexture slots is currently shown; it toggles between 0 and 1.
		/// </summary>
		int ViewBackNo;
		/// <summary>
		/// Largest press-to-release distance, in pixels, that still counts as a tap rather than a
		/// drag.
		/// </summary>
		readonly float StartTouchPosOrder = 70.0f;
		public TweenAlpha[] FadeAnime;
		public UITexture[] BackTexture;
		string _SceneName;
		bool FadeFlag;
		Vector3 StartTouchPos;

		void Start ()
		{
				Ad = Instantiate (Resources.Load ("Prefab/Basic/Ad")) as GameObject;
				Ad.SetActive (true);
				Ad.GetComponent<AdMasterScript> ().AdShow ();
	
				int TotalScore = 0;
				int TotalStar = 0;
				for (int Widget = 0; Widget < ScrollView.transform.childCount; Widget++) {
						GameObject WidgetObj = ScrollView.transform.GetChild (Widget).gameObject;
						// Only children whose names start with "Stage" count, at both levels.
						// Button names are also the prefixes of their PlayerPrefs keys.
						if (WidgetObj.name.IndexOf ("Stage") == 0) {
								for (int Button = 0; Button < WidgetObj.transform.childCount; Button++) {
										GameObject ButtonObj = WidgetObj.transform.GetChild (Button).gameObject;
										if (ButtonObj.name.IndexOf ("Stage") == 0) {
												int HighScore;
												// High scores are stored as strings, so a missing or
												// unparsable entry adds nothing. A missing star
												// count adds 0.
												if (int.TryParse (PlayerPrefs.GetString (ButtonObj.name + "_HighScore"), out HighScore)) {
														TotalScore += HighScore;
												}

												TotalStar += PlayerPrefs.GetInt (ButtonObj.name + "_StarNum");
										}
								}
						}
				}

				ScoreLabel.text = TotalScore.ToString ();
				StarLabel.text = TotalStar.ToString ();

				// If the service is not ready, the totals are not sent this time.
				if (Kayac.Lobi.SDK.LobiCoreBridge.IsReady ()) {
						Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking (gameObject.name, "SendRankingCallback", "Total_XP", TotalScore);
						Kayac.Lobi.SDK.LobiRankingAPIBridge.SendRanking (gameObject.name, "SendRankingCallback", "Total_Star", TotalStar);
				} else {
						Kayac.Lobi.SDK.LobiCoreAPIBridge.SignupWithBaseName (gameObject.name, "SignupWithBaseNameCallback", "UnityChan-");
				}

				SelectStageName = PlayerPrefs.GetString ("LastPlayStage");
				if (SelectStageName != string.Empty) {
						SelectChange ();
						// Characters 5 to 7 give the stage number, for example "Stage003_2" gives
						// 3.
						int num = int.Parse (SelectStageName.Substring (5, 3));

						Vector3 pos = ScrollView.transform.position;
						// Each stage page is 780 wide. For stage 3, Pos is -1560, x is -4.875 and
						// the clip offset is +1560, so the panel and its clip move in opposite
						// directions.
						int Pos = -(num - 1) * 780;
						pos.x = Pos / 320.0f;
						ScrollView.transform.position = pos;

						UIPanel Panel = ScrollView.GetComponent<UIPanel> ();
						Panel.clipOffset = new Vector2 (-Pos, 0);
				}
		}

		void SendRankingCallback (string message)
		{
				Debug.Log ("SendRankingCallback");
				Debug.Log (message);
		}


		public void StageSlect ()
		{
				// UIButton.current is the button whose click triggered this call.
				if (UIButton.current.name == SelectStageName) {
						PlayerPrefs.SetString ("LastPlayStage", SelectStageName);
						SceneMove (SelectStageName);
				} else {
						SelectStageName = UIButton.current.name;
						SelectChange ();
				}
		}

		void SelectChange ()
		{
				// The first eight characters, such as "Stage003", name the background image. They
				// are compared with the start of the shown texture's string.
				string SelectBackGround = SelectStageName.Substring (0, 8);

				if (SelectBackGround != BackTexture [ViewBackNo].mainTexture.ToString ().Substring (0, 8)) {
						int NowBackGround = ViewBackNo;
						int NewBackGround = (ViewBackNo == 0) ? 1 : 0;
						BackTexture [NewBackGround].mainTexture = Resources.Load ("Image/Stage/" + SelectBackGround) as Texture;

						// Restarts the tween at the old slot's index and the tween at the new
						// slot's index plus 2, so FadeAnime needs four entries.
						FadeAnime [NowBackGround].enabled = true;
						FadeAnime [NowBackGround].ResetToBeginning ();
						FadeAnime [NewBackGround + 2].enabled = true;
						FadeAnime [NewBackGround + 2].ResetToBeginning ();

						ViewBackNo = NewBackGround;
				}
				StageCall ();

		}

		void StageCall ()
		{
				for (int Widget = 0; Widget < ScrollView.transform.childCount; Widget++) {
						GameObject WidgetObj = ScrollView.transform.GetChild (Widget).gameObject;
						if (WidgetObj.name.IndexOf ("Stage") == 0) {
								// Each stage widget must have a ScoreBack child holding these
								// three labels, or the lookup throws.
								GameObject Back = WidgetObj.transform.FindChild ("ScoreBack").gameObject;
								string[] LabelArray = new string[] {"XPLabel","TimeLabel","StarLabel"};
								foreach (string Label in LabelArray) {
										UILabel TempLabel = Back.transform.FindChild (Label).gameObject.GetComponent<UILabel> ();
										TempLabel.text = string.Empty;
								}

								StageButtonSendMessage (WidgetObj);
						}
				}
		}

		void StageButtonSendMessage (GameObject Stage)
		{
				for (int Button = 0; Button < Stage.transform.childCount; Button++) {
						GameObject ButtonObj = Stage.transform.GetChild (Button).gameObject;
						if (ButtonObj.name.IndexOf ("Stage") == 0) {
								// Every stage button receives the selected name through its
								// StageSlect method.
								ButtonObj.SendMessage ("StageSlect", SelectStageName);
						}
				}
		}

		public void SceneMove (string SceneName)
		{
				// FadeFlag is never reset here, so only the first call changes scene. It also
				// stops further tap effects.
				if (!FadeFlag) {
						_SceneName = SceneName;
						Invoke ("SceneMove_", 0.1f);
						FadeFlag = true;
						Ad.GetComponent<AdMasterScript> ().AdStop ();
						Destroy (Ad);
				}
		}

		void SceneMove_ ()
		{
				FadeCamera.Instance.FadeOut (0.5f, () => {
						Application.LoadLevel (_SceneName);
						FadeCamera.Instance.FadeIn (0.5f, () => {
						});
				});
		}
	
		void LateUpdate ()
		{
				// The press position is saved so the release can be told apart from a drag.
				if (Input.GetMouseButtonDown (0)) {
						StartTouchPos = Input.mousePosition;
				}
		
				if (Input.GetMouseButtonUp (0) && !FadeFlag && Vector3.Distance (StartTouchPos, Input.mousePosition) < StartTouchPosOrder) {
						Vector3 Tappos = Input.mousePosition;
						Camera UICamera = GameObject.FindGameObjectWithTag ("UICamera").GetComponent<Camera> ();
						Vector3 Screenpos = UICamera.ScreenToWorldPoint (Tappos);
						GameObject GameObj = Instantiate (Resources.Load ("Effect/Tap"), Screenpos, Quaternion.identity) as GameObject;
						Destroy (GameObj, GameObj.particleSystem.duration + GameObj.particleSystem.startLifetime);
				}
		}

		public void InfoButtonPush ()
		{
				SceneMove ("HelpScene");
		}

		public void EveryplayButtonPush ()
		{
				Everyplay.ShowWithPath ("/feed/game");
		}

		public void RankButtonPush ()
		{
				// Opens the ranking view only when the service is ready, and otherwise starts the
				// sign-up.
				if (Kayac.Lobi.SDK.LobiCoreBridge.IsReady ()) {
						Kayac.Lobi.SDK.LobiRankingBridge.PresentRanking ();
				} else {
						//Lobi Log In
						Kayac.Lobi.SDK.LobiCoreAPIBridge.SignupWithBaseName (gameObject.name, "SignupWithBaseNameCallback", "UnityChan-");
				}
		
		}

		void SignupWithBaseNameCallback (string message)
		{
				Debug.Log (message);
		}


		public void MoreButtonPush ()
		{
				Ad.GetComponent<AdMasterScript> ().WallAdShow ();
		}
}
