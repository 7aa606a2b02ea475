using UnityEngine;

public static class Achievements {

	// stays true while every kill of the level is a headshot
	public static bool isLevelCompletedWithHeadshots = true;

	public static void Reset(){
		isLevelCompletedWithHeadshots = true;
	}

	public static void ResetHeadshotCount(){
		isLevelCompletedWithHeadshots = false;
	}

	public static void SetKills(int kills){
		if(GooglePlayCenterWrapper.isSignedIn()){
			GooglePlayCenterWrapper.SubmitScore(GooglePlayCenterWrapper.leaderboard_kill_board, kills);
		}
	}
}
