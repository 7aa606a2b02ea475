/*
 * Once given a head, moves toward it at speed units a second, so 5 units take a second, and faces
 * it, standing still while the game is paused. Within 0.1 units it marks the head's root Enemy as
 * hit in the head and flashes HeadshotText opaque, fading it over a second after a second's delay.
 * It then re-enables the player's fire and destroys itself.
 */
using UnityEngine;

/**
 * Bullet of FPS. On a headshot it flies slowly to the enemy's head (bullet time).
 */
public class Bullet : MonoBehaviour {

	public float speed = 5;
	private GameObject targetObject;

	public void setTargetObject(GameObject head){
		targetObject = head;
	}

	public void showCamera(){
		transform.GetChild(0).gameObject.SetActive(true);
	}

	void Update () {
		if(targetObject && !GameConstants.isGamePaused){
			transform.position = Vector3.MoveTowards(transform.position, targetObject.transform.position, speed * Time.deltaTime);
			transform.LookAt(targetObject.transform);
			if(Vector3.Distance(transform.position, targetObject.transform.position) < 0.1f){
				Enemy enemy = targetObject.transform.root.GetComponent<Enemy>();
				enemy.isHitInHead = true;
				enemy.HitMe();
				GameObject headshotText = GameObject.Find("HeadshotText");
				headshotText.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
				iTween.FadeTo(headshotText, iTween.Hash("amount", 0, "delay", 1, "time", 1));
				enemy.GetPlayer().SetFireEnable(true);
				Destroy(gameObject);
			}
		}
	}
}
