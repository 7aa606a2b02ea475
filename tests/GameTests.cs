// Plays each part of the game through the example's scenes and commands, as a player would, and checks what is seen or saved.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts its own game through Open, but GameConstants, PlayerPrefs, Engine and Console
/// are process-wide. That shared state is why the assembly attribute turns off parallel runs: two
/// tests at once would overwrite each other's scene and prefs.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Open redirects Console into this writer, so it collects everything printed since the test
	/// began, across every Open in the same test. xUnit builds a new GameTests instance per test,
	/// so the writer starts empty for each one.
	/// </summary>
	StringWriter output = new StringWriter();
	/// <summary>
	/// Open copies this into GameConstants.SelectedWeaponName. Level overwrites it first, so any
	/// later Open in the same test reuses the last weapon chosen.
	/// </summary>
	string weapon = "Ak47";

	// a new run of the game, in that scene; prefs are set before its first frame
	void Open(string scene, params object[] prefs)
	{
		// Engine is reset before scenes are registered and constants reset. The level, mission and
		// total are then forced to 1, so every run starts at level 1, mission 1 whatever a
		// previous test left.
		Engine.Reset();
		Scenes.Register();
		GameConstants.Reset();
		GameConstants.LEVEL_NO = GameConstants.MISSION_NO = GameConstants.TOTAL_LEVELS = 1;
		GameConstants.SelectedWeaponName = weapon;
		// prefs come as key/value pairs. ("rateus", 1) becomes SetInt("rateus", 1) and
		// ("selectedLevel", "Level3") becomes SetString. Any value that is neither a string nor an
		// int throws an InvalidCastException, and an odd count throws an IndexOutOfRangeException
		// on the missing value.
		for (int i = 0; i < prefs.Length; i += 2)
			if (prefs[i + 1] is string) PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]); else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		// Output is captured before the scene loads, so messages written while loading and in the
		// first frame can be found by Printed.
		Console.SetOut(output);
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// a level with that weapon, played until the game has started
	FPS Level(string weapon, float wait = 9, params object[] prefs)
	{
		// The field must be set before Open, because Open reads it when choosing the weapon.
		this.weapon = weapon;
		Open("Level1", prefs);
		// The default 9 s is past the 8.5 s after which LevelShowsTheObjectiveThenStartsTheGame
		// finds the game started, so callers get a running game.
		Do("wait " + wait);
		return Fps;
	}

	static void Do(params string[] commands) { foreach (string c in commands) Commands.Run(c); }
	static GameObject Find(string name) { return GameObject.Find(name); }
	static bool Shown(string name) { return Find(name) != null; }
	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	/// <summary>
	/// This is the first FPS component on an active object, or null when the open scene has none.
	/// </summary>
	static FPS Fps { get { return (FPS)UnityEngine.Object.FindObjectOfType(typeof(FPS)); } }
	/// <summary>
	/// Only active objects tagged Enemy are counted. An entry is null if such an object has no
	/// Enemy component.
	/// </summary>
	static Enemy[] Enemies { get { return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Enemy>()).ToArray(); } }
	bool Printed(string text) { return output.ToString().Contains(text); }

	static void Until(Func<bool> done, float seconds)
	{
		// The frame budget is seconds divided by deltaTime. For example, 20 s at a deltaTime of
		// 0.02 gives up to 1000 frames. The loop stops early once done holds, and done is checked
		// again after the loop, so a condition that first becomes true on the last frame still
		// passes. A deltaTime of 0 makes the budget infinite, so the loop runs until done.
		for (int n = 0; n < seconds / Time.deltaTime && !done(); n++) Engine.Frame();
		Assert.True(done(), "not reached in " + seconds + " s");
	}

	// the first enemy to stand at its path's end
	static Enemy Arrived()
	{
		// The test fails if no enemy starts firing within 20 s. Otherwise the first such enemy, in
		// FindGameObjectsWithTag order, is returned.
		Until(() => Enemies.Any(e => e.isStartFiring), 20);
		return Enemies.First(e => e.isStartFiring);
	}

	[Fact]
	public void MenuOpensWithFirstMissionsUnlocked()
	{
		Open("MainMenu");
		Assert.True(Shown("MenuSelectionGUI"));
		Assert.False(Shown("LevelSelectionGUI") || Shown("AchievementButton") || Shown("LeaderboardButton"));
		// Defaults expected on a fresh menu: mission 1 of levels 1 to 4 is unlocked (1), and
		// mission 2 of each is locked (0).
		for (int l = 1; l <= 4; l++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("l" + l + "m1"));
			Assert.Equal(0, PlayerPrefs.GetInt("l" + l + "m2"));
		}
		Do("click PlayButton");
		Assert.Equal("LockedMission", Find("Level1Mission3").tag);
		Assert.True(Find("Level1Mission3").GetComponent<DialogButton>().isDisabled());
		Assert.False(Find("Level1Mission1").GetComponent<DialogButton>().isDisabled());
	}

	[Fact]
	public void PlayShowsLevelSelectionAndBackReturns()
	{
		Open("MainMenu");
		Do("click PlayButton");
		Assert.True(Shown("LevelSelectionGUI") && !Shown("MenuSelectionGUI"));
		Do("click BackButton");
		Assert.True(Shown("MenuSelectionGUI") && !Shown("LevelSelectionGUI"));
	}

	[Fact]
	public void ChoosingALevelShowsItsBriefAndMissions()
	{
		Open("MainMenu");
		// Open set LEVEL_NO to 1, so the 3 checked next can only come from clicking Level3Button.
		Do("click PlayButton", "click Level3Button");
		Assert.Equal(3, GameConstants.LEVEL_NO);
		Assert.True(Shown("Level3Brief") && Shown("Level3Mission1") && Shown("Level3Selected"));
		Assert.False(Shown("Level1Brief") || Shown("Level1Mission1") || Shown("Level3Button"));
	}

	[Fact]
	public void UnlockedMissionIsSelectedAndLockedOneOpensTheDialog()
	{
		// Unlocking l1m2 alone leaves mission 3 locked. Clicking it must then keep MISSION_NO at 2
		// and show the dialog instead.
		Open("MainMenu", "l1m2", 1);
		Do("click PlayButton", "click Level1Mission2");
		Assert.Equal(2, GameConstants.MISSION_NO);
		Assert.Equal("mission_selected", Find("Level1Mission2").GetComponent<SpriteRenderer>().sprite.name);
		Do("click Level1Mission3");
		Assert.Equal(2, GameConstants.MISSION_NO);
		Assert.True(Shown("LockedMissionDialog"));
		Do("click lockedMissionOkButton");
		Assert.False(Shown("LockedMissionDialog"));
	}

	[Fact]
	public void StartSavesTheLevelAndLoadsWeaponSelection()
	{
		Open("MainMenu");
		Do("click PlayButton", "click Level2Button", "click GameStartButton");
		Assert.Equal("Level2", PlayerPrefs.GetString("selectedLevel"));
		Assert.Equal("WeaponSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void RatingDialogButtons()
	{
		// With rateus at 1 the rating dialog opens at once, and while it is up PlayButton does not
		// reach level selection. "Like it" sets rateus to -1 and opens the store page.
		Open("MainMenu", "rateus", 1);
		Assert.True(Shown("RatingDialog"));
		Do("click PlayButton");
		Assert.False(Shown("LevelSelectionGUI"));
		Do("click button_likeit");
		Assert.Equal(-1, PlayerPrefs.GetInt("rateus"));
		Assert.True(Printed("OpenURL: market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
		Assert.False(Shown("RatingDialog"));
		Do("click PlayButton");
		Assert.True(Shown("LevelSelectionGUI"));

		// Each remaining button gets a fresh Open, because a single click already closes the
		// dialog.
		Open("MainMenu", "rateus", 1);
		Do("click button_notnow");
		Assert.False(Shown("RatingDialog"));
		Open("MainMenu", "rateus", 1);
		Do("click button_bug");
		Assert.False(Shown("RatingDialog"));
		Assert.True(Printed("Java: com.oas.emailcompose.EmailActivity.instance().sendEmail(" + AdNetworkID_Android.EMAIL_SUBJECT));
	}

	[Fact]
	public void SignInShowsTheBoards()
	{
		Open("MainMenu");
		Do("load MainMenu", "click SignInButton");
		Assert.True(Shown("AchievementButton") && Shown("LeaderboardButton"));
		Assert.False(Shown("SignInButton"));
		Do("click AchievementButton", "click LeaderboardButton");
		Assert.True(Printed("Google Play: achievements"));
		Assert.True(Printed("Google Play: leaderboard " + GooglePlayCenterWrapper.leaderboard_kill_board));
	}

	[Fact]
	public void RateMoreAndFeedbackButtons()
	{
		Open("MainMenu");
		Do("click RateusButton");
		Assert.True(Printed("OpenURL: market://details?id="));
		Do("click MoreButton");
		Assert.True(Printed("OpenURL: " + AdNetworkID_Android.MORE_APPS_URL) && Printed("Flurry: More Button Clicked"));
		Do("click FeedbackButton");
		Assert.True(Printed("sendEmail(") && Printed("Flurry: Feedback Button Clicked"));
	}

	[Fact]
	public void AndroidBackKey()
	{
		Open("MainMenu");
		// The assertions expect Escape to close one layer per press: the locked-mission dialog,
		// then level selection, and finally, from the main menu, the Android exit dialog.
		Do("platform Android", "load MainMenu", "click PlayButton", "click Level1Mission2");
		Assert.True(Shown("LockedMissionDialog"));
		Do("key Escape");
		Assert.False(Shown("LockedMissionDialog"));
		Assert.True(Shown("LevelSelectionGUI"));
		Do("key Escape");
		Assert.True(Shown("MenuSelectionGUI"));
		Do("key Escape");
		Assert.True(Printed("Java: com.unity.exitdialog.MainActivity.instance().ShowExitDialog()"));
	}

	[Fact]
	public void QuittingEndsTheAnalyticsSession()
	{
		Open("MainMenu");
		Do("quit");
		Assert.True(Printed("Flurry: session ended"));
	}

	[Fact]
	public void WeaponSelection()
	{
		// The selectedLevel pref decides the scene PlayButton loads: Level3 here.
		Open("WeaponSelectionScene", "selectedLevel", "Level3");
		Do("click MK11", "click M16");
		Assert.Equal("M16", GameConstants.SelectedWeaponName);
		Assert.Equal("M16_selected", Find("M16").GetComponent<SpriteRenderer>().sprite.name);
		// MK11 was clicked first, so it must return to its plain sprite once M16 is picked. Only
		// the last weapon keeps its _selected sprite.
		Assert.Equal("MK11", Find("MK11").GetComponent<SpriteRenderer>().sprite.name);
		Do("click PlayButton");
		Assert.Equal("Level3", Application.loadedLevelName);
		Do("load WeaponSelectionScene", "click BackButton");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelShowsTheObjectiveThenStartsTheGame()
	{
		Open("Level1");
		Do("wait 1");
		// Mission 1 of level 1 asks for 10 enemies. WonMissionUnlocksTheNext expects 25 for
		// mission 2.
		Assert.StartsWith("Objective: There are 10 Enemies", Text("ObjectiveText"));
		Assert.False(Shown("PauseButton") || Shown("Scoring Panel") || Shown("Nosel"));
		Assert.True(Shown("Ak47") && !Shown("MK11"));
		Do("wait 6.5");
		Assert.True(Shown("PauseButton") && Shown("Scoring Panel") && Shown("Nosel"));
		// The HUD appears by 7.5 s, but the game only counts as started somewhere between 7.5 s
		// and 8.5 s after Open.
		Assert.False(GameConstants.isGameStarted);
		Do("wait 1");
		Assert.True(GameConstants.isGameStarted);
		// Each weapon has its own fire rate: 0.15 s for the Ak47 and 0.07 s for the MiniGun.
		Assert.Equal(0.15f, Fps.fireRate);

		FPS fps = Level("MiniGun", 7.5f);
		Assert.True(GameConstants.isGameStarted);
		Assert.Equal(0.07f, fps.fireRate);
		Assert.True(Shown("MiniGun") && !Shown("Ak47"));
	}

	[Fact]
	public void DraggingAimsAndZoomToggles()
	{
		Level("Ak47");
		Transform pivot = Find("Pivot").transform;
		// A drag of 70 px across and -35 px up is expected to give 10 degrees of yaw and 5 of
		// pitch, both 7 px per degree, with an upward drag giving a positive x angle. Precision 0
		// compares rounded values.
		Do("drag 70 -35");
		Assert.Equal(10, pivot.localEulerAngles.y, 0);
		Assert.Equal(5, pivot.localEulerAngles.x, 0);
		// Tapping the same screen point twice toggles the field of view from 60 to 20 and back to
		// 60.
		Do("tap 913 202");
		Assert.Equal(20, Camera.main.fieldOfView);
		Do("tap 913 202");
		Assert.Equal(60, Camera.main.fieldOfView);
	}

	[Fact]
	public void ShootingAnEnemyKillsItAndCounts()
	{
		Level("Ak47");
		Enemy enemy = Arrived();
		Do("aim " + enemy.name, "wait 0.1");
		// 0.1 s is shorter than the Ak47's 0.15 s fire rate, so a single shot's damage is
		// expected: 6 minus the weapon's kill power.
		Assert.Equal(6 - GameConstants.SelectedWeaponKillPower, enemy.GetHealth());
		Until(() => enemy.isHit, 3);
		Assert.False(enemy.isHitInHead);
		Assert.Equal("1", Text("ScoreKillText"));
		// One body kill is worth 30 points. Both the count and the points are saved to prefs as
		// well as shown.
		Assert.Equal("30", Text("ScorePointsText"));
		Assert.Equal(30, PlayerPrefs.GetInt("points"));
		Assert.Equal(1, PlayerPrefs.GetInt("totalKills"));
	}

	[Fact]
	public void HeadshotGoesIntoBulletTime()
	{
		Level("Ak47");
		Enemy enemy = Arrived();
		// A head hit first locks the enemy without marking it hit. Firing is disabled, the bullet
		// camera shows, and the helicopter stays still during that second.
		Do("aim Head", "wait 0.2");
		Vector3 heli = Find("Player").transform.position;
		Assert.True(enemy.isHeadshotLocked && !enemy.isHit);
		Assert.False(GameConstants.isFireEnabled);
		Assert.True(Shown("BulletCamera"));
		Do("wait 1");
		Assert.Equal(heli, Find("Player").transform.position);
		Until(() => enemy.isHit, 10);
		Assert.True(enemy.isHitInHead && GameConstants.isFireEnabled && Achievements.isLevelCompletedWithHeadshots);
		// HeadshotText is fully opaque at the hit and faded to alpha 0 within 2.5 s, when the
		// bullet camera is also gone.
		Assert.Equal(1, Find("HeadshotText").GetComponent<Renderer>().material.color.a);
		Do("wait 2.5");
		Assert.Equal(0, Find("HeadshotText").GetComponent<Renderer>().material.color.a);
		Assert.False(Shown("BulletCamera"));
	}

	[Fact]
	public void RocketsDamageWhatTheyHit()
	{
		Level("RocketLauncher");
		Do("aim MissileLauncherCarrier", "wait 0.1");
		Assert.Equal(7, Find("MissileLauncherCarrier").GetComponent<MissileLauncherCarriers>().health);
		Enemy enemy = Arrived();
		Do("aim " + enemy.name, "wait 3");
		Assert.True(enemy.GetHealth() < 6);
		Do("aim JetF16");
		Until(() => Shown("Detonator2(Clone)"), 9);
	}

	[Fact]
	public void TargetsExplodeOnTheirDestroyingHit()
	{
		Level("Ak47");
		// These are parallel arrays: targets[i] should produce detonators[i] with a force power of
		// powers[i].
		string[] targets = { "JetF16", "OilTank", "Vehicle" }, detonators = { "Detonator2(Clone)", "Detonator0(Clone)", "Detonator3(Clone)" };
		float[] powers = { 10000, 1500, 10000 };
		for (int i = 0; i < 3; i++)
		{
			Do("aim " + targets[i]);
			// The lambdas capture the loop variable i. That is only sound because Until runs them
			// to completion before i changes.
			Until(() => Shown(detonators[i]), 2);
			Assert.Equal(powers[i], Find(detonators[i]).GetComponent<DetonatorForce>().power);
			Do("wait 1");
			// One second after the blast there must still be exactly one detonator of that name,
			// neither removed nor duplicated.
			Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == detonators[i]);
		}
		MissileLauncherCarriers carrier = Find("MissileLauncherCarrier").GetComponent<MissileLauncherCarriers>();
		Do("aim MissileLauncherCarrier");
		Until(() => carrier.health < 10, 1);
		Until(() => !Shown("MissileLauncherCarrier"), 8);
	}

	[Fact]
	public void EmptiedMagazineReloads()
	{
		FPS fps = Level("Ak47");
		// Holding Space keeps firing. 30 rounds at 0.15 s take about 4.5 s, well inside the 8 s
		// limit.
		Input.SetKey(KeyCode.Space, true);
		Until(() => fps.bulletsPerMagazine == 0, 8);
		Input.SetKey(KeyCode.Space, false);
		// The reload must take more than 3 s but finish within the next 0.5 s, refilling to 30.
		Do("wait 3");
		Assert.Equal(0, fps.bulletsPerMagazine);
		Until(() => fps.bulletsPerMagazine == 30, 0.5f);
	}

	[Fact]
	public void EnemiesComeWarnFireAndHurt()
	{
		FPS fps = Level("Ak47");
		Do("wait 0.1");
		// Five enemies are expected 9.1 s after the level opens.
		Assert.Equal(5, Enemies.Length);
		Enemy enemy = Enemies[0];
		// The expected order is that the enemy starts firing, its warning sign appears within 1 s,
		// and then it fires with the sign hidden within 4 s.
		Until(() => enemy.isStartFiring, 8);
		Until(() => enemy.warningSign.activeSelf, 1);
		Until(() => enemy.isFireNow && !enemy.warningSign.activeSelf, 4);
		Until(() => fps.health < 10, 30);
		// At least one of HealthBar1 to HealthBar10 must be hidden once health drops below 10.
		Assert.True(Enumerable.Range(1, 10).Count(i => Shown("HealthBar" + i)) < 10);
		Until(() => Find("Damage").GetComponent<Renderer>().material.color.a > 0.9f, 10);

		// The pivot's local position is saved so the shake from the missile hit can be seen: it
		// moves within 0.5 s and is back within 2 s.
		Vector3 pivot = Find("Pivot").transform.localPosition;
		Until(() => Shown("Bazzuka Missile(Clone)"), 20);
		GameObject missile = Find("Bazzuka Missile(Clone)");
		int health = fps.health;
		// This relies on the stub's bool conversion, which treats a destroyed object as false.
		Until(() => !missile, 10);
		Assert.True(fps.health < health);
		Until(() => Find("Pivot").transform.localPosition != pivot, 0.5f);
		Until(() => Find("Pivot").transform.localPosition == pivot, 2);
	}

	[Fact]
	public void SecondHitAtFullHealthTakesTheTopHealthBar()
	{
		FPS fps = Level("Ak47");
		// The expected trace is 10, then 10, then 9: the first hit at full health costs nothing,
		// and the second removes the top bar, HealthBar10.
		fps.DoDamage();
		fps.DoDamage();
		Assert.Equal(9, fps.health);
		Assert.False(Shown("HealthBar10"));
		Assert.True(Shown("HealthBar9"));
	}

	[Fact]
	public void AreaLetsOnlyTwoOfItsEnemiesFireAtOnce()
	{
		Level("Ak47");
		Area area = Find("Area1").GetComponent<Area>();
		int most = 0;
		// Over 600 frames the area's counter must equal the number of its enemies actually firing
		// on every frame, and the peak must reach maxFiringEnemies exactly.
		for (int n = 0; n < 600; n++)
		{
			Engine.Frame();
			int firing = Enemies.Count(e => e.GetArea() == area && e.isFiring);
			Assert.Equal(firing, area.currentEnemyFireCount);
			most = Math.Max(most, firing);
		}
		Assert.Equal(area.maxFiringEnemies, most);
	}

	[Fact]
	public void CarrierLaunchesItsMissiles()
	{
		FPS fps = Level("Ak47");
		GameObject m = Find("LauncherMissile1");
		Missile missile = m.GetComponent<Missile>();
		// The missile detaches from its carrier within 6 s and only starts moving up to 1.5 s
		// later. Half a second after that it must be closer to the player.
		Until(() => m.transform.parent == null, 6);
		Assert.True(m.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(missile.isMoveEnabled);
		Until(() => missile.isMoveEnabled, 1.5f);
		float distance = Vector3.Distance(m.transform.position, fps.transform.position);
		Do("wait 0.5");
		Assert.True(Vector3.Distance(m.transform.position, fps.transform.position) < distance);
		Until(() => !m, 10);
		Assert.True(fps.health < 10);
	}

	// the player with one health left, until the enemies end the game
	FPS Die(params object[] prefs)
	{
		FPS fps = Level("Ak47", 9, prefs);
		// Health is set to 1 after the game has started, so the next hit ends it. The test fails
		// if that takes more than 60 s.
		fps.health = 1;
		Until(() => GameConstants.isGameOver, 60);
		return fps;
	}

	[Fact]
	public void NoHealthLeftEndsTheGame()
	{
		Die();
		Assert.True(Shown("GameOverDialog") && Shown("gameover_button_restart"));
		Assert.False(Shown("gameover_button_nextMission") || Shown("Scoring Panel"));
		// The time reads "00:" followed by a whole number that is at least 1 and has no leading
		// zero.
		Assert.Matches("^00:[1-9][0-9]*$", Text("text_time"));
	}

	[Fact]
	public void GameOverCountsKillsAndPointsUp()
	{
		// The kills and points pref values count up on the dialog. After one frame they read 1 and
		// 15, a tap jumps points to the full 150, and kills reach 3 within 0.2 s.
		Die("totalKills", 3, "points", 150);
		Engine.Frame();
		Assert.Equal("1", Text("text_kills"));
		Assert.Equal("15", Text("text_points"));
		Do("tap 10 10");
		Assert.Equal("150", Text("text_points"));
		Do("wait 0.2");
		Assert.Equal("3", Text("text_kills"));
	}

	[Fact]
	public void SubmitScoreSignsInFirstThenShowsTheBoard()
	{
		Die("totalKills", 7);
		// The first submit only signs in and shows the board with a best of 0. The second submits
		// the 7 kills.
		Do("wait 0.1", "click gameover_button_submitScore");
		Assert.True(GooglePlayCenterWrapper.isSignedIn());
		Assert.True(Printed("Google Play: leaderboard " + GooglePlayCenterWrapper.leaderboard_kill_board + ", best 0"));
		Do("click gameover_button_submitScore");
		Assert.True(Printed("Google Play: leaderboard " + GooglePlayCenterWrapper.leaderboard_kill_board + ", best 7"));
	}

	[Fact]
	public void WonMissionUnlocksTheNext()
	{
		Level("MiniGun");
		// Each pass aims at the first enemy not yet hit and allows it 5 s. The loop ends when the
		// game is over, after which all 10 must be hit and mission 2 unlocked.
		while (!GameConstants.isGameOver)
		{
			Until(() => Enemies.Any(e => !e.isHit), 10);
			Enemy enemy = Enemies.First(e => !e.isHit);
			Do("aim " + enemy.name);
			Until(() => enemy.isHit || GameConstants.isGameOver, 5);
		}
		Engine.Frame();
		Assert.Equal(10, Enemies.Count(e => e.isHit));
		Assert.True(Shown("GameOverDialog") && Shown("gameover_button_nextMission"));
		Assert.False(Shown("gameover_button_restart"));
		Assert.Equal(1, PlayerPrefs.GetInt("l1m2"));
		Do("click gameover_button_nextMission");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(2, GameConstants.MISSION_NO);
		Assert.False(GameConstants.isGameOver);
		Do("wait 1");
		Assert.StartsWith("Objective: There are 25 Enemies", Text("ObjectiveText"));
	}

	[Fact]
	public void MissionSuccessMovesToTheNextLevelOrEndsOnTheLast()
	{
		FPS fps = Level("Ak47");
		// Mission 3 of 4 levels is treated as the last mission of its level, so success moves to
		// level 2, mission 1 and unlocks l2m1. The headshot pref reads 1 here because the flag was
		// not reset.
		GameConstants.TOTAL_LEVELS = 4;
		GameConstants.MISSION_NO = 3;
		fps.missionSuccessfull();
		Assert.Equal(2, GameConstants.LEVEL_NO);
		Assert.Equal(1, GameConstants.MISSION_NO);
		Assert.Equal(1, PlayerPrefs.GetInt("l2m1"));
		Assert.Equal(1, PlayerPrefs.GetInt("levelCompleteWithHeadshot"));

		Level("Ak47");
		// On the last mission of the last level, success leaves the level and mission numbers
		// unchanged and offers only a restart. With the headshot count reset, the pref reads 0.
		GameConstants.TOTAL_LEVELS = GameConstants.LEVEL_NO = 4;
		GameConstants.MISSION_NO = 3;
		Achievements.ResetHeadshotCount();
		fps = Fps;
		fps.missionSuccessfull();
		Assert.Equal(4, GameConstants.LEVEL_NO);
		Assert.Equal(3, GameConstants.MISSION_NO);
		Assert.True(Shown("gameover_button_restart"));
		Assert.False(Shown("gameover_button_nextMission"));
		Assert.Equal(0, PlayerPrefs.GetInt("levelCompleteWithHeadshot"));
	}

	[Fact]
	public void PauseResumeHomeAndRestart()
	{
		Level("Ak47");
		Do("click PauseButton");
		Assert.True(GameConstants.isGamePaused && Shown("GamePauseDialog") && Shown("Canvas"));
		// Pausing hides the gameplay objects and the scoring panel while the pause dialog and
		// Canvas show.
		Assert.False(Shown("FPS") || Shown("Heli") || Shown("Scoring Panel"));
		Do("click ResumeButton");
		Assert.False(GameConstants.isGamePaused || Shown("GamePauseDialog"));
		Assert.True(Shown("FPS") && Shown("Heli"));
		Do("key Escape");
		Assert.True(GameConstants.isGamePaused);
		Do("click RestartButton");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.False(GameConstants.isGamePaused || GameConstants.isGameStarted);
		// After the restart, 9 s are waited so the game has started again before Escape pauses it.
		// Home then leads to scene index 0 and sets rateus to 1.
		Do("wait 9", "key Escape", "click HomeButton");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("rateus"));
	}

	[Fact]
	public void TimeTextCountsWhilePlaying()
	{
		Level("Ak47");
		Assert.Equal("00:0", Text("ScoreTimeText"));
		Do("wait 3");
		Assert.Equal("00:3", Text("ScoreTimeText"));
		// The 5 paused seconds are not counted, so 3 s plus 0.5 s reads 00:4 rather than 00:8.
		Do("click PauseButton", "wait 5", "click ResumeButton", "wait 0.5");
		Assert.Equal("00:4", Text("ScoreTimeText"));
	}

	[Fact]
	public void HelicopterFollowsItsPathAndStops()
	{
		Level("Ak47");
		Transform heli = Find("Player").transform;
		float z = heli.position.z;
		Do("wait 1");
		// The helicopter should move 32 × 0.00004 × 10 = 0.0128 units along z per second, compared
		// to 3 decimals. Level4 moves half that, 0.0064.
		Assert.Equal(z + 32 * 0.00004f * 10, heli.position.z, 3);
		Do("click PauseButton");
		z = heli.position.z;
		Do("wait 1");
		Assert.Equal(z, heli.position.z);

		Open("Level4");
		Do("wait 9");
		z = heli.position.z;
		heli = Find("Player").transform;
		z = heli.position.z;
		Do("wait 1");
		Assert.Equal(z + 32 * 0.00002f * 10, heli.position.z, 3);
	}

	[Fact]
	public void DemoDrawsItsBackgroundAndButton()
	{
		Open("_TestScene0.5_");
		// GUI.drawn pairs each drawn rectangle with its texture. The background must span 960 px
		// from x = 0.
		Assert.Contains(GUI.drawn, d => d.Value.name == "background" && d.Key.width == 960 && d.Key.x == 0);
		Assert.Contains(GUI.drawn, d => d.Value.name == "button" && d.Key.x == 80);
	}

	[Fact]
	public void ButtonClicksAndShowsItsPressTexture()
	{
		Open("_TestScene0.5_");
		SpriteRenderer sprite = Find("Button").GetComponent<SpriteRenderer>();
		// pressed beside the button and released on it
		Input.SetMouseButton(0, true);
		Engine.Frame();
		Input.mousePosition = Camera.main.WorldToScreenPoint(sprite.transform.position);
		Input.SetMouseButton(0, false);
		Engine.Frame();
		Assert.False(Printed("Button clicked"));
		Input.SetMouseButton(0, true);
		Engine.Frame();
		// Pressing on the button shows button_down without a click. The click is printed only on
		// release over it, together with button_up.
		Assert.Equal("button_down", sprite.sprite.name);
		Assert.False(Printed("Button clicked"));
		Input.SetMouseButton(0, false);
		Engine.Frame();
		Assert.Equal("button_up", sprite.sprite.name);
		Assert.True(Printed("Button clicked"));
	}

	[Fact]
	public void GazeFillsTheLoadingCircleThenClicks()
	{
		Open("_TestScene0.5_");
		Image circle = Find("LoadingCircleImage").GetComponent<Image>();
		Do("gaze VRButton 0.5");
		// Half a second of gaze fills about half the circle, and the second image trails it by at
		// most 0.05. Another 0.6 s, 1.1 s in total, fires the click. Gazing elsewhere resets the
		// fill to 0.
		Assert.InRange(circle.fillAmount, 0.4f, 0.55f);
		Assert.InRange(Find("LoadingCircleFill").GetComponent<Image>().fillAmount, circle.fillAmount - 0.05f, circle.fillAmount);
		Assert.False(Printed("VRButton clicked"));
		Do("gaze VRButton 0.6");
		Assert.True(Printed("VRButton clicked"));
		Do("gaze c1 0.1");
		Assert.Equal(0, circle.fillAmount);
		// looking at another collider before the delay ends
		Do("gaze VRButton 0.5", "gaze b1 0.6");
		Assert.Equal(0, circle.fillAmount);
		// Splitting the output into lines checks that the interrupted gaze added no second click.
		Assert.Single(output.ToString().Split('\n'), l => l.Contains("VRButton clicked"));
	}

	[Fact]
	public void TimeBarShrinksAndStopsWhilePaused()
	{
		Open("_TestScene0.5_");
		GameTimer timer = Find("GameTimer").GetComponent<GameTimer>();
		// Single throws unless the time bar was drawn exactly once in GUI.drawn.
		Func<float> Bar = () => GUI.drawn.Single(d => d.Value.name == "GamePlay/timebar").Key.width;
		Do("wait 5");
		Assert.Equal(32, Bar(), 0);
		timer.Pause();
		Do("wait 2");
		Assert.Equal(32, Bar(), 0);
		timer.Resume();
		Do("wait 1");
		// The widths fit a linear shrink of 6.4 per second from 64: after 5 s, 64 − 32 = 32; the 2
		// paused seconds add nothing; one more second gives 25.6.
		Assert.Equal(25.6f, Bar(), 0);
	}

	[Fact]
	public void HittestTurnsC1ToB1()
	{
		Open("_TestScene0.5_");
		Transform c1 = Find("c1").transform, b1 = Find("b1").transform;
		// c1's forward must point at b1 to within 3 decimals.
		Assert.Equal(0, Vector3.Distance(c1.forward, (b1.position - c1.position).normalized), 3);
	}

	[Fact]
	public void TimerTogglesOncePerDurationAndPauses()
	{
		Open("_TestScene0.5_");
		Timer timer = Find("Timer").GetComponent<Timer>();
		timer.SetTimeDuration(1);
		// Toggle is false before StartTimer. It is true once per full duration, and a second call
		// right after is false because that period was already reported.
		Assert.False(timer.Toggle());
		timer.StartTimer();
		Do("wait 0.9");
		Assert.False(timer.Toggle());
		Do("wait 0.1");
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		timer.pause();
		Do("wait 2");
		// The 2 paused seconds do not count, so elapsed time stays at 1. After resuming, one more
		// second gives 2 and another toggle. After Stop, no toggle comes.
		Assert.False(timer.Toggle());
		Assert.Equal(1, timer.GetElapsedTime());
		timer.resume();
		Do("wait 1");
		Assert.True(timer.Toggle());
		Assert.Equal(2, timer.GetElapsedTime());
		timer.Stop();
		Do("wait 1");
		Assert.False(timer.Toggle());
	}

	[Fact]
	public void PressedButtonKeepsItsFitToAWiderScreen()
	{
		Open("WeaponSelectionScene");
		Screen.width = 1136;
		Do("load WeaponSelectionScene", "click MK11", "wait 0.5");
		// The width is set before the scene is reloaded. After the press animation, the button
		// must keep its scale of 1136 / 960 ≈ 1.183.
		Assert.Equal(1136 / 960f, Find("MK11").transform.localScale.x, 3);
	}

	[Fact]
	public void DisabledOrInactiveDialogButtons()
	{
		Open("MainMenu");
		Do("click PlayButton");
		SpriteRenderer locked = Find("Level1Mission2").GetComponent<SpriteRenderer>(), open = Find("Level1Mission1").GetComponent<SpriteRenderer>();
		Camera hud = Find("HUDCamera").GetComponent<Camera>();
		foreach (SpriteRenderer s in new[] { locked, open })
		{
			Input.mousePosition = hud.WorldToScreenPoint(s.transform.position);
			Input.SetMouseButton(0, true);
			Do("wait 0.5");
			// Holding on the locked mission leaves its sprite and full scale, while the open
			// mission shows mission_selected and shrinks to 0.5 in y.
			Assert.Equal(s == open ? "mission_selected" : "Level1Mission2", s.sprite.name);
			Assert.Equal(s == open ? 0.5f : 1, s.transform.localScale.y, 2);
			Input.SetMouseButton(0, false);
			Engine.Frame();
		}
		Assert.True(Shown("LockedMissionDialog"));
		// With its DialogButton set inactive, clicking GameStartButton must not leave MainMenu.
		Find("GameStartButton").GetComponent<DialogButton>().SetActive(false);
		Do("click GameStartButton");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
