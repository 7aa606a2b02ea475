using UnityEngine;

/**
 * Timer on the scene's "Timer" object, computed from Time.timeSinceLevelLoad when asked.
 */
public class Timer : MonoBehaviour {

	private bool isStarted;
	private bool isPaused;
	private float timeDelay;
	private float start;
	private float lastToggle;
	private float start_paused_seconds;
	private float paused_seconds;

	public void SetTimeDuration(float t){
		timeDelay = t;
	}

	public void StartTimer(){
		ResetTimer();
		isStarted = true;
	}

	public void Stop(){
		isStarted = false;
		isPaused = false;
	}

	public void ResetTimer(){
		start = Time.timeSinceLevelLoad;
		lastToggle = 0;
		paused_seconds = 0;
		isPaused = false;
	}

	public void pause(){
		if(isStarted && !isPaused){
			start_paused_seconds = Time.timeSinceLevelLoad;
			isPaused = true;
		}
	}

	public void resume(){
		if(isPaused){
			paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
			isPaused = false;
		}
	}

	// seconds since the start, less the paused time
	public float GetElapsedSeconds(){
		if(!isStarted){
			return 0;
		}
		return (isPaused ? start_paused_seconds : Time.timeSinceLevelLoad) - start - paused_seconds;
	}

	public int GetElapsedTime(){
		return (int)GetElapsedSeconds();
	}

	// true once each time the duration has passed since the start or the last true
	public bool Toggle(){
		if(!isStarted || isPaused){
			return false;
		}
		float seconds = GetElapsedSeconds();
		if(seconds - lastToggle >= timeDelay){
			lastToggle = seconds;
			return true;
		}
		return false;
	}
}
