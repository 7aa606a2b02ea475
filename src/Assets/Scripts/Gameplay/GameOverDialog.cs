using UnityEngine;

/// <summary>
/// Game-over dialog whose button handlers receive the tapped button's GameObject.
/// </summary>
public class GameOverDialog : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void SetCallbackObject(GameObject sender){
	}
	// events
	private void MainMenuButton_TouchDown_Click_Event (GameObject obj) 
	{
	}
	private void RestartButton_TouchDown_Click_Event (GameObject obj) 
	{
	}
	private void NextButton_TouchDown_Click_Event (GameObject obj) 
	{
	}
	// Update is called once per frame
	void Update () {
	}
}
