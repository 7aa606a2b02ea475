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
				// the jet, an oil tank or a vehicle: FPS's detonator for it on the destroying hit
				if(o.GetComponent<JetF16>().DoDamage()){
					GameObject detonator = Instantiate(GetComponent<FPS>().Detonators[o.tag == "Plane" ? 2 : o.tag == "Barrel" ? 0 : 3], hit.point, hit.transform.rotation) as GameObject;
					detonator.GetComponent<DetonatorForce>().power = o.tag == "Barrel" ? 1500.0f : 10000.0f;
					detonator.GetComponent<DetonatorForce>().radius = o.tag == "Vehicle" ? 30.0f : 15.0f;
				}
			}else if(o.GetComponent<MissileLauncherCarriers>()){
				o.GetComponent<MissileLauncherCarriers>().Hit(3);
			}
		}
	}
}
