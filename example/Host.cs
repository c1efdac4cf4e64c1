// The host's side of the player: starts a scene and carries out the input commands.
using System.Globalization;
using Kayac.Lobi.SDK;
using UnityEngine;

public static class Host
{
	/// <summary>A new start of the player at the named scene; PlayerPrefs are read from their file.</summary>
	public static void Start (string scene)
	{
		// Both hooks must be set before LoadScene, which calls SceneBuilder to build the scene,
		// and before any Resources.Load, which reaches AssetMaker.
		Engine.SceneBuilder = Scenes.Build;
		Engine.AssetMaker = Scenes.Asset;
		Engine.Reset ();
		// The Lobi account and the sent scores are static and are not cleared by Engine.Reset, so
		// they are cleared here to make each start begin signed out with no rankings.
		LobiCoreBridge.Account = null;
		LobiRankingAPIBridge.Scores.Clear ();
		Engine.LoadScene (scene);
	}

	/// <summary>
	/// tap X Y | flick up|down|right | click NAME | wait SECONDS | show
	/// </summary>
	public static void Command (string line)
	{
		// RemoveEmptyEntries drops the empty words that repeated spaces would make, so a blank or
		// all-space line gives zero words and is ignored.
		string[] word = line.Split (new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return;
		}
		switch (word [0]) {
		case "tap":
			// A tap presses and releases at the same point, so the finger moves zero pixels, which
			// is within the heroine's 50-pixel flick range.
			Touch (Number (word [1]), Number (word [2]), 0, 0);
			break;
		case "flick":
			// Example: "flick up" presses at (400, 240) and releases at (400, 340), and "flick
			// right" releases at (500, 240). Both moves are 100 pixels, past the heroine's
			// 50-pixel range. Any other direction word releases where it pressed and so acts as a
			// tap.
			Touch (400, 240, word [1] == "right" ? 100 : 0, word [1] == "up" ? 100 : word [1] == "down" ? -100 : 0);
			break;
		case "click":
			GameObject button = GameObject.Find (word [1]);
			if (button == null || button.GetComponent<UIButton> () == null) {
				Engine.Print ("no button " + word [1]);
				return;
			}
			// No input reaches a scene before its Start has run.
			Engine.StartScripts ();
			// The message reaches UIButton.OnClick, which runs the handler the scene wired. The
			// following Step then lets the handler's effects, such as a queued scene load, take
			// place within one frame.
			button.SendMessage ("OnClick");
			Engine.Step ();
			break;
		case "wait":
			Wait (Number (word [1]));
			break;
		case "show":
			Show ();
			break;
		default:
			Engine.Print ("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static void Touch (float x, float y, float dx, float dy)
	{
		// Press and release each get a frame of their own because Step clears the input at the end
		// of every frame. Scripts see the button go down in one Update and come up in the next.
		Input.Press (x, y);
		Engine.Step ();
		Input.Release (x + dx, y + dy);
		Engine.Step ();
	}

	public static void Wait (float seconds)
	{
		// Frames are counted at 60 a second and rounded. For example, "wait 0.5" runs 30 frames,
		// and zero or a negative time runs none.
		for (int frame = (int)System.Math.Round (seconds * 60); frame > 0; frame--) {
			Engine.Step ();
		}
	}

	static void Show ()
	{
		Engine.Print ("scene " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Live ()) {
			UILabel label = go.GetComponent<UILabel> ();
			if (label != null) {
				// Path gives the full hierarchy, such as "ScrollView/Stage001/ScoreBack/XPLabel".
				// Newlines are escaped so that each label prints on one output line.
				Engine.Print ("label " + Path (go.transform) + ": " + label.text.Replace ("\n", "\\n"));
			}
			UITexture texture = go.GetComponent<UITexture> ();
			if (texture != null) {
				Engine.Print ("texture " + go.name + ": " + (texture.mainTexture ? texture.mainTexture.name : ""));
			}
			if (go.particleSystem != null) {
				Engine.Print ("effect " + go.name);
			}
			if (go.GetComponent<ItemScirpt> () != null) {
				Engine.Print ("item " + Place (go));
			}
			BallScript ball = go.GetComponent<BallScript> ();
			if (ball != null) {
				Engine.Print ("ball " + Place (go) + " " + ball.BallSte);
			}
			MonsterScript monster = go.GetComponent<MonsterScript> ();
			if (monster != null) {
				// The as cast gives null for ordinary monsters, so HP is printed only for bosses.
				BossMonsterScipt boss = monster as BossMonsterScipt;
				Engine.Print ("enemy " + Place (go) + " anime " + monster.AnimeNameNow + (boss != null ? " HP " + boss.HP : "") + (monster.DeathFlag ? " dying" : ""));
			}
		}
		GameObject heroine = GameObject.FindGameObjectWithTag ("Player");
		GameMasterScript master = Camera.main?.GetComponent<GameMasterScript> ();
		// Both objects exist only in stage scenes: the heroine is tagged Player, and
		// GameMasterScript sits on the main camera.
		if (heroine != null && master != null) {
			UnityChanMoveScipt move = heroine.GetComponent<UnityChanMoveScipt> ();
			Engine.Print (string.Format (CultureInfo.InvariantCulture, "heroine x {0:F2} lane {1} speed {2:F2} stamina {3} anime {4}",
				heroine.transform.position.x, move.LineNo, move.MoveSpeedNow, move.Stamina, move.AnimeNameNow));
			Engine.Print (string.Format (CultureInfo.InvariantCulture, "stars {0} time {1:F2} StopFlag {2} DeathFlag {3} BossEndFlag {4}",
				master.StarNum, master.TimeNow, master.StopFlag, master.DeathFlag, master.BossEndFlag));
		}
	}

	/// <summary>The object's name and where it is: "NAME x X y Y".</summary>
	static string Place (GameObject go)
	{
		return string.Format (CultureInfo.InvariantCulture, "{0} x {1:F2} y {2:F2}", go.name, go.transform.position.x, go.transform.position.y);
	}

	static string Path (Transform t)
	{
		// The path is built from the root down by recursing through the parents, so a root object
		// prints just its own name.
		return t.parent == null ? t.name : Path (t.parent) + "/" + t.name;
	}
}
