using UnityEngine;

public class JetF16 : MonoBehaviour {
	
	private int damage;



	// Use this for initialization
	void Start () {
	




	}

	public bool DoDamage(){
		damage++;
		// Returns true only on the third hit; later hits return false.
		if(damage ==3){
			return true;
		}
		return false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
