/*
 * Homes on its target at speed units a second while moving is enabled and the game is neither
 * paused nor over. Within half a unit it shakes the player, calls KillMeNow(1) and destroys
 * itself. Only the target gates movement, so setPlayer must also be called before it arrives.
 */
using UnityEngine;

/**
 * Missile flying at the player (bazooka and launcher missiles).
 */
public class Missile : MonoBehaviour {

	public bool isMoveEnabled = true;
	public float speed = 10;
	private FPS player;
	private GameObject targetObject;

	public void setPlayer(FPS p){
		player = p;
	}

	public void setTargetObject(GameObject t){
		targetObject = t;
	}

	// sent by LauncherMissile after the ignition
	public void SetMoveEnable(bool e){
		isMoveEnabled = e;
	}

	void Update () {
		if(isMoveEnabled && targetObject && !GameConstants.isGamePaused && !GameConstants.isGameOver){
			transform.position = Vector3.MoveTowards(transform.position, targetObject.transform.position, speed * Time.deltaTime);
			transform.LookAt(targetObject.transform);
			if(Vector3.Distance(transform.position, targetObject.transform.position) < 0.5f){
				player.shakeHelicopter();
				player.KillMeNow(1);
				Destroy(gameObject);
			}
		}
	}
}
