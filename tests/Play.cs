// Helper: plays the example from its start, as the README's start command does, with its own
// PlayerPrefs file, and gives back what the game printed.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
	readonly string prefs = Path.GetTempFileName ();
	StringWriter output;

	protected Play ()
	{
		File.Delete (prefs);
		Environment.SetEnvironmentVariable ("PLAYERPREFS", prefs);
		Engine.Reset ();
		CultureInfo.CurrentUICulture = new CultureInfo ("en-US");
		UnityEngine.Random.seed = 1;
	}

	/// <summary>A new start of the player at the scene, PlayerPrefs kept from earlier starts.</summary>
	protected string Start (string scene, params string[] commands)
	{
		output = new StringWriter ();
		Engine.Out = output;
		Host.Start (scene);
		return Do (commands);
	}

	/// <summary>Carries out the commands and gives what was printed since the last call.</summary>
	protected string Do (params string[] commands)
	{
		foreach (string command in commands) {
			Host.Command (command);
		}
		string text = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return text;
	}

	protected static T Find<T> (string name) where T : Component
	{
		return GameObject.Find (name).GetComponent<T> ();
	}

	public void Dispose ()
	{
		File.Delete (prefs);
	}
}

/// <summary>Helper for the stage scenes.</summary>
public abstract class StagePlay : Play
{
	protected static UnityChanMoveScipt Heroine { get { return GameObject.FindGameObjectWithTag ("Player").GetComponent<UnityChanMoveScipt> (); } }

	protected static GameMasterScript Master { get { return Camera.main.GetComponent<GameMasterScript> (); } }

	/// <summary>Frames until the heroine reaches x; what was printed on the way.</summary>
	protected string RunTo (float x)
	{
		while (Heroine.transform.position.x < x) {
			Host.Wait (1 / 60f);
		}
		return Do ();
	}
}
