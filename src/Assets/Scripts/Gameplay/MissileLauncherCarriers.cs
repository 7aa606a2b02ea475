/*
 * Copies the scene's Timer-tagged object as a child timer lasting launchInterval, and pauses it
 * whenever the game is not running, so only play time counts. Each toggle aims the first
 * LauncherMissile child at the player and ignites it; with none left, nothing happens. Hit
 * subtracts power and destroys the carrier at zero or below: from 10, hits of 3 leave 7, 4 and 1,
 * and the fourth destroys it.
 */
using UnityEngine;

/**
 * Carrier that launches its LauncherMissile children at the player, one each launchInterval.
 */
public class MissileLauncherCarriers : MonoBehaviour {

	public int health = 10;
	public float launchInterval = 5;
	private FPS player;
	private Timer launchTimer;

	void Start () {
		player = (FPS)FindObjectOfType(typeof(FPS));
		launchTimer = CreateTimer(launchInterval);
		launchTimer.StartTimer();
	}

	void Update () {
		if(!GameConstants.isGameStarted || GameConstants.isGamePaused || GameConstants.isGameOver){
			launchTimer.pause();
		}else{
			launchTimer.resume();
			if(launchTimer.Toggle()){
				LauncherMissile[] missiles = GetComponentsInChildren<LauncherMissile>();
				if(missiles.Length > 0){
					Missile m = missiles[0].GetComponent<Missile>();
					m.setPlayer(player);
					m.setTargetObject(player.gameObject);
					missiles[0].StartIgnition();
				}
			}
		}
	}

	public void Hit(int power){
		health -= power;
		if(health <= 0){
			Destroy(gameObject);
		}
	}

	private Timer CreateTimer(float delay_) {
		GameObject obj = (GameObject)Instantiate(GameObject.FindGameObjectWithTag("Timer"), Vector3.zero, Quaternion.identity);
		Timer timer = (Timer)obj.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		obj.transform.parent = transform;
		return timer;
	}
}
