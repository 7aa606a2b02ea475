// Example: does Unity's part on the stand-in; reads commands, one a line, runs their frames and prints what the player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Loads level 0 and runs one frame before the first Show, so the opening screen is printed
	/// from the loaded level. Each input line is then echoed with "&gt; ", run and followed by a
	/// new Show. Input ends at end of stream or at a line that reads "quit" once trimmed.
	/// </summary>
	public static void Main () {
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
		Commands.Show();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.WriteLine("> " + line);
			Commands.Run(line);
			Commands.Show();
		}
		Engine.Quit();
	}
}

public static class Commands {

	/// <summary>
	/// Splits on spaces and tabs and drops empty words, so a blank line does nothing, and "click
	/// Play Button" rebuilds the name as "Play Button". A missing word raises
	/// IndexOutOfRangeException, which prints as "missing argument"; any other exception, such as a
	/// bad number or an unknown object, prints its message, so the loop goes on.
	/// </summary>
	public static void Run (string line) {
		string[] a = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		try {
			string name = string.Join(" ", a.Skip(1));
			switch (a[0]) {
			case "click": Click(Find(name)); break;
			case "tap": Tap(new Vector3(Num(a[1]), Num(a[2]))); break;
			case "drag": Drag(Num(a[1]), Num(a[2])); break;
			case "aim": Aim(name); break;
			// Every word but the last is the name and the last is the seconds: "gaze Start Button
			// 2" looks at "Start Button" for 2 seconds.
			case "gaze": Gaze(string.Join(" ", a.Skip(1).Take(a.Length - 2)), Num(a[a.Length - 1])); break;
			// "key" presses for a single frame; "hold Space 1.5" keeps the key down for 1.5
			// seconds.
			case "key": Key(a[1], 0); break;
			case "hold": Key(a[1], Num(a[2])); break;
			case "wait": Engine.Run(Num(a[1])); break;
			// Names match case-insensitively, so "platform android" turns Put over to touches.
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), a[1], true); break;
			case "load":
				int n;
				// A whole number loads by build index and anything else by scene name; one frame
				// then runs in the new level before Show.
				if (int.TryParse(name, out n)) Application.LoadLevel(n); else Application.LoadLevel(name);
				Engine.Frame();
				break;
			case "quit": Engine.Quit(); break;
			default: Console.WriteLine("error: unknown command " + a[0]); break;
			}
		} catch (Exception e) {
			Console.WriteLine("error: " + (e is IndexOutOfRangeException ? "missing argument" : e.Message));
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads with a dot whatever the machine's locale.
	/// </summary>
	static float Num (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>
	/// GameObject.Find sees only active objects; the message names the missing object for Run to
	/// print.
	/// </summary>
	static GameObject Find (string name) {
		GameObject g = GameObject.Find(name);
		if (!g) throw new Exception("no active object " + name);
		return g;
	}

	static Vector3 Centre () { return new Vector3(Screen.width / 2f, Screen.height / 2f); }

	// one frame of the mouse (or, on Android, of a touch) at a screen point
	static void Put (Vector3 p, TouchPhase phase) {
		// On Android the frame sees one touch in the given phase. Elsewhere the mouse moves to p,
		// and button 0 goes down on Began and up on Ended; Moved only moves it, so the button
		// stays held through a drag. Each call runs exactly one frame.
		if (Application.platform == RuntimePlatform.Android) {
			Touch t = new Touch();
			t.position = p;
			t.phase = phase;
			Input.SetTouches(t);
		} else {
			Input.mousePosition = p;
			if (phase != TouchPhase.Moved) Input.SetMouseButton(0, phase == TouchPhase.Began);
		}
		Engine.Frame();
	}

	// press, release, then a frame for what follows (a level load, a shown dialog)
	static void Tap (Vector3 p) {
		Put(p, TouchPhase.Began);
		Put(p, TouchPhase.Ended);
		Input.mousePosition = Centre();
		Engine.Frame();
	}

	static void Click (GameObject g) {
		DialogButton d = g.GetComponent<DialogButton>();
		// Uses the button's own cam if it has one, else the main camera, else the camera tagged
		// HUDCamera; if none exists, the lookup throws and Run prints the error.
		Camera c = d && d.cam ? d.cam : Camera.main ? Camera.main : GameObject.FindGameObjectWithTag("HUDCamera").GetComponent<Camera>();
		Tap(c.WorldToScreenPoint(g.transform.position));
	}

	static void Drag (float dx, float dy) {
		Vector3 c = Centre(), d = new Vector3(dx, dy);
		// Keeps each move under 20 pixels: "drag 100 0" gives n = ceil(100/20) + 1 = 6 moves of
		// about 16.7 pixels, and "drag 0 0" still makes one move.
		int n = (int)Math.Ceiling(Math.Max(Math.Abs(dx), Math.Abs(dy)) / 20) + 1;
		Put(c, TouchPhase.Began);
		for (int i = 1; i <= n; i++) Put(c + d * ((float)i / n), TouchPhase.Moved);
		Put(c + d, TouchPhase.Ended);
		Engine.Frame();
	}

	/// <summary>
	/// Yaw is the heading from +z toward +x, and Pitch is the elevation above the x-z plane: (1, 0,
	/// 1) has yaw 45, and (0, 1, 1) has pitch 45.
	/// </summary>
	static float Yaw (Vector3 v) { return Mathf.Atan2(v.x, v.z) * Mathf.Rad2Deg; }
	static float Pitch (Vector3 v) { return Mathf.Atan2(v.y, (float)Math.Sqrt(v.x * v.x + v.z * v.z)) * Mathf.Rad2Deg; }

	// a live enemy (or its part) of that name first: dead ones lose their colliders
	static GameObject Target (string name) {
		// Only enemies with a collider match here. A collider's name returns that part and the
		// enemy's name returns the enemy; with no match, Find throws unless an active object has
		// the name.
		foreach (GameObject e in GameObject.FindGameObjectsWithTag("Enemy"))
			foreach (Collider c in e.GetComponentsInChildren<Collider>())
				if (c.name == name || e.name == name) return c.name == name ? c.gameObject : e;
		return Find(name);
	}

	// drags (as FPS reads it: 7 pixels a degree, 10 zoomed) until the player's aim ray hits the object
	static void Aim (string name) {
		// Looks the target up again on each try, since it may move or die, and stops once the
		// camera's ray hits it or a child of it when it is a root. Otherwise the angle gap to its
		// first collider becomes pixels: 10 degrees right and 5 up at k 7 give a drag of (70, 35),
		// and gaps beyond about 43 degrees of yaw or 29 of pitch cap at 300 and 200 pixels.
		for (int i = 0; i < 100; i++) {
			GameObject g = Target(name);
			Collider[] cs = g.GetComponentsInChildren<Collider>();
			if (cs.Length == 0) throw new Exception(name + " has no collider");
			Transform cam = Camera.main.transform;
			RaycastHit hit;
			if (Physics.Raycast(cam.position, cam.forward, out hit) && (hit.transform == g.transform || hit.transform.root == g.transform)) return;
			Vector3 v = cs[0].transform.position - cam.position, f = cam.forward, c = Centre();
			float k = Camera.main.fieldOfView < 30 ? 10 : 7;
			Vector3 d = new Vector3(Mathf.Clamp(Mathf.DeltaAngle(Yaw(f), Yaw(v)) * k, -300, 300), Mathf.Clamp((Pitch(v) - Pitch(f)) * k, -200, 200));
			Put(c, TouchPhase.Began);
			Put(c + d, TouchPhase.Moved);
			Put(c + d, TouchPhase.Ended);
		}
		throw new Exception("could not aim at " + name);
	}

	static void Gaze (string name, float seconds) {
		// Picks the first object in Scenes.made that still exists and carries a DialogButton with
		// isVR_Button set, points its cam at the named active object, then lets time run.
		DialogButton vr = Scenes.made.Where(g => g).Select(g => g.GetComponent<DialogButton>()).FirstOrDefault(d => d && d.isVR_Button);
		if (!vr) throw new Exception("no VR button");
		vr.cam.transform.LookAt(Find(name).transform);
		Engine.Run(seconds);
	}

	static void Key (string name, float seconds) {
		// Key names match case-insensitively, so "key escape" works; two frames follow the
		// release.
		KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		Input.SetKey(k, true);
		if (seconds > 0) Engine.Run(seconds); else Engine.Frame();
		Input.SetKey(k, false);
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>
	/// Up to two decimals, with a dot and no trailing zeros: 3.14159 prints "3.14" and 2.0 prints
	/// "2".
	/// </summary>
	static string F (float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

	static string P (Vector3 v) { return F(v.x) + "," + F(v.y) + "," + F(v.z); }

	/// <summary>
	/// FindObjectsOfType returns only active objects, so disabled ones never appear in the output.
	/// </summary>
	static IEnumerable<T> All<T> () { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>(); }

	// in front of the camera and within the screen, as its field of view and the screen's shape make it
	static bool InView (Camera c, Vector3 p) {
		// z is the depth along forward and h the half height of the view at that depth; the side
		// limit is h times the screen's aspect. At depth 10 and field of view 60, h is about 5.77,
		// so on 960x640 a point may lie 5.77 up or down and 8.66 to the side.
		Vector3 d = p - c.transform.position;
		float z = Vector3.Dot(d, c.transform.forward), h = z * (float)Math.Tan(c.fieldOfView / 2 * Mathf.Deg2Rad);
		return z > 0 && Math.Abs(Vector3.Dot(d, c.transform.up)) <= h && Math.Abs(Vector3.Dot(d, c.transform.right)) <= h * Screen.width / Screen.height;
	}

	static string State (Enemy e) {
		// Order matters: a hit enemy reads "down" even with its warning sign still shown.
		if (e.isHit) return "down";
		if (e.warningSign && e.warningSign.activeSelf) return "warning";
		if (e.isFireNow) return "firing";
		return e.isStartFiring ? "standing" : "walking";
	}

	// in a level: the cameras, the weapon in hand, its animation and what the crosshair is on; then what stands in view, nearest first
	static void ShowWorld () {
		// Prints nothing without an FPS and an enabled main camera, as on menu screens.
		FPS fps = All<FPS>().FirstOrDefault();
		Camera main = Camera.main;
		if (!fps || !main) return;
		List<string> view = All<Camera>().Where(c => c.tag != "HUDCamera").Select(c => c.name + " at " + P(c.transform.position) + " yaw " + F(Yaw(c.transform.forward)) + " pitch " + F(Pitch(c.transform.forward)) + " fov " + F(c.fieldOfView)).ToList();
		GameObject weapon = All<GamePlay>().SelectMany(g => g.playerWeaponsArray).FirstOrDefault(w => w.activeSelf);
		if (weapon) view.Add("weapon " + weapon.name);
		// The first of these clips that is playing, tested in this order.
		string playing = new[] { "Show", "Single_Shot", "Reload" }.FirstOrDefault(fps.GetComponent<Animation>().IsPlaying);
		if (playing != null) view.Add("playing " + playing);
		RaycastHit hit;
		if (Physics.Raycast(main.transform.position, main.transform.forward, out hit)) view.Add("on " + hit.collider.name);
		Console.WriteLine("   view: " + string.Join(", ", view));
		// Leaves out missiles that still have a parent and detonators listed in Scenes.made; the
		// rest show only if InView of the main camera, nearest first.
		IEnumerable<Component> world = All<Enemy>().Cast<Component>().Concat(All<JetF16>()).Concat(All<MissileLauncherCarriers>())
			.Concat(All<Missile>().Where(m => m.transform.parent == null)).Concat(All<DetonatorForce>().Where(d => !Scenes.made.Contains(d.gameObject)));
		Func<Component, float> distance = c => Vector3.Distance(c.transform.position, main.transform.position);
		Console.WriteLine("   world: " + string.Join(", ", world.Where(c => InView(main, c.transform.position)).OrderBy(distance)
			.Select(c => c.name + (c is Enemy ? " " + State((Enemy)c) : "") + " " + F(distance(c)))));
	}

	// the scene, its shown dialogs, screens and panels, the texts on screen, and what OnGUI drew
	public static void Show () {
		List<string> shown = new List<string>(), texts = new List<string>();
		GameObject h = GameObject.FindGameObjectWithTag("HUDCamera");
		Camera hud = h ? h.GetComponent<Camera>() : null;
		foreach (GameObject g in Scenes.made) {
			if (!g || !g.activeInHierarchy) continue;
			if (g.name.Contains("Dialog") || g.name.Contains("GUI") || g.name.Contains("Panel")) shown.Add(g.name);
			TextMesh t = g.GetComponent<TextMesh>();
			Renderer r = g.GetComponent<Renderer>();
			// A text counts when it is non-empty, its renderer is not faded to alpha 0, and the
			// HUD camera projects it onto the screen; without a HUD camera, p is (1, 1, 1), which
			// passes the screen test.
			Vector3 p = hud ? hud.WorldToScreenPoint(g.transform.position) : Vector3.one;
			if (t && t.text != "" && !(r && r.material.color.a <= 0) && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height)
				texts.Add("\"" + t.text + "\"");
			Image im = g.GetComponent<Image>();
			// A bar filled halfway prints as "Name=0.5".
			if (im) texts.Add(g.name + "=" + F(im.fillAmount));
		}
		Console.WriteLine("== " + Application.loadedLevelName + ": " + string.Join(", ", shown));
		if (texts.Count > 0) Console.WriteLine("   texts: " + string.Join(" ", texts));
		ShowWorld();
		if (GUI.drawn.Count > 0)
			Console.WriteLine("   drawn: " + string.Join(", ", GUI.drawn.Select(d => d.Value.name + " " + F(d.Key.x) + "," + F(d.Key.y) + " " + F(d.Key.width) + "x" + F(d.Key.height))));
	}
}
