/*
 * Static state shared between scenes: play-state flags, the chosen level, mission and weapon, and
 * score counters. Reset restores the four flags and zeroes kills only; points, headshots and
 * selections keep their values.
 */
using UnityEngine;

public static class GameConstants
{
	public static bool isFireEnabled = true;
	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	public static bool isGameStarted = false;
	
	public static int MISSION_NO = 1;
	public static int LEVEL_NO = 1;
	public static int TOTAL_LEVELS = 1;

	public static int TOTAL_KILLS = 0;
	public static int TOTAL_POINTS = 0;
	public static int TOTAL_HEADSHOTS = 0;

	public static string SelectedWeaponName = "RocketLauncher";
	public static int SelectedWeaponPoints = 1;
	public static int SelectedWeaponKillPower = 2;

	public static void Reset(){

		isGameOver = false;
		isGamePaused = false;
		isGameStarted = false;
		isFireEnabled = true;

		TOTAL_KILLS = 0;
	}

}
