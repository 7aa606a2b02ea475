/*
 * Each frame turns c1 toward b1, then LateUpdate logs the position saved in Update beside the
 * current one, showing movement between the two phases.
 */
using UnityEngine;

public class Hittest : MonoBehaviour {
	
	public GameObject c1;
	public GameObject b1;
	
	private Vector3 lastPosition;
	private  RaycastHit hit ;
	private float distance;

	// Use this for initialization
	void Start () {
		lastPosition = c1.transform.position;
	}

	// Update is called once per frame
	void Update () {

		c1.transform.LookAt(b1.transform);
		lastPosition = c1.transform.position;
		
	}
	void LateUpdate() {
		
		Debug.Log("LateUpdate "+lastPosition+"    "+ c1.transform.position );
		lastPosition = c1.transform.position;
	}
}
