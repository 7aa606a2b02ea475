/*
 * Activates the first entry in playerWeaponsArray whose GameObject name equals
 * GameConstants.SelectedWeaponName; if none matches, nothing is activated.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	public GameObject[] playerWeaponsArray;

	// Use this for initialization
	void Start () {

		string selectedWeaponName =  GameConstants.SelectedWeaponName;
	
        for(int i=0; i<playerWeaponsArray.Length;i++){

            if(selectedWeaponName==playerWeaponsArray[i].name){
                playerWeaponsArray[i].SetActive(true);
                break;
            }
        }
   
	}
}
