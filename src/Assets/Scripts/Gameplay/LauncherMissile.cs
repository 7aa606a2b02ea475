/*
 * Missile that waits for an ignition delay before moving. Awake hides the smoke and clones the
 * scene object named Timer. StartIgnition acts only once: it unparents the missile, shows the
 * smoke and starts the timer. When the timer fires in Update, it is stopped, the smoke slows, and
 * SetMoveEnable(true) is sent to this object.
 */
using UnityEngine;

public class LauncherMissile : MonoBehaviour {

	public GameObject Smoke;
	private ParticleSystem smokeParticles;
	public float timerDuration = 1;
	private Timer ignitionTimer;
	private bool isMissileLaunched = false; 
	// Use this for initialization
	void Awake () {
		smokeParticles = Smoke.GetComponent<ParticleSystem> ();
		smokeParticles.startSpeed =0;	
		Smoke.SetActive(false);
		ignitionTimer = CreateTimer(timerDuration);	
	}

	// Use this for initialization
	void Start () {
	
	}

	public void StartIgnition(){
		if(!isMissileLaunched){
			transform.parent = null;
			isMissileLaunched = true;
			Smoke.SetActive(true);
			ignitionTimer.StartTimer();
			smokeParticles.startSpeed = -15;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(ignitionTimer.Toggle()){
			isMissileLaunched = true;
			ignitionTimer.Stop();
			smokeParticles.startSpeed = -1;
			transform.SendMessage("SetMoveEnable", true ,SendMessageOptions.DontRequireReceiver);
		}
	}


	private Timer CreateTimer(float delay_) {
		GameObject obj = (GameObject)Instantiate(GameObject.Find("Timer").gameObject, Vector3.zero , Quaternion.identity);
		Timer timer = (Timer)obj.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}
}
