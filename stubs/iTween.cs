// Stand-in for the iTween tweening library: each tween is a component that runs over the frames (linear easing).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Static calls add a component that waits out the delay, takes the start value on its first active
/// frame, moves toward the target, then removes itself and sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutElastic, easeOutElastic, easeOutBack, easeOutBounce }

	string method;
	Hashtable args;
	float delay, time = 1, elapsed;
	bool running, done;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd trailing argument is silently dropped in this stub, whereas iTween logs an error
		// and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void PutOnPath(GameObject target, Vector3[] path, float percent) { target.transform.position = PointOnPath(path, percent); }

	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		// Points are joined by straight segments here, unlike iTween, which curves the path
		// through them.
		float f = Mathf.Clamp01(percent) * (path.Length - 1);
		int i = Math.Min((int)f, path.Length - 2);
		return path.Length < 2 ? path[0] : Vector3.Lerp(path[i], path[i + 1], f - i);
	}

	// a new tween replaces a running one of the same kind on the object, unless it is the same (as when called each frame)
	static void Launch(GameObject target, string method, Hashtable args)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.method == method && old.running)
			{
				if (old.args.Count == args.Count && args.Keys.Cast<object>().All(k => old.args.Contains(k) && Equals(old.args[k], args[k]))) return;
				old.done = true;
				Destroy(old);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.delay = Get(args, "delay", 0);
		tween.time = Get(args, "time", 1);
	}

	static float Get(Hashtable args, string key, float value) { return args.Contains(key) ? Convert.ToSingle(args[key]) : value; }

	bool IsLocal { get { return args.Contains("islocal") && (bool)args["islocal"]; } }

	Vector3 Current
	{
		get
		{
			if (method == "scale") return transform.localScale;
			if (method == "fade") return new Vector3(GetComponent<Renderer>().material.color.a, 0, 0);
			return IsLocal ? transform.localPosition : transform.position;
		}
		set
		{
			if (method == "scale") transform.localScale = value;
			else if (method == "fade") { Material m = GetComponent<Renderer>().material; m.color = new Color(m.color.r, m.color.g, m.color.b, value.x); }
			else if (IsLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	void Begin()
	{
		from = Current;
		to = args.Contains("position") ? (Vector3)args["position"] : new Vector3(Get(args, "x", from.x), Get(args, "y", from.y), Get(args, "z", from.z));
		if (method == "fade") to = new Vector3(Get(args, "amount", 0), 0, 0);
		if (method == "shake") to = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (done || elapsed < delay) return;
		if (!running) { running = true; Begin(); }
		float p = Mathf.Clamp01((elapsed - delay) / time);
		if (method == "shake")
			Current = p < 1 ? from + Vector3.Scale(to, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f))) * (1 - p) : from;
		else
			Current = Vector3.Lerp(from, to, p);
		if (p < 1) return;
		done = true;
		Destroy(this);
		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
