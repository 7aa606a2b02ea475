/*
 * Drives the main menu and the level and mission selection screens through DialogButton click
 * events. Start wires the buttons it finds by name and unlocks mission 1 of each level in
 * PlayerPrefs under keys like l2m1. It also disables locked missions and shows the rating dialog
 * when the stored rateus value is 1. The index field holds the selected level's Tagging number and
 * is shared by the level, mission and game-start handlers. On Android, Escape closes the top layer
 * or shows a native exit dialog.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MainMenuScript :  MonoBehaviour {
	
	public GameObject LoadingBg;
	
	private AudioClip sound_mainMenu;
	private AudioClip sound_buttonClick;
	private AudioSource audio_button;
	
	private GameObject ratingDialog;
	
	
	
	private DialogButton button_likeit;
	private DialogButton button_notnow;
	private DialogButton button_bug;
	
	private int index = 1;
	private int missionIndex = 1;

	/// <summary>
	/// Created only on Android in Start; Update calls exitClassObject only under the same platform
	/// check.
	/// </summary>
	private AndroidJavaClass exitClass; private AndroidJavaObject exitClassObject;

	private GameObject LevelSelectionGUI;
	private GameObject MenuSelectionGUI;
	private GameObject lockedMissionDialog; 

	public GameObject[] levelArray;
	public GameObject[] briefArray;
	private GameObject selectedLevel;
	
	private GameObject selectedMission; 
	
	private GameObject newLevelImage; 

	//Google Play Service Button
	public GameObject signInButton;
	public GameObject achievementButton;
	public GameObject leaderboardButton;

	
	[DllImport("__Internal")]
	private static extern void sendMail (string subject);

	
	void OnApplicationQuit ()
	{
		Debug.Log ("   *****   Unity3D :     OnApplicationQuit()    called");
		FlurryAgent.Instance.onEndSession();
	}
	
	void OnDestroy ()
	{
		// Unsubscribing stops the static event from keeping this destroyed menu and calling into
		// it after a scene change.
		GooglePlayCenterWrapper.onSignInSucceededEvent -= onSignInSucceededEventListener; //Remove the SignIn Callback with this menu
	}
	
	// Use this for initialization
	void Awake () {		

		// Runs in Awake so the ad networks load before any Start method in the scene.
		AdNetworkID_Android.LoadAdNetworks();
	}
	void Start () {
		
		sound_buttonClick = ((AudioClip)Resources.Load ("Sound/Button Click2" , typeof(AudioClip)));
		
		// Button clicks play through this runtime-added source; PlayOneShot lets overlapping
		// clicks sound without cutting each other off.
		audio_button = gameObject.AddComponent<AudioSource>();
		audio_button.clip = sound_buttonClick;
		audio_button.playOnAwake = false;
		audio_button.Stop ();
		audio_button.loop = false;
		audio_button.volume = 1.0f;
		audio_button.rolloffMode = AudioRolloffMode.Linear;


		//Adding Listeners 

		PlayerPrefs.SetString("selectedLevel","Level1");
		
		// These buttons are looked up by name and wired only if present, so scenes lacking some of
		// them still load.
		if(GameObject.Find("PlayButton")){
			GameObject.Find("PlayButton").GetComponent<DialogButton>().TouchDown_Click_Event += playButton_OnClickListener;
		}
		if(GameObject.Find("GameStartButton")){
			GameObject.Find("GameStartButton").GetComponent<DialogButton>().TouchDown_Click_Event += GameStartButton_OnClickListener;
		}
		//Add TouchDown listener to all the Buttons also added in Main Scene
		if(GameObject.Find("BackButton")){
			GameObject.Find("BackButton").GetComponent<DialogButton>().TouchDown_Click_Event += backButton_OnClickListener;
		}	
		if(GameObject.Find("RateusButton")){
			GameObject.Find("RateusButton").GetComponent<DialogButton>().TouchDown_Click_Event += RateusButton_OnClickListener;
		}
		if(GameObject.Find("MoreButton")){
			GameObject.Find("MoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += moreButton_OnClickListener;
		}
		if(GameObject.Find("FeedbackButton")){
			GameObject.Find("FeedbackButton").GetComponent<DialogButton>().TouchDown_Click_Event += feedbackButton_OnClickListener;
		}
		if(GameObject.Find("StoreButton")){
			GameObject.Find("StoreButton").GetComponent<DialogButton>().TouchDown_Click_Event += storeButton_OnClickListener;
		}
		// Unlike the buttons above, these three are Inspector fields and are not null-checked.
		signInButton.GetComponent<DialogButton>().TouchDown_Click_Event += SignindButton_OnClickListener;
		achievementButton.GetComponent<DialogButton>().TouchDown_Click_Event += AchievementButton_OnClickListener;
		leaderboardButton.GetComponent<DialogButton>().TouchDown_Click_Event += LeaderboardButton_OnClickListener;
		
		// Pops the sign-in button in horizontally after a one-second delay with a bounce easing.
		iTween.ScaleTo(signInButton,iTween.Hash("x",Utils.getMultiObjectValueX(0.6f),"delay",1,"time" , 0.3f , "easetype",iTween.EaseType.easeOutBounce));
		
		// Achievements and leaderboard stay hidden until onSignInSucceededEventListener swaps them
		// in for the sign-in button.
		achievementButton.SetActive(false);
		leaderboardButton.SetActive(false);
		GooglePlayCenterWrapper.onSignInSucceededEvent += onSignInSucceededEventListener; //Add Listeners for SignIn Callback
		
		LevelSelectionGUI = GameObject.Find("LevelSelectionGUI");
		// GameObject.Find does not return inactive objects, so these panels must start active in
		// the scene and are hidden only after being found.
		LevelSelectionGUI.SetActive(false);
		
		MenuSelectionGUI = GameObject.Find("MenuSelectionGUI");
		MenuSelectionGUI.SetActive(true);
		
		lockedMissionDialog = GameObject.Find("LockedMissionDialog");
		GameObject.Find("lockedMissionOkButton").GetComponent<DialogButton>().TouchDown_Click_Event += lockedMissionOkButton_OnClickListener;
		lockedMissionDialog.SetActive(false);

		// Each levelArray entry is expected to have child 0 (unselected button), child 1 (selected
		// button) and child 2 (container of mission buttons).
		GameConstants.TOTAL_LEVELS = levelArray.Length;
		for (int i = 0; i < levelArray.Length; i ++ ) {
			
			//Add Event Listenser to not selected state
			levelArray[i].transform.GetChild(0).GetComponent<DialogButton>().TouchDown_Click_Event += levelSelectionButton_OnClickListener;
			//Add event Listenser to selected state
			levelArray[i].transform.GetChild(1).GetComponent<DialogButton>().TouchDown_Click_Event += levelSelectionButton_OnClickListener;
			
			
			// Mission 1 of every level is unlocked on each menu start; a missing key reads as 0,
			// which means locked.
			PlayerPrefs.SetInt("l"+(i+1)+"m"+1 , 1);
			
			GameObject missionButtons = levelArray[i].transform.GetChild(2).gameObject;
			
			// j is 1-based so that it matches the mission numbers used in the keys.
			for(int j =1 ; j<= missionButtons.transform.childCount ;j++){
			
			
				GameObject currentMission = missionButtons.transform.GetChild(j-1).gameObject;
			
				if(PlayerPrefs.GetInt("l"+(i+1)+"m"+j , 0) == 1){
					// Unlocked missions get the level's unlock sprite, also stored as texture1.
					// Locked ones are tagged and disabled. Every mission keeps a click handler, so
					// a locked click can open the locked dialog.
					currentMission.GetComponent<SpriteRenderer>().sprite  =  ((Sprite)Resources.Load("2D/MissionSelection/level"+(i+1) + "unlock" , typeof(Sprite)));
					
					currentMission.GetComponent<DialogButton>().texture1 = currentMission.GetComponent<SpriteRenderer>().sprite;
				}else{
					currentMission.tag = "LockedMission";
					currentMission.GetComponent<DialogButton>().SetDisable(true);
					
				}
				currentMission.GetComponent<DialogButton>().TouchDown_Click_Event += missionSelectionButton_OnClickListener;
			}
		}
		
		// The initial selection is mission 1 of level 1, shown in its selected state; index starts
		// at 1 to match.
		selectedMission = levelArray[0].transform.GetChild(2).GetChild(0).gameObject;
		
		levelArray[0].transform.GetChild(0).gameObject.SetActive(false);
		levelArray[0].transform.GetChild(1).gameObject.SetActive(true);
		
		selectedLevel =levelArray[0];
		
		ratingDialog = GameObject.Find("RatingDialog").gameObject;
		ratingDialog.SetActive(false);
		
		// Shown only when rateus is exactly 1; its buttons are wired only in that case, and Play
		// is disabled until the dialog closes.
		if(PlayerPrefs.GetInt("rateus", 0) == 1 && PlayerPrefs.GetInt("rateus", 0) != -1) {			
			
			ratingDialog.SetActive(true);
			GameObject.Find("button_likeit").GetComponent<DialogButton>().TouchDown_Click_Event += likeItButton_OnClickListener;
			GameObject.Find("button_notnow").GetComponent<DialogButton>().TouchDown_Click_Event += notNowButton_OnClickListener;
			GameObject.Find("button_bug").GetComponent<DialogButton>().TouchDown_Click_Event += bugButton_OnClickListener;
			
			EnableButtons(false);
			
		}

		// A stored 2 is returned to 0.
		if (PlayerPrefs.GetInt("rateus", 0) == 2) {
			PlayerPrefs.SetInt("rateus", 0);
		}
		
		// Flushes all the PlayerPrefs writes above.
		PlayerPrefs.Save();
		
		if (Application.platform == RuntimePlatform.Android) {
			// Gets the native activity singleton through its static instance method and has it
			// build the exit dialog that Update later shows.
			exitClass= new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject= exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
			
		}
	}
	
	
	
	private void AchievementButton_OnClickListener(GameObject sender) {
		
		PlayButtonSound();
		
		// When not signed in, a tap starts sign-in instead of showing achievements.
		if (GooglePlayCenterWrapper.isSignedIn()) {
			
			GooglePlayCenterWrapper.showAcievements();
			Debug.Log (" Unity *** showLeaderboard   ");
		} else { 
			
			GooglePlayCenterWrapper.beginSignIn();
			Debug.Log ("Unity ***  Signing In ");
			
		}
		
	}
	
	
	private void playButton_OnClickListener(GameObject obj){

		MenuSelectionGUI.SetActive(false);
		LevelSelectionGUI.SetActive(true);
		PlayButtonSound();
	}

	private void GameStartButton_OnClickListener(GameObject sender){
		PlayButtonSound();
		
		// With index 3 this saves Level3, then loads the weapon selection scene.
		PlayerPrefs.SetString("selectedLevel" , "Level"+ index );
		PlayerPrefs.Save();
		Application.LoadLevel("WeaponSelectionScene");

	}
	// events
	private void levelSelectionButton_OnClickListener(GameObject sender) {
		PlayButtonSound();

		// Returns the previous level to its unselected look and hides its missions and brief
		// before the new level is shown.
		selectedLevel.transform.GetChild(0).gameObject.SetActive(true);
		selectedLevel.transform.GetChild(1).gameObject.SetActive(false);
		selectedLevel.transform.GetChild(2).gameObject.SetActive(false);

		// Tagging is 1-based, so briefArray needs an entry for every level's Tagging value.
		briefArray[index-1].SetActive(false);

		sender.transform.parent.GetChild(0).gameObject.SetActive(false);
		sender.transform.parent.GetChild(1).gameObject.SetActive(true);
		sender.transform.parent.GetChild(2).gameObject.SetActive(true);

		// Picking a different level resets the mission to 1; re-tapping the same level keeps the
		// chosen mission.
		if(selectedLevel != sender.transform.parent.gameObject){
			GameConstants.MISSION_NO = 1;
		}
		selectedLevel =sender.transform.parent.gameObject;

		// index comes from the unselected button's Tagging, whichever of the two buttons was
		// tapped.
		index  = selectedLevel.transform.GetChild(0).GetComponent<DialogButton>().Tagging; 
		briefArray[index-1].SetActive(true);
		PlayButtonSound();

		GameConstants.LEVEL_NO =index;
	}
	private void missionSelectionButton_OnClickListener(GameObject sender){
		PlayButtonSound();

		int mission  = sender.GetComponent<DialogButton>().Tagging ; 
		// The key uses the current level index; a locked mission reads the default 0 and opens the
		// locked dialog.
		if(PlayerPrefs.GetInt("l"+index+"m"+mission) == 1) {
			GameConstants.MISSION_NO = mission;
			GameConstants.LEVEL_NO = index;
			// Only one mission shows as selected: the previous one is set back to Normal first.
			selectedMission.GetComponent<DialogButton>().Normal();
			sender.GetComponent<DialogButton>().Selected();
			selectedMission =sender;
			
		}else{
			sender.GetComponent<DialogButton>().Normal();
			lockedMissionDialog.SetActive(true);
			
		}
		
	}
	
	public void lockedMissionOkButton_OnClickListener(GameObject sender){
		PlayButtonSound();
		
		// Re-enables every object tagged Button, each of which must carry a DialogButton; sender
		// is not read, so null may be passed.
		GameObject[] buttonList = GameObject.FindGameObjectsWithTag("Button");
		int size = buttonList.Length;
		lockedMissionDialog.SetActive(false);
		for (int j = 0; j < size; j++) {
			buttonList[j].gameObject.GetComponent<DialogButton>().SetActive(true);
		}
	}
	
	public void likeItButton_OnClickListener(GameObject sender) {
		
		PlayButtonSound();
		
		// -1 records that the user chose to rate; the startup check shows the dialog only for 1.
		PlayerPrefs.SetInt("rateus", -1);
		PlayerPrefs.Save();
		
		ratingDialog.SetActive(false);
		
		Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME); 

		EnableButtons(true);
		
		FlurryAgent.Instance.logEvent ("Like It Button Click");
	}
	
	public void RateusButton_OnClickListener(GameObject sender) {
		PlayButtonSound();
		Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);

	}
	
	// Sign In To Google Play Center Service
	public void SignindButton_OnClickListener(GameObject sender) {
		
		PlayButtonSound();
		
		if (!GooglePlayCenterWrapper.isSignedIn() )  {			
			
			GooglePlayCenterWrapper.beginSignIn();
			Debug.Log (" Unity *** Signing in button Clicked   ");

		} else {
			
			// Already signed in, so the success handler runs directly to swap in the achievement
			// and leaderboard buttons.
			onSignInSucceededEventListener();
			Debug.Log (" Unity *** Signed In  ");
		}
	}

	// Displays the Leader Board
	public void LeaderboardButton_OnClickListener(GameObject obj) {
		Debug.Log ("#Unity   Signing in to Google Play Center ");

		PlayButtonSound();
	
		if (GooglePlayCenterWrapper.isSignedIn() )  {
			GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_kill_board);
			Debug.Log (" Unity *** showLeaderboard   ");


		} else { 
			
			GooglePlayCenterWrapper.beginSignIn();	
			Debug.Log ("Unity ***  Signing In ");
			
		}		
	}
	// Google SignInCallback SucceedLis
	public void onSignInSucceededEventListener()
	{		
		PlayButtonSound();
	
		signInButton.SetActive(false);
		achievementButton.SetActive(true);
		leaderboardButton.SetActive(true);
	}
	
	// events
	public void notNowButton_OnClickListener(GameObject sender) {
		PlayButtonSound();
		
		ratingDialog.SetActive(false);
		
		EnableButtons(true);
		
		PlayerPrefs.GetInt("rateus", 0);
		PlayerPrefs.Save();
		
		FlurryAgent.Instance.logEvent ("Not Now Button Click");
	}
	
	
	
	public void bugButton_OnClickListener(GameObject sender) {
		PlayButtonSound();
		
		ratingDialog.SetActive(false);
		
		EnableButtons(true);
		
		SendFeedbackMail();
		
		PlayerPrefs.GetInt("rateus", 0);
		PlayerPrefs.Save();
		FlurryAgent.Instance.logEvent ("Bug Button Click ");
	}
	
	
	/// <summary>
	/// Only the Play button is toggled, to block it while the rating dialog is open.
	/// </summary>
	public void EnableButtons(bool val){
		GameObject.Find("PlayButton").GetComponent<DialogButton>().SetActive(val);
		
	}
	// Update is called once per frame
	void Update () {
		
		// On the main menu, an open rating dialog closes as Not Now and otherwise the native exit
		// dialog shows. Off the menu, an open locked-mission dialog closes; failing that, level
		// selection returns to the menu.
		if (Input.GetKeyUp(KeyCode.Escape) &&  Application.platform == RuntimePlatform.Android)
		{
			if(MenuSelectionGUI.activeSelf){
				
				if(ratingDialog!=null){
					if(ratingDialog.activeSelf == true){
						notNowButton_OnClickListener(ratingDialog);
						
					}else{
						if(Utils.isInternetConnected()){
							exitClassObject.Call("ShowExitDialog");
						}else{
							exitClassObject.Call("ShowExitDialog");							
						}
					}
				}else{
					if(Utils.isInternetConnected()){
						exitClassObject.Call("ShowExitDialog");
					}else{
						exitClassObject.Call("ShowExitDialog");							
					}
				}
				
			}else if(lockedMissionDialog.activeSelf){
				lockedMissionDialog.SetActive(false);
				lockedMissionOkButton_OnClickListener(null);
			}else{
				
				// The back handler ignores sender, so null is passed.
				backButton_OnClickListener(null);
				
			}
			
		}
	}
	private void storeButton_OnClickListener(GameObject sender) {
		PlayButtonSound();
	}
	private void backButton_OnClickListener(GameObject sender) {
		
		LevelSelectionGUI.SetActive(false);
		MenuSelectionGUI.SetActive(true);
		PlayButtonSound();
	}
	
	private void moreButton_OnClickListener(GameObject obj) {
		
		PlayButtonSound();
		
		Application.OpenURL (AdNetworkID_Android.MORE_APPS_URL); 
			
		FlurryAgent.Instance.logEvent ("More Button Clicked ");
	}
	
	private void feedbackButton_OnClickListener(GameObject obj) {
		
		PlayButtonSound();
		
		SendFeedbackMail();
		
		FlurryAgent.Instance.logEvent ("Feedback Button Clicked");

		
	}
	// sends the feedback mail in Android Platform
	public void SendFeedbackMail() {
		

		// Calls the email plugin's singleton with the subject, package name and version from
		// AdNetworkID_Android plus the recipient address.
		AndroidJavaClass ajc = new AndroidJavaClass ("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject AJC = ajc.CallStatic<AndroidJavaObject> ("instance");
		AJC.Call ("sendEmail", AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, "feedback@studio.example");
	}
	
	private void PlayButtonSound(){
		
		audio_button.PlayOneShot(sound_buttonClick);
	}

}
