// Stand-in for the Flurry analytics plug-in: prints the events it is given and the end of the session.
using UnityEngine;

public class FlurryAgent
{
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void logEvent(string eventName) { Debug.Log("Flurry: " + eventName); }
	public void onEndSession() { Debug.Log("Flurry: session ended"); }
}
