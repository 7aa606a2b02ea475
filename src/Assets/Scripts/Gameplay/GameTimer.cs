/*
 * Draws a shrinking time bar with immediate-mode GUI and measures elapsed time from
 * Time.timeSinceLevelLoad. Elapsed time is now minus start minus the paused total. StartTime
 * resets and begins timing, Pause and Resume add paused stretches, and Increment and Decrement
 * shift start. SetTimeDuration must run before timing starts, since it sets the shrink rate
 * offsetx. Toggle reports each time another full duration passes.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

	private bool isStarted;
	public bool isPaused;

	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;
	private float timeDelay;
	private float offsetx;

	private Rect timebar_rect;
	
	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;

	// Use this for initialization
	void Awake () {

		texture_gameplay_timebar_clock = ((Texture2D)Resources.Load ("GamePlay/timebar_clock" , typeof(Texture2D)));
		texture_gameplay_timebar = ((Texture2D)Resources.Load ("GamePlay/timebar" , typeof(Texture2D)));
		texture_gameplay_timerbar_back = ((Texture2D)Resources.Load ("GamePlay/timebar_back" , typeof(Texture2D)));
		
		timebar_rect = new Rect(Utils.getX(525), Utils.getY(25), Utils.getX(texture_gameplay_timebar.width),Utils.getX(texture_gameplay_timebar.height));

	}

	
	public void ResetTime(){
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
        start = Time.timeSinceLevelLoad;
	}

	//DISPLAY THE TIME BAR
	void OnGUI () {	
		
		GUI.depth = 2;
		DrawBackground(520 ,20 , texture_gameplay_timerbar_back,-5  ,-5);
		DrawTimeBarBackground(525 ,25 , texture_gameplay_timebar,-5  ,-5);
		DrawBackground(445 ,0 , texture_gameplay_timebar_clock,-10  ,-10);
	}

	void DrawBackground(float x , float y , Texture2D texture_ , float offsetX  , float offsetY){
		 // Offsets are percentages of texture size: -5 on a 40-pixel-high texture gives -2, so the
		 // drawn height is getY(38).
		 offsetX =( offsetX/100) * texture_.width;
		 offsetY = ( offsetY/100) * texture_.height;
		GUI.DrawTexture(new Rect(Utils.getX(x), Utils.getY(y), Utils.getX(texture_.width ), Utils.getY( texture_.height + offsetY)), texture_);
	}

	
	void DrawTimeBarBackground(float x , float y , Texture2D texture_ , float offsetX  , float offsetY){
		 offsetX = (Utils.getX(texture_.width ) * (offsetX/100));
		 offsetY =  (Utils.getY( texture_.height) * (offsetY/100));
        
      	if(!isPaused && isStarted){
	        // With a 300-pixel bar and duration 60, offsetx is 5, so after 12 unpaused seconds the
	        // width is getX(300) minus getX(5) times 12.
	        timebar_rect.width =  ( Utils.getX(texture_gameplay_timebar.width) - ( Utils.getX(offsetx) * (float)( Time.timeSinceLevelLoad -  start - paused_seconds)) );	
		}
		GUI.DrawTexture(timebar_rect, texture_);
	}
	
	public void reset(){
		ResetTime();
		isStarted = false;
		isPaused = false;
		
		start_paused_seconds = 0.0;
		paused_seconds = 0.0;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}
	public void StartTime(){
		reset();
		startTime = 0.0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}
	public void Pause(){
		start_paused_seconds = Time.timeSinceLevelLoad;
		isPaused =true;
	}
	public void Resume(){
		isPaused =false;
		// Adds the length of the pause that just ended, so repeated pauses accumulate.
		paused_seconds +=  Time.timeSinceLevelLoad - start_paused_seconds; 
	}
	public void SetTimeDuration(float t){
		timeDelay = t;
		// Texture width in pixels divided by duration gives pixels per second; a zero duration
		// makes this float infinite.
		offsetx = (texture_gameplay_timebar.width/timeDelay);
	}
	
	public void Increment(float t){
		start += t;
		// Moving start later lowers elapsed time; if start would pass the current time, a full
		// reset runs instead and timing stops.
		if(start > Time.timeSinceLevelLoad){
			reset();
		}
	}
	public void Decrement(float t){
		start -= t;
		if(start < 0){
			reset();
		}
	}
	public int GetElapsedTime(){
		if (!isPaused) {
			seconds = (Time.timeSinceLevelLoad - start - paused_seconds) ;
			return (int)seconds;
		} else {
			// While paused, this returns the value cached by the last unpaused call.
			return (int)seconds;
		}
	}
	
	public bool Toggle(){
		if (!isPaused) {
			seconds = (Time.timeSinceLevelLoad - start - paused_seconds);
			// With duration 2, a check at 4.1 after a fire at 2.0 fires again and sets startTime
			// to 4.1, so intervals count from the actual check.
			if( (seconds - startTime) >= timeDelay ){
				startTime = seconds;
				return true;
			}
			return false;
		}
		return false;
	}
	
}
