/*
 * Pause dialog whose Start subscribes handlers to the three DialogButton fields, which must be
 * assigned before Start runs. Only the Resume handler acts: it sends ResumeGameButton_OnClick to
 * the scripts on this same GameObject.
 */
using UnityEngine;

public class GamePauseDialog : MonoBehaviour {

	public DialogButton resumeButton;
	public DialogButton restartButton;
	public DialogButton mainMenuButton;

	public GameObject callbackObject;

	// Use this for initialization
	void Start () {
		resumeButton.TouchDown_Click_Event += ResumeButton_TouchDown_Click_Event;
		restartButton.TouchDown_Click_Event += RestartButton_TouchDown_Click_Event;
		mainMenuButton.TouchDown_Click_Event += MainMenuButton_TouchDown_Click_Event;
	}
	
	public void SetCallbackObject(GameObject sender){
		callbackObject = sender;
	}
	// events
	private void MainMenuButton_TouchDown_Click_Event (GameObject obj) 
	{
	}
	private void RestartButton_TouchDown_Click_Event (GameObject obj) 
	{
	}
	private void ResumeButton_TouchDown_Click_Event (GameObject obj) 
	{
		// With DontRequireReceiver, a missing ResumeGameButton_OnClick method logs no error.
		SendMessage ("ResumeGameButton_OnClick" , SendMessageOptions.DontRequireReceiver);
	}
	// Update is called once per frame
	void Update () {
	}
}
