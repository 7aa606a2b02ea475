using UnityEngine;

public class ItweenMoveTest : MonoBehaviour {
	
	private float percentage;
	private float speed= 0.00004f;
	
	public bool stopMovement;
	
	Vector3[] path;

	public AudioClip sound_helicopterFallingDown;
	private bool isHeliCollided;
		
	// Use this for initialization
	void Start () {
		path = iTweenPath.GetPath("helipath");
		
		if( Application.loadedLevelName == "Level4"){
			SetSpeed(0.00002f);
		}
		
		
	}
	public void SetStopMovement(bool isEnabled){
		stopMovement = isEnabled;
	}
	public void SetSpeed(float speed_){
        speed = speed_;
    }
	// Update is called once per frame
	void Update () {
        
        if(stopMovement){
			return;
		}
		// if game is paused than stop moving other wise move towards the destiantion.
		if(!GameConstants.isGamePaused && !GameConstants.isGameOver){
		 	iTween.PutOnPath(gameObject, path, percentage);	
			// Speed is a path fraction per frame, so progress follows frame rate; 0.00004 takes
			// 25,000 frames per lap, Level4's 0.00002 takes 50,000.
			percentage += speed;
		}
		// face the helicopter towards the direction it is facing
         transform.LookAt (iTween.PointOnPath(path,percentage+0.1f));
		
		// Wraps to the start so the path loops.
		if(percentage >= 1)
			percentage = 0;
	
	}
	
	void OnCollisionEnter(Collision collision) {
		// The sound plays only on the first collision.
		if(!isHeliCollided){
			GetComponent<AudioSource>().Play ();
			isHeliCollided  = true;
		}
	}
	
}
