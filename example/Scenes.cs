// Scenes: the game's scenes built in code, the plainest objects the scripts look up by name, tag, field or child index.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	const float H = 1000; // HUD and menus: far above the 3D world, in front of the HUDCamera
	internal static readonly List<GameObject> made = new List<GameObject>();

	/// <summary>
	/// Engine.AddScene appends a new name and replaces an existing one in place, so the build
	/// indices are fixed: MainMenu 0, WeaponSelectionScene 1, Level1 to Level4 2 to 5 and
	/// _TestScene0.5_ 6, even if Register runs again; Application.LoadLevel(int) picks scenes by
	/// these indices.
	/// </summary>
	public static void Register () {
		Add("MainMenu", MainMenu);
		Add("WeaponSelectionScene", WeaponSelection);
		// All four level names get the same builder, so Level1 to Level4 build identical objects
		// and differ only in scene name and index.
		for (int i = 1; i <= 4; i++) Add("Level" + i, Level);
		Add("_TestScene0.5_", TestScene);
	}

	static void Add (string name, Action build) {
		// The builder runs inside Engine's scene load after the old objects are destroyed;
		// clearing first leaves in made only the objects Obj created for this scene, in creation
		// order.
		Engine.AddScene(name, delegate { made.Clear(); build(); });
	}

	/// <summary>
	/// The position is local: with a parent it is relative to that parent, without one it is a
	/// world position at the root. The parent is set before the position so the offset is not
	/// applied in world space.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		made.Add(g);
		return g;
	}

	/// <summary>
	/// The object is returned so that a deactivation can sit inside an assignment or a chain; an
	/// inactive object is skipped by Awake and by every frame's Start and Update.
	/// </summary>
	static GameObject Off (GameObject g) {
		g.SetActive(false);
		return g;
	}

	static Texture2D Tex (string name, int w = 64, int h = 64) {
		Texture2D t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	/// <summary>
	/// The sprite takes the name of its fresh 64x64 texture, so every sprite made here can be told
	/// apart by name.
	/// </summary>
	static Sprite Spr (string name) { return Sprite.Create(Tex(name), new Rect(0, 0, 64, 64), new Vector2(.5f, .5f)); }

	/// <summary>
	/// The BoxCollider is what a ray can hit; texture1 gets the same sprite the renderer shows, so
	/// an unpressed button looks as built.
	/// </summary>
	static DialogButton Btn (string name, GameObject parent, float x, float y, float z = 0) {
		GameObject g = Obj(name, parent, x, y, z);
		g.AddComponent<BoxCollider>();
		DialogButton d = g.AddComponent<DialogButton>();
		d.texture1 = g.AddComponent<SpriteRenderer>().sprite = Spr(name);
		return d;
	}

	static GameObject Text (string name, GameObject parent, float x, float y, string text) {
		GameObject g = Obj(name, parent, x, y);
		g.AddComponent<TextMesh>().text = text;
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>
	/// Boxes are always root objects; sx, sy and sz size only the collider, not the transform.
	/// </summary>
	static GameObject Box (string name, string tag, float x, float y, float z, float sx, float sy, float sz) {
		GameObject g = Obj(name, null, x, y, z, tag);
		g.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
		return g;
	}

	/// <summary>
	/// The clip has a length but no events, so playing it only marks the state as playing until the
	/// length has run.
	/// </summary>
	static void Clip (Animation a, string name, float length) {
		AnimationClip c = new AnimationClip();
		c.name = name;
		c.length = length;
		a.AddClip(c, name);
	}

	/// <summary>
	/// Object name and pathName are the same, so a path can be found either way.
	/// </summary>
	static void Path (string name, Vector3 from, Vector3 to) {
		iTweenPath p = Obj(name).AddComponent<iTweenPath>();
		p.pathName = name;
		p.nodes = new List<Vector3> { from, to };
	}

	// the HUD root with its camera, and the "Timer" the scripts clone
	static GameObject Hud () {
		// The Timer is a root object outside the HUD tree, so it is not moved up by H.
		Obj("Timer", null, 0, 0, 0, "Timer").AddComponent<Timer>();
		// Every HUD child takes local coordinates from here, so the HUDCamera sits at world (0,
		// 1000, -10), looking at the HUD from far above the level.
		GameObject hud = Obj("HUD", null, 0, H, 0);
		Obj("HUDCamera", hud, 0, 0, -10, "HUDCamera").AddComponent<Camera>();
		return hud;
	}

	static void MainMenu () {
		GameObject hud = Hud();
		MainMenuScript s = Obj("MainMenu").AddComponent<MainMenuScript>();
		GameObject menu = Obj("MenuSelectionGUI", hud);
		Btn("PlayButton", menu, 0, .5f);
		// The script keeps these three buttons as fields; the other menu buttons are only named.
		s.signInButton = Btn("SignInButton", menu, -3.3f, -2.2f).gameObject;
		s.achievementButton = Btn("AchievementButton", menu, -2.2f, -2.2f).gameObject;
		s.leaderboardButton = Btn("LeaderboardButton", menu, -1.1f, -2.2f).gameObject;
		Btn("RateusButton", menu, 1.1f, -2.2f);
		Btn("MoreButton", menu, 2.2f, -2.2f);
		Btn("FeedbackButton", menu, 3.3f, -2.2f);
		Btn("StoreButton", menu, 3.3f, 2.2f);
		// LoadingBg starts inactive.
		s.LoadingBg = Off(Obj("LoadingBg", hud));

		GameObject sel = Obj("LevelSelectionGUI", hud);
		Btn("GameStartButton", sel, 3.3f, -2.2f);
		Btn("BackButton", sel, -3.3f, -2.2f);
		s.levelArray = new GameObject[4];
		s.briefArray = new GameObject[4];
		// Level tiles sit at x = 2.2 * i - 5.5, which is -3.3, -1.1, 1.1 and 3.3 for levels 1 to
		// 4, all at y 2.2.
		for (int i = 1; i <= 4; i++) {
			// children: 0 not selected, 1 selected, 2 missions (Tagging = level, mission)
			GameObject l = s.levelArray[i - 1] = Obj("Level" + i, sel, 2.2f * i - 5.5f, 2.2f);
			Btn("Level" + i + "Button", l, 0, 0).Tagging = i;
			DialogButton on = Btn("Level" + i + "Selected", l, 0, 0);
			on.Tagging = i;
			Off(on.gameObject);
			// The missions row's x offset 5.5 - 2.2 * i cancels its tile's x, so every level's
			// missions land at x 0, y 0.7 under LevelSelectionGUI. Missions 1 to 3 within the row
			// sit at -1.2, 0 and 1.2.
			GameObject ms = Obj("Level" + i + "Missions", l, 5.5f - 2.2f * i, -1.5f);
			for (int j = 1; j <= 3; j++) {
				DialogButton m = Btn("Level" + i + "Mission" + j, ms, 1.2f * j - 2.4f, 0);
				m.Tagging = j;
				m.hasTexture = true;
				m.texture2 = Spr("mission_selected");
			}
			s.briefArray[i - 1] = Text("Level" + i + "Brief", sel, 0, -.6f, "Level " + i + ": three missions against the enemy base");
			// Only level 1 starts with its missions and brief shown. The unselected and selected
			// buttons share a spot, and the selected one starts inactive.
			if (i > 1) {
				Off(ms);
				Off(s.briefArray[i - 1]);
			}
		}
		// Both dialogs sit at z -1, nearer the HUDCamera than the menus at z 0, and are left
		// active by this builder.
		GameObject lk = Obj("LockedMissionDialog", hud, 0, 0, -1);
		Text("LockedText", lk, 0, 0, "This mission is locked");
		Btn("lockedMissionOkButton", lk, 0, -1.6f);
		GameObject rd = Obj("RatingDialog", hud, 0, 0, -1);
		Text("RatingText", rd, 0, .5f, "Do you like the game?");
		Btn("button_likeit", rd, -1.5f, -1);
		Btn("button_notnow", rd, 0, -1);
		Btn("button_bug", rd, 1.5f, -1);
	}

	static void WeaponSelection () {
		GameObject ws = Obj("WeaponSelectionGUI", Hud());
		ws.AddComponent<WeaponSelectionScript>();
		string[] w = Enum.GetNames(typeof(WeaponSelectionScript.WeaponType));
		for (int i = 0; i < w.Length; i++) {
			// Three buttons per row at x -2.2, 0 and 2.2: names 0 to 2 go at y 1.2, and every
			// later name goes at y -0.4.
			DialogButton b = Btn(w[i], ws, 2.2f * (i % 3) - 2.2f, i < 3 ? 1.2f : -.4f);
			b.hasTexture = true;
			b.texture2 = Spr(w[i] + "_selected");
		}
		Btn("PlayButton", ws, 3.3f, -2.2f);
		Btn("BackButton", ws, -3.3f, -2.2f);
	}

	/// <summary>
	/// The enemy template is tagged "Enemy" on the root. RocketLauncher looks at transform.root, so
	/// a ray on the Soldier's or the Head's collider counts as a hit on this root's Enemy.
	/// </summary>
	static GameObject EnemyPrefab (string name, bool bazooka) {
		GameObject e = Obj(name, null, 0, 0, 60, "Enemy");
		Enemy en = e.AddComponent<Enemy>();
		e.AddComponent<Rigidbody>();
		e.AddComponent<AudioSource>();
		GameObject body = Obj("Soldier", e, 0, .8f, 0);
		body.AddComponent<SphereCollider>().radius = .6f;
		Animation an = body.AddComponent<Animation>();
		Clip(an, "Running", 1);
		Clip(an, "Idle", 1);
		Off(Obj("Sign", body, 0, 1.5f, 0));
		en.enemySpine = Obj("Spine", body, 0, .3f, 0);
		Off(Obj("EnemyCamera", e, 0, 2, -2)).AddComponent<Camera>();
		// The head has its own smaller collider above the body's sphere, which spans y 0.2 to 1.4
		// from its centre at 0.8.
		Obj("Head", e, 0, 1.75f, 0).AddComponent<SphereCollider>().radius = .3f;
		GameObject w = Obj("Weapon", e, .3f, 1.1f, .4f);
		en.enemyWeapon = w.transform;
		en.enemyWeaponSpark = Obj("Spark", w, 0, 0, .5f);
		if (bazooka) Obj("Bazzuka Missile", w, 0, 0, .3f).AddComponent<Missile>();
		// The template is returned inactive, so its own Enemy never wakes or updates; AddArea
		// receives it as prefab_enemy.
		return Off(e);
	}

	static void AddArea (string name, Area.AreaType type, GameObject prefab, params string[] paths) {
		Area a = Obj(name, null, 0, 0, 30, "Area").AddComponent<Area>();
		a.areaType = type;
		a.prefab_enemy = prefab;
		a.paths = paths;
	}

	// Level1..4: the player's helicopter rig on "helipath", enemies walking up to it, targets and the HUD
	static void Level () {
		GameObject hud = Hud();
		// The helicopter path runs 10 units along z at height 4, and the Player starts on its
		// first node.
		Path("helipath", new Vector3(0, 4, 0), new Vector3(0, 4, 10));
		GameObject player = Obj("Player", null, 0, 4, 0);
		player.AddComponent<ItweenMoveTest>();
		// The kinematic body keeps physics from moving the player while still letting its 3x3x3
		// box be hit.
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<BoxCollider>().size = new Vector3(3, 3, 3);
		player.AddComponent<AudioSource>();
		GameObject pivot = Obj("Pivot", player);
		pivot.AddComponent<AudioSource>();
		Obj("Main Camera", pivot, 0, 0, 0, "MainCamera").AddComponent<Camera>();
		GameObject holder = Obj("WeaponHolder", pivot, .3f, -.3f, .5f);
		GameObject f = Obj("FPS", holder);
		FPS fps = f.AddComponent<FPS>();
		f.AddComponent<AudioSource>();
		Animation an = f.AddComponent<Animation>();
		// With the engine's fixed 1/32 s frame, Show lasts 48 frames and Reload 112. Single_Shot
		// ends on its 7th frame, the first where 7/32 = 0.21875 reaches 0.2.
		Clip(an, "Show", 1.5f);
		Clip(an, "Reload", 3.5f);
		Clip(an, "Single_Shot", .2f);
		// RocketLauncher sits on the FPS object because Fire reads this FPS's raycaster and
		// Detonators through GetComponent.
		f.AddComponent<RocketLauncher>();
		fps.muzzleFlash = Obj("MuzzleFlash", f, 0, 0, .6f);
		fps.muzzleFlash.AddComponent<ParticleSystem>();
		fps.nosel = Obj("Nosel", f, 0, 0, .7f).transform;
		fps.crosshair = Tex("crosshair");
		fps.crosshair2 = Tex("crosshair_on_enemy");
		fps.LoadingBackground = Off(Obj("LoadingBackground", hud, 0, 0, -2));
		GameObject bullet = Obj("Bullet");
		bullet.AddComponent<Bullet>();
		bullet.AddComponent<Rigidbody>();
		// The bullet template and its camera start inactive, so neither runs until it is cloned.
		Off(Obj("BulletCamera", bullet)).AddComponent<Camera>();
		fps.prefab_bullet = Off(bullet);
		// Detonators wait at y -50 out of view. RocketLauncher clones index 2 for a "Plane", 0 for
		// a "Barrel" and 3 for any other JetF16, and sets power to 1500 for a barrel and 10000
		// otherwise, and radius to 30 for a "Vehicle" and 15 otherwise.
		fps.Detonators = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			fps.Detonators[i] = Obj("Detonator" + i, null, 0, -50, 0);
			fps.Detonators[i].AddComponent<DetonatorForce>();
		}
		GamePlay gp = Obj("GamePlay").AddComponent<GamePlay>();
		// One inactive child of WeaponHolder per WeaponType name, kept in the order Enum.GetNames
		// returns.
		gp.playerWeaponsArray = Enum.GetNames(typeof(WeaponSelectionScript.WeaponType)).Select(n => Off(Obj(n, holder))).ToArray();
		Obj("Heli", null, 0, 5, 0);

		// enemies walk straight at the player from 45 to 20 units, at -30..30 degrees
		for (int i = 0; i < 5; i++) {
			// For i = 0 to 4 the angle is -30, -15, 0, 15 and 30 degrees from +z. For i = 4, d =
			// (0.5, 0, 0.866), so path5 runs from (22.5, 0, 39) to (10, 0, 17.3).
			double a = (i * 15 - 30) * Math.PI / 180;
			Vector3 d = new Vector3((float)Math.Sin(a), 0, (float)Math.Cos(a));
			Path("path" + (i + 1), d * 45, d * 20);
		}
		// Normal enemies use path1 to path3 and bazooka enemies path4 and path5; both areas sit at
		// z 30.
		AddArea("Area1", Area.AreaType.EnemyNormal, EnemyPrefab("Enemy", false), "path1", "path2", "path3");
		AddArea("Area2", Area.AreaType.EnemyWithBazzuka, EnemyPrefab("BazookaEnemy", true), "path4", "path5");
		// OilTank and Vehicle derive from JetF16, so GetComponent<JetF16>() finds all three
		// targets. Their tags "Plane", "Barrel" and "Vehicle" choose the detonator and its force
		// in RocketLauncher.
		Box("JetF16", "Plane", 12, 8, 16, 4, 1.5f, 4).AddComponent<JetF16>();
		Box("OilTank", "Barrel", -13, 1, 12, 2, 2, 2).AddComponent<OilTank>();
		Box("Vehicle", "Vehicle", 15, 1, 9, 3, 2, 4).AddComponent<Vehicle>();
		// The carrier has no JetF16, so RocketLauncher reaches its MissileLauncherCarriers branch
		// and calls Hit(3).
		GameObject car = Box("MissileLauncherCarrier", "Launcher", -18, 1, 4, 2, 2, 5);
		car.AddComponent<MissileLauncherCarriers>();
		for (int i = 0; i < 2; i++) {
			// Two missiles at x -0.5 and 0.5, 1.5 above the carrier, with movement switched off
			// while they are mounted.
			GameObject m = Obj("LauncherMissile" + (i + 1), car, i - .5f, 1.5f, 0);
			m.AddComponent<Missile>().isMoveEnabled = false;
			LauncherMissile lm = m.AddComponent<LauncherMissile>();
			lm.Smoke = Obj("Smoke", m);
			lm.Smoke.AddComponent<ParticleSystem>();
		}

		// HUD: fire (bottom right), zoom (above it) and the screen centre stay free
		Obj("Canvas", hud);
		Text("HeadshotText", hud, 0, 1.5f, "HEADSHOT!");
		Text("Damage", hud, 0, -.5f, "DAMAGE");
		GameObject obj = Text("ObjectiveText", hud, 0, -4, "");
		Obj("ObjectiveBackground", obj).AddComponent<MeshRenderer>();
		GameObject panel = Obj("Scoring Panel", hud, 0, 2.9f);
		Text("ScoreKillText", panel, -2.5f, 0, "0");
		Text("ScoreTimeText", panel, 0, 0, "00:0");
		Text("ScorePointsText", panel, 2.5f, 0, "0");
		// Ten health marks at x = 0.25 * i - 4.6, from -4.35 to -2.1, along y 2.4.
		for (int i = 1; i <= 10; i++) Text("HealthBar" + i, hud, .25f * i - 4.6f, 2.4f, "#");
		Btn("PauseButton", hud, 4.3f, 2.5f);
		// The pause, game-over and missile-launcher dialogs are built active, at z -1 in front of
		// the rest of the HUD.
		GameObject pd = Obj("GamePauseDialog", hud, 0, 0, -1);
		Btn("ResumeButton", pd, -1.5f, -1);
		Btn("HomeButton", pd, 0, -1);
		Btn("RestartButton", pd, 1.5f, -1);
		GameObject od = Obj("GameOverDialog", hud, 0, 0, -1);
		Text("text_time", od, -2.5f, 1, "");
		Text("text_points", od, 0, 1, "");
		Text("text_kills", od, 2.5f, 1, "");
		string[] b = { "restart", "home", "nextMission", "submitScore" };
		// Game-over buttons at x = 1.5 * i - 2.25: restart -2.25, home -0.75, nextMission 0.75 and
		// submitScore 2.25.
		for (int i = 0; i < 4; i++) Btn("gameover_button_" + b[i], od, 1.5f * i - 2.25f, -1.2f);
		Btn("missilelauncher_button_ok", Obj("MissileLauncherDialog", hud, 0, 0, -1), 0, -2);
	}

	// the asset kit's test scene: Demo, Button, a VR gaze button with its loading circle, GameTimer and Hittest
	static void TestScene () {
		Obj("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>();
		Obj("Timer", null, 0, 0, 0, "Timer").AddComponent<Timer>();
		// Both loading-circle images start empty, at fillAmount 0.
		Image circle = Obj("LoadingCircleImage", Obj("Canvas")).AddComponent<Image>();
		circle.fillAmount = 0;
		GameObject fill = Obj("LoadingCircleFill", circle.gameObject);
		fill.AddComponent<Image>().fillAmount = 0;
		fill.AddComponent<LoadingCircleImageUpdateScript>();
		DialogButton vr = Btn("VRButton", null, 2, -20, 5); // off the VR camera's first view
		vr.isVR_Button = true;
		// The VR camera is 20 below the main camera, with its button 5 in front of it and offset 2
		// to the side.
		vr.cam = Obj("VRCamera", null, 0, -20, 0).AddComponent<Camera>();
		vr.TouchDown_Click_Event += delegate (GameObject g) { Debug.Log(g.name + " clicked"); };
		Demo demo = Obj("Demo").AddComponent<Demo>();
		demo.background = Tex("background", 960, 640);
		demo.button = Tex("button", 128, 64);
		GameObject bo = Obj("Button");
		bo.AddComponent<SpriteRenderer>().sprite = Spr("button");
		Button bt = bo.AddComponent<Button>();
		bt.hasTexture = true;
		bt.texture1 = Spr("button_up");
		bt.texture2 = Spr("button_down");
		bt.TouchDown_Click_Event += delegate { Debug.Log("Button clicked"); };
		// GameTimer and GameTimerStart must share this object, since GameTimerStart finds its
		// timer with GetComponent.
		GameObject gt = Obj("GameTimer");
		gt.AddComponent<GameTimer>();
		gt.AddComponent<GameTimerStart>();
		Hittest h = Obj("Hittest").AddComponent<Hittest>();
		// c1 has no collider, while b1 gets a BoxCollider.
		h.c1 = Obj("c1", null, -3, 2, 0);
		h.b1 = Obj("b1", null, 3, -2, 0);
		h.b1.AddComponent<BoxCollider>();
	}
}

// the test scene's own script: starts the time bar once GameTimer has loaded its textures in Awake
public class GameTimerStart : MonoBehaviour {

	void Start () {
		GameTimer timer = GetComponent<GameTimer>();
		// A duration of 10 is set before StartTime, so the bar starts with the length it should
		// run.
		timer.SetTimeDuration(10);
		timer.StartTime();
	}
}
