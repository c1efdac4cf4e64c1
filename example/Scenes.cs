// The host's scenes and assets, built in code: what each scene and prefab holds, with blank
// placeholders for the art and sounds.
using System.Text.RegularExpressions;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each name gets a group of five stage buttons in StageSelectScene. Build's pattern accepts
	/// exactly these four worlds.
	/// </summary>
	static readonly string[] Worlds = { "Stage001", "Stage002", "Stage003", "Stage004" };

	public static void Build (string scene)
	{
		// FadeCamera's Awake asks to keep its object across scene loads. One is made only when
		// none is found, so later loads do not add copies.
		if (!Object.FindObjectOfType (typeof(FadeCamera))) {
			new GameObject ("FadeCamera").AddComponent<FadeCamera> ();
		}
		// Every scene gets this camera tagged MainCamera. In stages it also carries
		// GameMasterScript, which UnityChanMoveScipt looks up by this tag and Host.Show reaches
		// through Camera.main.
		GameObject camera = Make ("Main Camera", null, "MainCamera");
		camera.AddComponent<Camera> ();
		if (scene == "LoadScene") {
			LoadScene ();
		} else if (scene == "HelpScene") {
			HelpScene ();
		} else if (scene == "StageSelectScene") {
			StageSelectScene ();
		} else if (Regex.IsMatch (scene, "^Stage00[1-4]_[1-5]$")) {
			Stage (camera, scene);
		} else {
			throw new System.ArgumentException ("no scene " + scene);
		}
	}

	static GameObject Make (string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject (name);
		go.tag = tag;
		go.transform.parent = parent;
		return go;
	}

	static UILabel Label (string name, Transform parent, string text = "")
	{
		UILabel label = Make (name, parent).AddComponent<UILabel> ();
		label.text = text;
		return label;
	}

	static void Button (string name, System.Action onClick, Transform parent = null)
	{
		// The handler is stored on the UIButton, and the host's click command reaches it through
		// the OnClick message.
		Make (name, parent).AddComponent<UIButton> ().onClick = onClick;
	}

	static void LoadScene ()
	{
		GameObject load = Make ("LoadSceneScript");
		load.AddComponent<AudioSource> ();
		load.AddComponent<LoadSceneScript> ().LiceneLabel = Label ("LiceneLabel", null, "このコンテンツはユニティちゃんライセンス条項の元に提供されています。");
		GameObject logo = Make ("Logo");
		logo.AddComponent<Renderer> ();
		Make ("LogoText", logo.transform).AddComponent<Renderer> ();
		logo.AddComponent<RenderFrontThanNGUIScript> ();
	}

	static void HelpScene ()
	{
		GameObject help = Make ("HelpSceneScript");
		help.AddComponent<AudioSource> ();
		HelpSceneScript script = help.AddComponent<HelpSceneScript> ();
		script.Title = Label ("Title", null, "遊び方");
		script.Info = Label ("Info", null);
	}

	static void StageSelectScene ()
	{
		Make ("UICamera", null, "UICamera").AddComponent<Camera> ();
		StageSelectScript select = Make ("StageSelect").AddComponent<StageSelectScript> ();
		select.ScoreLabel = Label ("ScoreLabel", null);
		select.StarLabel = Label ("StarLabel", null);
		select.BackTexture = new UITexture[2];
		for (int i = 0; i < 2; i++) {
			select.BackTexture [i] = Make ("BackTexture" + i).AddComponent<UITexture> ();
		}
		// Resources.Load goes through Asset, which returns a texture named "Stage001". Only the
		// first of the two back slots starts with a picture.
		select.BackTexture [0].mainTexture = Resources.Load ("Image/Stage/Stage001") as Texture;
		// 0 and 1 fade the slots out, 2 and 3 fade them in.
		select.FadeAnime = new TweenAlpha[4];
		for (int i = 0; i < 4; i++) {
			TweenAlpha tween = Make ("FadeAnime" + i).AddComponent<TweenAlpha> ();
			// Tweens 0 and 1 run alpha from 1 to 0, and tweens 2 and 3 from 0 to 1. They start
			// disabled so none runs until a script enables it.
			tween.from = i < 2 ? 1 : 0;
			tween.to = i < 2 ? 0 : 1;
			tween.enabled = false;
			select.FadeAnime [i] = tween;
		}
		GameObject scroll = Make ("ScrollView");
		scroll.AddComponent<UIPanel> ();
		select.ScrollView = scroll;
		foreach (string world in Worlds) {
			Transform stage = Make (world, scroll.transform).transform;
			// Each world's group holds five buttons named like Stage002_3. All of them share the
			// StageSlect handler.
			for (int k = 1; k <= 5; k++) {
				Button (world + "_" + k, select.StageSlect, stage);
				// GetChild(k - 1) finds the button just made, because ScoreBack is added only
				// after the loop. That leaves children 0 to 4 as the buttons in order.
				stage.GetChild (k - 1).gameObject.AddComponent<StageButtonScript> ();
			}
			// StageButtonScript finds this node through its button's parent by the name
			// "ScoreBack". It then reads labels named XPLabel, TimeLabel and StarLabel, so these
			// names must stay in step.
			Transform back = Make ("ScoreBack", stage).transform;
			Label ("XPLabel", back);
			Label ("TimeLabel", back);
			Label ("StarLabel", back);
		}
		Button ("Info", select.InfoButtonPush);
		Button ("Everyplay", select.EveryplayButtonPush);
		Button ("Rank", select.RankButtonPush);
		Button ("More", select.MoreButtonPush);
	}

	static void Stage (GameObject camera, string scene)
	{
		// GameMasterScript plays sounds through the camera's AudioSource. StageClear looks up
		// ScoreTableScript with GetComponent, so both must sit on this same object.
		camera.AddComponent<AudioSource> ();
		GameMasterScript master = camera.AddComponent<GameMasterScript> ();
		StageMoveScript move = camera.AddComponent<StageMoveScript> ();
		camera.AddComponent<ScoreTableScript> ();

		// The Player tag is how BackMoveScript and Host.Show find her.
		GameObject heroine = Make ("unitychan", null, "Player");
		heroine.AddComponent<UnityChanMoveScipt> ();
		heroine.AddComponent<CharacterController> ();
		heroine.AddComponent<Animation> ();
		master.UnityChan = heroine;

		move.FloorArray = new[] { Make ("Floor0"), Make ("Floor1") };
		// The second floor starts at x 600 and the second background at x 260. BackMoveScript
		// reads its starting x in Start, which runs after the build, so these positions must be
		// set here.
		move.FloorArray [1].transform.position = new Vector3 (600, 0, 0);
		move.BackArray = new[] { Make ("Back0"), Make ("Back1") };
		move.BackArray [1].transform.position = new Vector3 (260, 0, 0);
		foreach (GameObject back in move.BackArray) {
			back.AddComponent<BackMoveScript> ();
		}
		Button ("Pause", master.PauseButtonPush);

		for (int i = 0; i < 3; i++) {
			// Three stars sit at x 8, 10 and 12 in lane 0.
			Item<StarScirpt> ("Star", 8 + 2 * i);
		}
		Item<HeartScript> ("Heart", 20);
		Item<SwirlScript> ("Swirl", 30);

		// A "_5" stage returns before GoalDistance is set. GoalDistance stays 0, so only
		// BossEndFlag can clear it.
		if (scene.EndsWith ("_5")) {
			// A boss takes many actions to beat: a heart in each lane every 10 units keeps her stamina up.
			for (int x = 45; x < 1200; x += 10) {
				for (int lane = 0; lane < 3; lane++) {
					Item<HeartScript> ("Heart", x, lane);
				}
			}
			if (scene.StartsWith ("Stage001")) {
				Enemy<Skeleton_angryScript> ("Skeleton_angry", 45, 0, "Skeleton");
			} else if (scene.StartsWith ("Stage002")) {
				Enemy<Skeleton_warriorScript> ("Skeleton_warrior", 45, 0, "Skeleton");
			} else if (scene.StartsWith ("Stage003")) {
				Enemy<Skeleton_mageScript> ("Skeleton_mage", 45, 0, "Skeleton");
			} else {
				Enemy<Skeleton_kingScript> ("Skeleton_king", 45, 1, "Skeleton");
				// The king keeps pace with the heroine; only a swirl's speed lets her catch up with him.
				for (int x = 60; x < 1200; x += 30) {
					Item<SwirlScript> ("Swirl", x, 1);
				}
			}
			return;
		}
		// Small enemies wait in the upper lanes, so that a run along lane 0 meets none of them.
		master.GoalDistance = 150;
		// Enemies are placed every 15 units from x 45 to 135. The last argument names the child
		// that carries the Animation, and null puts it on the enemy itself.
		Enemy<SkeletonScript> ("Skeleton", 45, 1, "Skeleton");
		Enemy<MonguerScript> ("Monguer", 60, 2, null);
		Enemy<Skeleton_flyScript> ("Skeleton_fly", 75, 2, "skeleton_fly");
		Enemy<Skeleton_fly_BossScript> ("Skeleton_fly_Boss", 90, 2, "skeleton_fly");
		Enemy<Skeleton_angry_miniScript> ("Skeleton_angry_mini", 105, 1, "Skeleton");
		Enemy<Skeleton_warrior_miniScript> ("Skeleton_warrior_mini", 120, 1, "Skeleton");
		Enemy<Skeleton_mage_miniScript> ("Skeleton_mage_mini", 135, 1, "Skeleton");
	}

	static void Item<T> (string name, float x, int lane = 0) where T : ItemScirpt, new()
	{
		GameObject item = Make (name);
		// A lane step of 2.1 matches the heroine's LineHeight, so lane 2 is at y 4.2.
		item.transform.position = new Vector3 (x, 2.1f * lane, 0);
		item.AddComponent<T> ();
		item.AddComponent<Collider> ();
	}

	static GameObject Enemy<T> (string name, float x, int lane, string animated) where T : MonsterScript, new()
	{
		GameObject enemy = Make (name, null, "Monster");
		enemy.transform.position = new Vector3 (x, 2.1f * lane, 0);
		enemy.AddComponent<CharacterController> ();
		(animated == null ? enemy : Make (animated, enemy.transform)).AddComponent<Animation> ();
		enemy.AddComponent<T> ();
		return enemy;
	}

	/// <summary>The asset at a Resources path.</summary>
	public static Object Asset (string path)
	{
		// LastIndexOf returns -1 when there is no slash, so the whole path is kept.
		// "Effect/LightBall" gives "LightBall".
		string name = path.Substring (path.LastIndexOf ('/') + 1);
		if (path.StartsWith ("SE/") || path.StartsWith ("Voice/")) {
			// Audio clips keep the full path as their name, while textures and objects keep only
			// the last part.
			return new AudioClip { name = path };
		}
		if (path.StartsWith ("Image/")) {
			return new Texture { name = name };
		}
		GameObject asset;
		if (path == "Prefab/Basic/Ad") {
			asset = Make ("Ad");
			asset.AddComponent<AdMasterScript> ();
			// The ad prefab is made inactive, so Live and the frame loop skip it.
			asset.SetActive (false);
		} else if (path == "Prefab/Item/Ball") {
			asset = Make ("Ball");
			asset.AddComponent<BallScript> ();
			asset.AddComponent<CharacterController> ();
		} else if (path == "Prefab/Item/Star/MonsterStar") {
			asset = Make ("MonsterStar");
			asset.AddComponent<MonsterStarScript> ();
			asset.AddComponent<Collider> ();
		} else if (path == "Prefab/Monster/skeleton_fly_boss") {
			asset = Enemy<Skeleton_fly_BossScript> ("skeleton_fly_boss", 0, 0, "skeleton_fly");
		} else if (path.StartsWith ("Effect/")) {
			asset = Make (name);
			asset.AddComponent<ParticleSystem> ();
			if (path == "Effect/LightBall") {
				asset.AddComponent<LightBallScript> ();
			}
		} else {
			// Any path not matched above throws, rather than returning null.
			throw new System.ArgumentException ("no asset at " + path);
		}
		return asset;
	}
}
