/*
 * On Start, binds one DialogButton per WeaponType name, so each button's object must be active and
 * named exactly Ak47, MK11 and so on, as must PlayButton and BackButton. A weapon click stores the
 * sender's name in GameConstants.SelectedWeaponName, sets every other weapon button to Normal and
 * the sender to Selected, so one shows as chosen at a time. Play loads the scene named by the
 * saved "selectedLevel" preference; Back loads level 0.
 */
using UnityEngine;

public class WeaponSelectionScript : MonoBehaviour {

	public enum WeaponType { Ak47, MK11, M16, HK, MiniGun, RocketLauncher }

	private DialogButton[] weaponButtons;

	void Start () {
		string[] names = System.Enum.GetNames(typeof(WeaponType));
		weaponButtons = new DialogButton[names.Length];
		for(int i=0;i<names.Length;i++){
			weaponButtons[i] = GameObject.Find(names[i]).GetComponent<DialogButton>();
			weaponButtons[i].TouchDown_Click_Event += weaponButton_OnClickListener;
		}
		GameObject.Find("PlayButton").GetComponent<DialogButton>().TouchDown_Click_Event += playButton_OnClickListener;
		GameObject.Find("BackButton").GetComponent<DialogButton>().TouchDown_Click_Event += backButton_OnClickListener;
	}

	// events
	private void weaponButton_OnClickListener(GameObject sender){
		GameConstants.SelectedWeaponName = sender.name;
		for(int i=0;i<weaponButtons.Length;i++){
			if(weaponButtons[i].gameObject != sender){
				weaponButtons[i].Normal();
			}
		}
		sender.GetComponent<DialogButton>().Selected();
	}

	private void playButton_OnClickListener(GameObject sender){
		Application.LoadLevel(PlayerPrefs.GetString("selectedLevel"));
	}

	private void backButton_OnClickListener(GameObject sender){
		Application.LoadLevel(0);
	}
}
