// Stand-in for the Google Play games service (sign-in, leaderboards, achievements): signs in on this machine,
// keeps each board's best score and the unlocked achievements in memory, and prints what the service would show.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
	public const string leaderboard_kill_board = "leaderboard_kill_board";
	public const string achievement_headshots_only = "achievement_headshots_only";
	public static event Action onSignInSucceededEvent;
	static bool signedIn;
	static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
	static readonly List<string> achievements = new List<string>();

	public static bool isSignedIn() { return signedIn; }

	public static void beginSignIn()
	{
		signedIn = true;
		Debug.Log("Google Play: signed in");
		if (onSignInSucceededEvent != null) onSignInSucceededEvent();
	}

	public static void SubmitScore(string board, long score)
	{
		long best;
		if (!boards.TryGetValue(board, out best) || score > best) boards[board] = score;
	}

	public static void showLeaderboard(string board)
	{
		long best;
		boards.TryGetValue(board, out best);
		Debug.Log("Google Play: leaderboard " + board + ", best " + best);
	}

	public static void showAcievements() { Debug.Log("Google Play: achievements [" + string.Join(", ", achievements) + "]"); }

	public static void unlockAchievement(string id) { if (!achievements.Contains(id)) achievements.Add(id); }

	// a new run of the program: signed out, nothing listening
	internal static void SignOut()
	{
		signedIn = false;
		onSignInSucceededEvent = null;
		boards.Clear();
		achievements.Clear();
	}
}
