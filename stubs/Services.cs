// Stand-ins for the outside services that cannot be had here: the Lobi sign-in and ranking SDK
// (namespace Kayac.Lobi.SDK), the Everyplay video-sharing SDK and the ad network's AdMasterScript.
// They keep their state in memory for one run of the player and print what they would show.
using System.Collections.Generic;
using UnityEngine;

namespace Kayac.Lobi.SDK
{
	public static class LobiCoreBridge
	{
		/// <summary>The signed-up account's name; null until a sign-up.</summary>
		public static string Account;

		public static bool IsReady () { return Account != null; }
	}

	public static class LobiCoreAPIBridge
	{
		static int accounts;

		public static void SignupWithBaseName (string objectName, string callbackName, string baseName)
		{
			LobiCoreBridge.Account = baseName + (++accounts);
			GameObject.Find (objectName).SendMessage (callbackName, "signed up as " + LobiCoreBridge.Account);
		}
	}

	public static class LobiRankingAPIBridge
	{
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long> ();

		public static void SendRanking (string objectName, string callbackName, string rankingId, long score)
		{
			Scores [rankingId] = score;
			GameObject.Find (objectName).SendMessage (callbackName, rankingId + " " + score + " sent");
		}
	}

	public static class LobiRankingBridge
	{
		public static void PresentRanking ()
		{
			foreach (KeyValuePair<string, long> ranking in LobiRankingAPIBridge.Scores) {
				Engine.Print ("ranking " + ranking.Key + " " + LobiCoreBridge.Account + " " + ranking.Value);
			}
		}
	}
}

public static class Everyplay
{
	public static void ShowWithPath (string path) { Engine.Print ("everyplay opens " + path); }
}

/// <summary>The ad network's banner and offer wall, on the prefab Prefab/Basic/Ad.</summary>
public class AdMasterScript : MonoBehaviour
{
	public bool BannerShown;

	public void AdShow ()
	{
		BannerShown = true;
		Engine.Print ("ad banner shown");
	}

	public void AdStop ()
	{
		BannerShown = false;
		Engine.Print ("ad banner hidden");
	}

	public void WallAdShow () { Engine.Print ("ad offer wall opened"); }
}
