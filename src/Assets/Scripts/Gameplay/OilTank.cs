using UnityEngine;

public class OilTank : MonoBehaviour {

	private int damage;

	// true on the hit that blows the tank up
	public bool DoDamage(){
		damage++;
		if(damage == 3){
			return true;
		}
		return false;
	}
}
