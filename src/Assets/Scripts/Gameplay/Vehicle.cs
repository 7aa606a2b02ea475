using UnityEngine;

public class Vehicle : MonoBehaviour {

	private int damage;

	// true on the hit that destroys the vehicle
	public bool DoDamage(){
		damage++;
		if(damage == 3){
			return true;
		}
		return false;
	}
}
