using UnityEngine;

/**
 * Rocket launcher of FPS: damages what FPS's ray hits.
 */
public class RocketLauncher : MonoBehaviour {

	private RaycastHit hit;

	public void Fire(){
		Transform r = GetComponent<FPS>().raycaster;
		if(Physics.Raycast(r.position, r.forward, out hit, Mathf.Infinity)){
			GameObject o = hit.collider.gameObject;
			if(o.transform.root.tag == "Enemy"){
				Enemy e = o.transform.root.GetComponent<Enemy>();
				if(!e.isHit){
					e.decreaseHealth();
				}
			}else if(o.GetComponent<JetF16>()){
				// the jet, an oil tank or a vehicle
				o.GetComponent<JetF16>().DoDamage();
			}else if(o.GetComponent<MissileLauncherCarriers>()){
				o.GetComponent<MissileLauncherCarriers>().Hit(3);
			}
		}
	}
}
