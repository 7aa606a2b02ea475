/*
 * Holds firing settings and a helper that clones the scene object tagged Timer at the origin and
 * sets its duration; the helper needs that object and its Timer component.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	
	private float fireDelay =0.1f;
	public int bulletsPerMagazine=30;

	private Timer fireTimer;
	private GameObject muzzle;
	public int totalBulletsFired;

    // Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {

	}
	private Timer CreateTimer(int delay_) {
		GameObject obj = (GameObject)Instantiate(GameObject.FindGameObjectWithTag("Timer"), Vector3.zero , Quaternion.identity);
		Timer timer = (Timer)obj.GetComponent("Timer");
		timer.SetTimeDuration(delay_);
		return timer;
	}
}
