// Stand-in for the game-services plug-in (leaderboards, achievements, player sign-in) and its iOS
// Game Center types. Connect signs in a local player (GAME_SERVICES_PLAYER, else the OS user); scores
// and achievements are kept in memory, and the show calls log what the board or list holds.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_Player {
	public string Name;
	public Texture2D SmallPhoto;

	public void LoadSmallPhoto () { SmallPhoto = new Texture2D(64, 64); }
}

public class UM_GameServiceManager {

	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;
	public static readonly UM_GameServiceManager Instance = new UM_GameServiceManager();

	public UM_Player Player;
	public UM_ConnectionState ConnectionSate = UM_ConnectionState.DISCONNECTED;
	readonly Dictionary<string, long> scores = new Dictionary<string, long>();
	readonly Dictionary<string, float> achievements = new Dictionary<string, float>();

	/// <summary>
	/// Sign-in happens at once and raises OnPlayerConnected before returning. The plug-in's sign-in
	/// instead completes later through that event and can fail.
	/// </summary>
	public void Connect () {
		Player = new UM_Player { Name = Environment.GetEnvironmentVariable("GAME_SERVICES_PLAYER") ?? Environment.UserName };
		ConnectionSate = UM_ConnectionState.CONNECTED;
		Debug.Log("[game services] signed in as " + Player.Name);
		if (OnPlayerConnected != null) OnPlayerConnected();
	}

	/// <summary>Keeps the player's best score on the board.</summary>
	public void SubmitScore (string leaderboardId, long score) {
		long best;
		scores[leaderboardId] = scores.TryGetValue(leaderboardId, out best) ? Math.Max(best, score) : score;
		Debug.Log("[game services] score " + score + " submitted to " + leaderboardId);
	}

	public void ShowLeaderBoardUI (string leaderboardId) {
		long score;
		Debug.Log("[game services] leaderboard " + leaderboardId + ": " + (scores.TryGetValue(leaderboardId, out score) ? Player.Name + " " + score : "no scores"));
	}

	public void ShowAchievementsUI () {
		Debug.Log("[game services] achievements: " + (achievements.Count == 0 ? "none" : string.Join(", ", achievements.Select(a => a.Key + " " + a.Value))));
	}

	public void ResetAchievements () {
		achievements.Clear();
		Debug.Log("[game services] achievements reset");
	}

	public void IncrementAchievement (string id, float value) {
		float current;
		achievements[id] = Math.Min(100f, (achievements.TryGetValue(id, out current) ? current : 0f) + value);
		Debug.Log("[game services] achievement " + id + " at " + achievements[id]);
	}

	public void UnlockAchievement (string id) { IncrementAchievement(id, 100f); }
}

public enum GK_TimeSpan { TODAY, WEEK, ALL_TIME }

public enum GK_CollectionType { GLOBAL, FRIENDS }

public class GK_Score {
	public long LongScore;
	public int Rank;
}

public class GK_Leaderboard {
	public GK_Score GetCurrentPlayerScore (GK_TimeSpan timeSpan, GK_CollectionType collection) { return new GK_Score(); }
}

public class GK_LeaderboardResult : SA.Common.Models.Result {
	public GK_Leaderboard Leaderboard = new GK_Leaderboard();
}

public class GK_Player {
	public string Id, Alias;
}

public static class GameCenterManager {
	public static GK_Player Player = new GK_Player();

	public static void LoadLeaderboardInfo (string leaderboardId) { Debug.Log("[game center] load " + leaderboardId); }
}

public static class IOSNativePopUpManager {
	/// <summary>
	/// Only logs the title and message, whereas the plug-in shows a native alert dialog.
	/// </summary>
	public static void showMessage (string title, string message) { Debug.Log("[popup] " + title + ": " + message); }
}

namespace SA.Common.Models {
	public class Result {
		public bool IsSucceeded;
	}
}
