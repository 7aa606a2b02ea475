/*
 * Runs the player's shooting, aiming, health and game-flow logic for a first-person mission scene.
 * Start wires up dialogs, sounds, weapon stats and timers, hides the children and plays an
 * objective text animation whose completion (ObjectiveDisplayCompleted) shows them again.
 * StartGameNowEvent is reached through the Show animation's event or a direct call, and it sets
 * GameConstants.isGameStarted, which gates all input and firing in Update. Static flags and totals
 * in GameConstants (paused, over, fire enabled, level, mission, kills, points) are shared by the
 * pause, game-over and mission-success paths. A head hit starts a slow-motion bullet shot that
 * turns firing off until SetFireEnable is called. Damage through KillMeNow or DoDamage removes
 * health bars and finally runs the game-over sequence, after which Update counts kills and points
 * up on the dialog.
 */
using System;
using System.Collections;
using UnityEngine;


public class FPS : MonoBehaviour{
	/// <summary>
	/// Minimum seconds between shots; Start overwrites it per weapon through SetWeaponStats, and
	/// Update adds it to Time.time to get nextFire.
	/// </summary>
	public float fireRate				=	0.5f;
	public float speed					=	120f;
	public Transform nosel;
	/// <summary>
	/// Time.time after which the next shot may fire; it starts at 0, so the first qualifying frame
	/// fires at once.
	/// </summary>
	internal float nextFire;
	public bool enableCrosshair			=	true;
	/// <summary>
	/// Speed passed to SetWeaponPosition; Update sets it back to 130 for each shot and to 0 for a
	/// headshot, so that bullet gets no velocity.
	/// </summary>
	private int bulletSpeed				= 	130;
	public int bulletsPerMagazine		= 	30;
	/// <summary>
	/// Added to bulletsPerMagazine in every ammo check; this class never changes it, so with the
	/// default 20 the sum stays positive and a reload always starts when the magazine empties.
	/// </summary>
	public int totalBullets				= 	20;
	/// <summary>
	/// Remaining health bars; DoDamage indexes healthBars with health-1, so it must not exceed 10,
	/// the array length.
	/// </summary>
	public int health					=	10;
	/// <summary>
	/// Countdown of hits before a bar is removed; DoDamage resets it to 5 after each removal and
	/// KillMeNow forces it negative.
	/// </summary>
	public int healthHitOffset			=	1;
	
	private int pointsDivider			=	1;
	public GameObject LoadingBackground;
	public GameObject prefab_timer;
	
	private AudioSource audio_slowBullet;
	private AudioSource audio_weaponReload;
	private AudioSource audio_gamePlayBackgroundMusic;
	
	private AudioClip sound_fire;
	private AudioClip sound_explosion1;
	private AudioClip sound_slowBullet;
	private AudioClip sound_metalHit;
	private AudioClip sound_buildingHit;
	private AudioClip sound_reloadWeapon;
	private AudioClip sound_reloadWeapon1;
	private AudioClip sound_scoreCounter;
	private AudioClip sound_gameplayBackgroundMusic;
	
	private GUISkin timeFont;
	public GameObject[] Detonators;
	/// <summary>
	/// Raycast result shared by Update, OnTouchMoved and SetWeaponPosition; SetWeaponPosition reads
	/// hit.point from it, so it has to run right after the raycast that filled it.
	/// </summary>
	private RaycastHit hit;
	private bool isZoom;
	
	public Texture2D crosshair;
	public Texture2D crosshair2;
	public Texture2D selectedCrosshair;
	public Texture2D fireButton;
	public Texture2D zoomButton;
	public Texture2D bar_score;
	public GUISkin skin_text_score;
	public GameObject HeliObject;
	
	private Rect fireButtonRect;
	private Rect zoomButtonRect;
	/// <summary>
	/// rotationX is rebuilt from the rig's current yaw on each drag step, while rotationY keeps
	/// accumulating pitch and is clamped.
	/// </summary>
	private float rotationX;
	private float rotationY;
	/// <summary>
	/// Whole minutes shown in the timer text; it changes only on frames where the elapsed seconds
	/// are an exact multiple of 60.
	/// </summary>
	private float minutes;
	private SpriteRenderer d;
	private GameObject damage;
	public GameObject muzzleFlash;
	public GameObject prefab_bullet;
	private Timer gameTimer;
	private bool isReloading;
	
	private GameObject gameOverDialog;
	private GameObject gamePauseDialog;
	private GameObject ScoreAndTimePanel;
	private GameObject objectiveText;
	private GameObject missileLauncherDialog;
	
	private DialogButton pauseButton;
	private DialogButton resumeButton;
	private DialogButton homeButton;
	private DialogButton restartButton;
	private DialogButton submitScoreButton;
	private DialogButton nextMissionButton;
	private DialogButton missileLauncherDialog_OkButton;
	private DialogButton gameover_button_restart;
	private DialogButton gameover_button_home;
	
	private TextMesh gameover_text_kills;
	private TextMesh gameover_text_points;
	private TextMesh gameover_text_time;
	private TextMesh text_kills;
	private TextMesh text_time;
	private TextMesh text_points;
	
	/// <summary>
	/// Ten bar objects found by name in Start, with index 0 holding HealthBar1.
	/// </summary>
	private GameObject[] healthBars;
	private ItweenMoveTest heliMovementScript;
	private Rect crossHairRect;
	private Rect crossHairRect2;
	private int killCount;
	private int pointsCount;
	private AudioClip sound_buttonClick;
	/// <summary>
	/// Local position of the transform two levels up, captured in Start and restored by
	/// resetPosition after a shake.
	/// </summary>
	private Vector3 previousPosition;
	/// <summary>
	/// Maps keys of the form "l{level}m{mission}" to the enemy count shown in the objective text.
	/// </summary>
	public Hashtable missionList;
	public Transform raycaster;
	public GameObject CanvasObject;
	/// <summary>
	/// Delay before the weapon's starting sound, set per weapon in Start; it stays 0 for an
	/// unmatched weapon name.
	/// </summary>
	private float startLoadingDelay;
	/// <summary>
	/// Recomputed each frame in Update from touches, mouse, space bar and what the camera is aimed
	/// at.
	/// </summary>
	private bool isFiring;
	/// <summary>
	/// Last pointer position during a drag; OnTouchMoved turns it into a delta and then stores the
	/// new position.
	/// </summary>
	private float sx;
	private float sy;
	

	/// <summary>
	/// Builds the key from the current level and mission, e.g. level 2 mission 3 gives "l2m3" and
	/// 40 enemies. missionList must be filled first, which Start does. A key missing from the table
	/// yields null, and the unboxing cast then throws.
	/// </summary>
	public int GetCurrentMissionStats()
	{
		return (int)missionList["l"+GameConstants.LEVEL_NO+"m"+GameConstants.MISSION_NO];
	}

	/// <summary>
	/// Runs in Awake, so both references exist before Start of this or any other script uses them.
	/// </summary>
	private void  Awake ()
	{
		HeliObject = GameObject.Find("Heli");
		CanvasObject = GameObject.Find("Canvas");
	}

	private void  Start ()
	{
		// Both resets come first, so the static flags and totals read later in Start begin from
		// their reset values.
		Achievements.Reset();
		GameConstants.Reset();
		raycaster = GameObject.FindGameObjectWithTag("MainCamera").transform;
		
		missionList = new Hashtable();
         // Enemy counts per level and mission; GetCurrentMissionStats reads this table, so it must
         // be filled before any objective text is built below.
         missionList.Add("l1m1", 10);
		 missionList.Add("l1m2", 25);
		 missionList.Add("l1m3", 30);
		 missionList.Add("l2m1", 20);
		 missionList.Add("l2m2", 30);
		 missionList.Add("l2m3", 40);
		 missionList.Add("l3m1", 15);
		 missionList.Add("l3m2", 30);
		 missionList.Add("l3m3", 35);
		 missionList.Add("l4m1", 10);
		 missionList.Add("l4m2", 35);
		 missionList.Add("l4m3", 45);
		
		enableCrosshair =true;
				
		GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
		
		// Every object tagged Area receives this component through SetPlayer; the pause and resume
		// handlers later find the same objects by tag.
		for (int i=0;i<areas.Length;i++)
		{
			GameObject m = areas[i];
			m.GetComponent<Area>().SetPlayer(gameObject.GetComponent<FPS>());
		}
		
		
		// Kill and point totals persist across scenes in PlayerPrefs and are loaded into the
		// static counters that the score texts show.
		GameConstants.TOTAL_KILLS = PlayerPrefs.GetInt("totalKills",0);
						
		GameObject _headshotText = GameObject.Find("HeadshotText").gameObject;        			
		// The headshot text starts fully transparent (alpha 0).
		_headshotText.GetComponent<Renderer>().material.color = new Color (1,1,1,0) ;
		
		GameConstants.TOTAL_POINTS = PlayerPrefs.GetInt("points");
				
		gamePauseDialog					=	GameObject.Find("GamePauseDialog");
		gameOverDialog					=	GameObject.Find("GameOverDialog");
		objectiveText					=	GameObject.Find("ObjectiveText");
		
		pauseButton						=	GameObject.Find("PauseButton").GetComponent<DialogButton>();
		// Each dialog button raises TouchDown_Click_Event. The restart and home handlers are
		// shared by the pause dialog and the game-over dialog. The pause button stays hidden until
		// ObjectiveDisplayCompleted.
		pauseButton.TouchDown_Click_Event+=	PauseButton_OnClick;
		pauseButton.gameObject.SetActive(false);
		
				
		resumeButton					=	GameObject.Find("ResumeButton").GetComponent<DialogButton>();
		resumeButton.TouchDown_Click_Event+=	ResumeGameButton_OnClick;
		
		homeButton					=	GameObject.Find("HomeButton").GetComponent<DialogButton>();
		homeButton.TouchDown_Click_Event+=	HomeButton_OnClick;
		
		restartButton					=	GameObject.Find("RestartButton").GetComponent<DialogButton>();
		restartButton.TouchDown_Click_Event+=	RestartButton_OnClick;
		
		gameover_button_restart					=	GameObject.Find("gameover_button_restart").GetComponent<DialogButton>();
		gameover_button_restart.TouchDown_Click_Event+=	RestartButton_OnClick;
		
		gameover_button_home					=	GameObject.Find("gameover_button_home").GetComponent<DialogButton>();
		gameover_button_home.TouchDown_Click_Event+=	HomeButton_OnClick;
		
		nextMissionButton				=	GameObject.Find("gameover_button_nextMission").GetComponent<DialogButton>();
		nextMissionButton.TouchDown_Click_Event+=	nextMissionButton_OnClick;
		
		submitScoreButton				=	GameObject.Find("gameover_button_submitScore").GetComponent<DialogButton>();
		submitScoreButton.TouchDown_Click_Event+=	SubmitScoreButton_OnClick;
		
				
		// When the missile-launcher dialog is in the scene, the game is flagged paused and the
		// dialog's OK button is wired to the listener that is also called right below.
		if((missileLauncherDialog				=	GameObject.Find("MissileLauncherDialog"))!=null){
			missileLauncherDialog_OkButton				=	missileLauncherDialog.transform.FindChild("missilelauncher_button_ok").gameObject.GetComponent<DialogButton>();
			missileLauncherDialog_OkButton.TouchDown_Click_Event+=	MissileLauncherDialog_OnClickListener;
			GameConstants.isGamePaused=true;
		}
			
		// Called directly with no sender: it clears the pause flag, hides the dialog if there is
		// one and starts the objective animation that ends in ObjectiveDisplayCompleted.
		MissileLauncherDialog_OnClickListener(null);
		
		GooglePlayCenterWrapper.onSignInSucceededEvent+=	onSignInSucceededEventListener;
		
		selectedCrosshair 		= crosshair;
		// Two crosshair rectangles in GUI coordinates, centred vertically at a quarter and at
		// three quarters of the screen width, sized from getX/getY of the texture divided by 1.2.
		// For example, on a 1280-wide screen with a scaled width of 120, the left one is 100 wide
		// and starts at 320 - 50 = 270.
		crossHairRect 			= new Rect((Screen.width/4) - (Utils.getX(selectedCrosshair.width)/2)/1.2f, (Screen.height/2) - (Utils.getY(selectedCrosshair.height)/2)/1.2f, Utils.getX(selectedCrosshair.width)/1.2f,Utils.getY(selectedCrosshair.height)/1.2f);
		crossHairRect2 			= new Rect((Screen.width)-(Screen.width/4) - (Utils.getX(selectedCrosshair.width)/2)/1.2f, (Screen.height/2) - (Utils.getY(selectedCrosshair.height)/2)/1.2f, Utils.getX(selectedCrosshair.width)/1.2f,Utils.getY(selectedCrosshair.height)/1.2f);
		
		ScoreAndTimePanel						=	GameObject.Find("Scoring Panel");
		
		gameover_text_time					=	GameObject.Find("text_time").GetComponent<TextMesh>();
		gameover_text_points				=	GameObject.Find("text_points").GetComponent<TextMesh>();
		gameover_text_kills				=	GameObject.Find("text_kills").GetComponent<TextMesh>();		
		
				
		sound_buttonClick 		= (AudioClip)Resources.Load("Sound/Button Click2", typeof(AudioClip));
		
		text_kills				=	GameObject.Find("ScoreKillText").GetComponent<TextMesh>();
		text_time				=	GameObject.Find("ScoreTimeText").GetComponent<TextMesh>();
		text_points				=	GameObject.Find("ScorePointsText").GetComponent<TextMesh>();
				
		text_points.text		=	GameConstants.TOTAL_POINTS+string.Empty;
		
		// prefab_timer has to be assigned here, before CreateTimer clones it further down.
		prefab_timer			=	GameObject.Find("Timer");
		
		// The dialogs are hidden only after the buttons and texts under them were found, because
		// GameObject.Find skips inactive objects.
		gamePauseDialog.SetActive(false);
		gameOverDialog.SetActive(false);
		
		text_kills.text			=	GameConstants.TOTAL_KILLS+string.Empty;						
		
	   	Screen.orientation 		= ScreenOrientation.LandscapeLeft;
		
		// The fire sound is named after the selected weapon, so each weapon name needs a matching
		// clip under Resources/Sound.
		sound_fire 				= (AudioClip)Resources.Load("Sound/"+GameConstants.SelectedWeaponName, typeof(AudioClip));
		sound_explosion1 		= (AudioClip)Resources.Load("Sound/NearExplosionA", typeof(AudioClip));
		sound_slowBullet 		= (AudioClip)Resources.Load("Sound/Slow Bullet shoot sound effect1", typeof(AudioClip));
		sound_reloadWeapon 		= (AudioClip)Resources.Load("Sound/Gun Loading", typeof(AudioClip));
		sound_reloadWeapon1 	= (AudioClip)Resources.Load("Sound/Gun Loading1", typeof(AudioClip));
		sound_scoreCounter 		= (AudioClip)Resources.Load("Sound/countdown", typeof(AudioClip));
		sound_gameplayBackgroundMusic 		= (AudioClip)Resources.Load("Sound/GamePlayBackgroundMusic", typeof(AudioClip));

		fireButton 				= (Texture2D)Resources.Load("2D/Gameplay/Fire",typeof(Texture2D));
		zoomButton 				= (Texture2D)Resources.Load("2D/Gameplay/zoom",typeof(Texture2D));
		timeFont 				= (GUISkin)Resources.Load("GUISkins/TimeFont",typeof(GUISkin));


		// Bars are looked up as HealthBar1 to HealthBar10 and stored at index i-1, which matches
		// the health-1 indexing in DoDamage.
		healthBars				=	new GameObject[10];
		for(int i=1;i<=10;i++)
			healthBars[i-1]		=	GameObject.Find("HealthBar"+i);
		
		
		// The movement script sits on the root object; a headshot stops it and SetFireEnable
		// starts it again.
		heliMovementScript		=	transform.root.GetComponent<ItweenMoveTest>();
		
		// Three AudioSources are added at runtime: slow-bullet sound, weapon start and reload
		// sounds, and looping background music. Shots and clicks elsewhere use
		// GetComponent<AudioSource>(), which returns the first AudioSource on the object.
		audio_slowBullet 		= gameObject.AddComponent<AudioSource>();
		audio_slowBullet.clip 	= sound_slowBullet;
		audio_slowBullet.playOnAwake = false;
		audio_slowBullet.Stop();
		audio_slowBullet.loop = false;
		audio_slowBullet.volume = 2;
		audio_slowBullet.rolloffMode = AudioRolloffMode.Linear;  
		
		audio_weaponReload 				= gameObject.AddComponent<AudioSource>();
		audio_weaponReload.clip 		= sound_reloadWeapon1;
		audio_weaponReload.playOnAwake 	= false;
		audio_weaponReload.Stop();
		audio_weaponReload.loop 		= false;
		audio_weaponReload.volume		= 1;
		audio_weaponReload.rolloffMode	= AudioRolloffMode.Linear;  
		
		audio_gamePlayBackgroundMusic 				= 	gameObject.AddComponent<AudioSource>();
		audio_gamePlayBackgroundMusic.clip 			= 	sound_gameplayBackgroundMusic;
		audio_gamePlayBackgroundMusic.playOnAwake 	= 	true;
		audio_gamePlayBackgroundMusic.Play();
		audio_gamePlayBackgroundMusic.loop 			= 	true;
		
		audio_gamePlayBackgroundMusic.rolloffMode	= AudioRolloffMode.Linear;  
		
		// Button rectangles use GUI coordinates with a top-left origin and are anchored to the
		// bottom-right corner, with the zoom button a further getY(160) higher. isInBounds flips
		// touch y to match.
		fireButtonRect		=		new Rect(Screen.width-Utils.getX(fireButton.width+40),Screen.height-Utils.getY(fireButton.height+30),Utils.getY(fireButton.width+5),Utils.getY(fireButton.height+5));
		zoomButtonRect		=		new Rect(Screen.width-Utils.getX(zoomButton.width+5),Screen.height-Utils.getY(zoomButton.height)-Utils.getY(160),Utils.getY(zoomButton.width-20),Utils.getY(zoomButton.height-20));
		
		
		
		damage = GameObject.Find("Damage").gameObject;        			
		// The damage overlay starts invisible; DoDamage sets its alpha to 1 and Update fades it by
		// 0.02 per frame.
		damage.GetComponent<Renderer>().material.color = new Color (1,1,1,0) ;
		
		selectedCrosshair = crosshair;
			
		// Events on the Show clip call StartLoadingWeapon at its start and StartGameNowEvent at
		// 1.09 seconds. The Reload clip calls ReloadCompleteEvent at 3.14 seconds, which ends the
		// reload begun in Update.
		AnimationEvent evt 		= new AnimationEvent();
        evt.time 				= 1.09f;
        evt.floatParameter 		= 2f;
		evt.functionName 		= "StartGameNowEvent";		
		this.GetComponent<Animation>()["Show"].clip.AddEvent(evt);

		evt = new AnimationEvent();
        evt.time 				= 0f;
        evt.floatParameter 		= 2f;
        evt.functionName 		= "StartLoadingWeapon";
		this.GetComponent<Animation>()["Show"].clip.AddEvent(evt);
		
		AnimationEvent evt1 		= new AnimationEvent();
        evt1.time 					= 3.14f;
        evt1.floatParameter 		= 2f;
		evt1.functionName 			= "ReloadCompleteEvent";
		this.GetComponent<Animation>()["Reload"].clip.AddEvent(evt1);
		
		// Clones the Timer object found above with duration 4; the timer only starts in
		// StartGameNowEvent.
		gameTimer = CreateTimer(4);
		
		// Sets the fire interval, magazine size and Single_Shot animation speed per weapon; for
		// example the AK47 fires at most once every 0.15 s from a 30-round magazine. MiniGun and
		// RocketLauncher also clear enableCrosshair. An unmatched name keeps the field defaults.
		if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.Ak47.ToString())
		{
			SetWeaponStats(.15f,30,5,"Single_Shot");
			startLoadingDelay	=	0.1f;
		}
		else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MK11.ToString())
		 {
			SetWeaponStats(1f,10,2,"Single_Shot");
		  	startLoadingDelay	=	0.25f;
		  }
	 	 else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.M16.ToString())
		 {
			SetWeaponStats(.1f,30,6,"Single_Shot");
			startLoadingDelay	=	0.2f;
		}
	  	 else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.HK.ToString())
	 	 {
			SetWeaponStats(.1f,30,6,"Single_Shot");
		  	startLoadingDelay	=	0.6f;
		  }
	  	 else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MiniGun.ToString())
	 	 {
			enableCrosshair =false;
			SetWeaponStats(.07f,30,1,"Single_Shot");
		  	startLoadingDelay	=	0.6f;
		  }
	  	 else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.RocketLauncher.ToString())
	 	 {
			enableCrosshair =false;
			SetWeaponStats(3f,30,3,"Single_Shot");
		 	startLoadingDelay	=	0.6f;
		 }


		// All children are hidden while the objective is shown; ObjectiveDisplayCompleted
		// activates them again.
		for(int t=0;t<transform.childCount;t++){
			transform.GetChild(t).gameObject.SetActive(false);
		}
		
		ScoreAndTimePanel.SetActive(false);
		
		// Saved so that resetPosition can undo shakeHelicopter.
		previousPosition=transform.parent.parent.localPosition;	
		
		// Stops any auto-played animation, so the Show clip and its start events run only when
		// ObjectiveDisplayCompleted plays it.
		GetComponent<Animation>().Stop();

		// Objective sequence: slide the text to getMultiObjPosX(1) over 2 s, fade its child in
		// from 2 s, then after 5 s slide back to the saved y and call ObjectiveDisplayCompleted on
		// this object. This block runs when no missile-launcher dialog was found.
		if(missileLauncherDialog==null){		
			Utils.makeMultiresObject(objectiveText.transform);
			float temp=	objectiveText.transform.localPosition.y;
			objectiveText.GetComponent<TextMesh>().text										=	"Objective: There are "+GetCurrentMissionStats()+" Enemies on board. ";	
			iTween.MoveTo(objectiveText, iTween.Hash("y",Utils.getMultiObjPosX(1),"time",2f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));
			objectiveText.transform.GetChild(0).GetComponent<Renderer>().material.color	=	new Color(objectiveText.GetComponent<Renderer>().material.color.r,objectiveText.GetComponent<Renderer>().material.color.g,objectiveText.GetComponent<Renderer>().material.color.b,0); 
			iTween.FadeTo(objectiveText.transform.GetChild(0).gameObject,iTween.Hash("amount", 1,"delay",2f,"time", 1.0f));
			iTween.MoveTo(objectiveText, iTween.Hash("y",temp,"delay",5,"time",2f,"islocal",true,"oncomplete","ObjectiveDisplayCompleted","oncompletetarget",gameObject,"easetype",iTween.EaseType.easeInOutElastic));
		}
				
		// The UI canvas stays hidden during play; pause and game over turn it back on.
		CanvasObject.SetActive(false);
		
	}
	/// <summary>
	/// For most weapons the game start comes from the Show animation's event at 1.09 s. MiniGun and
	/// RocketLauncher skip that animation, so StartGameNowEvent is called here directly instead.
	/// </summary>
	public void ObjectiveDisplayCompleted(){
		
		
		for(int t=0;t<transform.childCount;t++){
			transform.GetChild(t).gameObject.SetActive(true);
		}
		
		if (GameConstants.SelectedWeaponName!=WeaponSelectionScript.WeaponType.MiniGun.ToString() && GameConstants.SelectedWeaponName!=WeaponSelectionScript.WeaponType.RocketLauncher.ToString())
		{
			GetComponent<Animation>().Play();
		}
		else
		{
			StartGameNowEvent(1);
		}
		pauseButton.gameObject.SetActive(true);
		ScoreAndTimePanel.SetActive(true);
		
	}
	
	/// <summary>
	/// Used by the missile-launcher OK button and by Start. It unpauses, hides the dialog and runs
	/// the same slide and fade as Start, ending in ObjectiveDisplayCompleted. The sender is not
	/// read, so null is accepted.
	/// </summary>
	public void MissileLauncherDialog_OnClickListener(GameObject sender){
		
		GameConstants.isGamePaused=false;
		
		if(missileLauncherDialog){
			missileLauncherDialog.SetActive(false);
		}
		Utils.makeMultiresObject(objectiveText.transform);
		float temp=	objectiveText.transform.localPosition.y;
		objectiveText.GetComponent<TextMesh>().text										=	"Objective: There are "+GetCurrentMissionStats()+" Enemies on board. ";	
		iTween.MoveTo(objectiveText, iTween.Hash("y",Utils.getMultiObjPosX(1),"time",2f,"easetype",iTween.EaseType.easeInOutElastic,"islocal",true));
		objectiveText.transform.GetChild(0).GetComponent<Renderer>().material.color	=	new Color(objectiveText.GetComponent<Renderer>().material.color.r,objectiveText.GetComponent<Renderer>().material.color.g,objectiveText.GetComponent<Renderer>().material.color.b,0); 
		iTween.FadeTo(objectiveText.transform.GetChild(0).gameObject,iTween.Hash("amount", 1,"delay",2f,"time", 1.0f));
		iTween.MoveTo(objectiveText, iTween.Hash("y",temp,"delay",5,"time",2f,"islocal",true,"oncomplete","ObjectiveDisplayCompleted","oncompletetarget",gameObject,"easetype",iTween.EaseType.easeInOutElastic));
   }
   
    /// <summary>
    /// Sets the fire interval and magazine size, and the playback speed of the named animation
    /// state, which must exist on this object's Animation component.
    /// </summary>
    public void SetWeaponStats(float fireRate_,int bulletsPerMagazine_,float animationSpeed,string animationName){
       this.fireRate=fireRate_;
       this.bulletsPerMagazine=bulletsPerMagazine_;
       GetComponent<Animation>()[animationName].speed= animationSpeed;
    }
	
	/// <summary>
	/// Unlocks the headshot achievement only when the stored flag is still 0, and sets the flag so
	/// it is not repeated.
	/// </summary>
	public void missionSuccessfull(){
        
        if(Achievements.isLevelCompletedWithHeadshots && PlayerPrefs.GetInt("levelCompleteWithHeadshot",0)==0){

            PlayerPrefs.SetInt("levelCompleteWithHeadshot",1);
            GooglePlayCenterWrapper.unlockAchievement(GooglePlayCenterWrapper.achievement_headshots_only);
        }

		gameOverDialog.SetActive(true);
		nextMissionButton.gameObject.SetActive(true);
        
		gameover_button_restart.gameObject.SetActive(false);

		gameover_text_time.text			=	text_time.text;
		// On the last mission of the last level there is no next mission: restart replaces the
		// next button, and the numbers are pinned at the final mission.
		if(GameConstants.LEVEL_NO>=GameConstants.TOTAL_LEVELS && GameConstants.MISSION_NO>=3){
			nextMissionButton.gameObject.SetActive(false);
			gameover_button_restart.gameObject.SetActive(true);
			GameConstants.LEVEL_NO=GameConstants.TOTAL_LEVELS;
			GameConstants.MISSION_NO=3;

		}else{
            // Otherwise the mission advances: e.g. level 2 mission 3 becomes mission 4, which
            // wraps to mission 1 of level 3; going past TOTAL_LEVELS wraps the level back to 1.
            GameConstants.MISSION_NO++;
            if(GameConstants.MISSION_NO>3){
				GameConstants.MISSION_NO=1;
           	 	GameConstants.LEVEL_NO++;
            };
            if(GameConstants.LEVEL_NO>GameConstants.TOTAL_LEVELS){
                    GameConstants.LEVEL_NO=1;
            };
        }
          
        // Stores 1 under the key of the mission now held in GameConstants, which is the next
        // mission unless the final one was just finished.
        PlayerPrefs.SetInt("l"+GameConstants.LEVEL_NO+"m"+GameConstants.MISSION_NO,1);
 		PlayerPrefs.Save();
 	
	}
	
	/// <summary>
	/// missionSuccessfull already advanced LEVEL_NO, so this loads the scene named after the next
	/// mission's level, e.g. "Level3".
	/// </summary>
	public void nextMissionButton_OnClick(GameObject sender){
		PlayButtonSound();
		GameConstants.isGameOver=false;
        Application.LoadLevel("Level"+GameConstants.LEVEL_NO);
	}
	
	/// <summary>
	/// When signed in, submits the stored total kills and opens the kill leaderboard. Otherwise it
	/// starts sign-in, and onSignInSucceededEventListener, subscribed in Start, opens the board
	/// once sign-in succeeds.
	/// </summary>
	public void SubmitScoreButton_OnClick(GameObject sender){
		PlayButtonSound();
		if(GooglePlayCenterWrapper.isSignedIn()){
			GooglePlayCenterWrapper.SubmitScore(GooglePlayCenterWrapper.leaderboard_kill_board, PlayerPrefs.GetInt("totalKills"));
			GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_kill_board);
		}else{
			GooglePlayCenterWrapper.beginSignIn();
		}
	}
	
	public void onSignInSucceededEventListener(){
		GooglePlayCenterWrapper.showLeaderboard(GooglePlayCenterWrapper.leaderboard_kill_board);
	}
	
	
	/// <summary>
	/// Event at the start of the Show clip; the int argument is not read. Loads "{weapon}Starting"
	/// and plays it after the per-weapon startLoadingDelay.
	/// </summary>
	public void StartLoadingWeapon (int t) {
		sound_reloadWeapon1 = (AudioClip)Resources.Load("Sound/"+GameConstants.SelectedWeaponName+"Starting", typeof(AudioClip));
		audio_weaponReload.Stop();
		audio_weaponReload.clip=sound_reloadWeapon1;
		audio_weaponReload.PlayDelayed(startLoadingDelay);
	}
	
	/// <summary>
	/// Starting the timer and setting isGameStarted opens the gate at the top of Update, so no
	/// input or firing is handled before this runs.
	/// </summary>
	public void StartGameNowEvent(int s)
	{
		gameTimer.StartTimer();
		GameConstants.isGameStarted=true;
	}
	/// <summary>
	/// Event at 3.14 s of the Reload clip. It clears isReloading so Update accepts fire again, and
	/// refills the magazine: 10 for MK11, 30 for any other weapon.
	/// </summary>
	public void ReloadCompleteEvent (int r) 
	{
		isReloading=false;
		bulletsPerMagazine=30;
		if (GameConstants.SelectedWeaponName==	WeaponSelectionScript.WeaponType.MK11.ToString())
		{
		  bulletsPerMagazine=10;
		}
	}
	
	/// <summary>
	/// Undoes the headshot slow motion set in Update. It adds back the 0.5 pitch and 0.3 volume
	/// taken from the rig's AudioSource, restarts the movement script, and restores the Single_Shot
	/// speeds and muzzle particle speed 1. Each call adds the amounts again, so calls must pair one
	/// to one with headshots. RocketLauncher has no branch, so its animation speed is left
	/// unchanged.
	/// </summary>
	public void SetFireEnable(bool e) 
	{
		GameConstants.isFireEnabled=e;
		transform.parent.parent.GetComponent<AudioSource>().pitch+= 0.5f;
		transform.parent.parent.GetComponent<AudioSource>().volume+= 0.3f;

		heliMovementScript.stopMovement	=	false;
		
		 if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.Ak47.ToString())
	 	 {
			GetComponent<Animation>()["Single_Shot"].speed=5;
		 }
	  	 else if(GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MK11.ToString())
	 	 {
			GetComponent<Animation>()["Single_Shot"].speed=2;
		  }
	  	 else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.M16.ToString())
	 	 {
			GetComponent<Animation>()["Single_Shot"].speed=6;
		 }else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.HK.ToString())
	 	 {
			GetComponent<Animation>()["Single_Shot"].speed=6;
		 }else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MiniGun.ToString())
	 	 {
			GetComponent<Animation>()["Single_Shot"].speed=1;
		 }

		muzzleFlash.GetComponent<ParticleSystem>().playbackSpeed=1;
		ParticleSystem[] fx = muzzleFlash.GetComponentsInChildren<ParticleSystem>();

		for(int p=0;p<fx.Length;p++){
		 fx[p].playbackSpeed=1;
		}

	}
	
	/// <summary>
	/// Ignored while already paused or after game over. Freezes the timer, sounds and every Area,
	/// then deactivates this object and the helicopter. Deactivating this object also halts its
	/// Update, so only the dialog's resume button brings play back.
	/// </summary>
	public void PauseButton_OnClick(GameObject sender){
		if(!GameConstants.isGamePaused && !GameConstants.isGameOver){
			
			CanvasObject.SetActive(true);
			PlayButtonSound();
			GameConstants.isGamePaused=true;
			ScoreAndTimePanel.SetActive(false);
			gamePauseDialog.SetActive(true);
			gameTimer.pause();
			// The slow-bullet sound is stopped outright, while the reload sound is only paused.
			if (audio_slowBullet.isPlaying)
			{
				audio_slowBullet.Stop();
			}
			if(audio_weaponReload.isPlaying)
			{
				audio_weaponReload.Pause();
			}
			GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
	        for (int i = 0; i < areas.Length; i++)
	        {
	            Area area = areas[i].GetComponent<Area>();
	            area.Pause();
	        }
			
			transform.parent.parent.GetComponent<AudioSource>().Pause();
			
			gameObject.SetActive(false);
			HeliObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Reverses the pause steps, and only when isGamePaused is set, so a click while playing does
	/// nothing. The helicopter is enabled again before this object.
	/// </summary>
	public void ResumeGameButton_OnClick(GameObject sender){
		
		if(GameConstants.isGamePaused){
		
			CanvasObject.SetActive(false);
			PlayButtonSound();
			GameConstants.isGamePaused=false;
			ScoreAndTimePanel.SetActive(true);
			
			gamePauseDialog.SetActive(false);
			
			gameTimer.resume();
			
			HeliObject.SetActive(true);
			gameObject.SetActive(true);
			
			transform.parent.parent.GetComponent<AudioSource>().Play();
			
			GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
	        for (int i = 0; i < areas.Length; i++)
	        {
	            Area area = areas[i].GetComponent<Area>();
	            area.Resume();
	        }
		}
		
	}
	
	/// <summary>
	/// Resets static state, adds one to two persisted counters, logs an analytics event on Android
	/// and loads scene 0. An active LoadingBackground also stops OnGUI from drawing the crosshairs.
	/// </summary>
	public void HomeButton_OnClick(GameObject sender)
	{
		LoadingBackground.SetActive(true);
		GameConstants.Reset();
		PlayButtonSound();

        PlayerPrefs.SetInt("ad_flag",PlayerPrefs.GetInt("ad_flag",0)+1);
        PlayerPrefs.SetInt("rateus",PlayerPrefs.GetInt("rateus",0)+1);

        PlayerPrefs.Save();
		
		if(Application.platform == RuntimePlatform.Android){
			FlurryAgent.Instance.logEvent("Maine Menu Button Click");
		}

		Application.LoadLevel(0);
	}

	
	/// <summary>
	/// Resets static state and reloads the current scene, so Start builds everything again; the
	/// restart buttons in both dialogs use this.
	/// </summary>
	public void RestartButton_OnClick(GameObject sender)
	{
		PlayButtonSound();
		LoadingBackground.SetActive(true);
		GameConstants.Reset();

		if(Application.platform == RuntimePlatform.Android){
			FlurryAgent.Instance.logEvent("Replay Button Click ");
		}
		
       
        Application.LoadLevel(Application.loadedLevel);
		
	}
	
	/// <summary>
	/// Adds 30 times the selected weapon's point value, e.g. 60 for a value of 2. It persists
	/// GameConstants.TOTAL_KILLS and the points, and the kill label shows the kills argument.
	/// </summary>
	public void SetTotalKills(int kills){
			
		GameConstants.TOTAL_POINTS+=(30*GameConstants.SelectedWeaponPoints);
		
		PlayerPrefs.SetInt("totalKills",GameConstants.TOTAL_KILLS);
        PlayerPrefs.SetInt("points",GameConstants.TOTAL_POINTS);
        PlayerPrefs.Save();
        text_kills.text=string.Empty+kills;
        text_points.text=string.Empty+ GameConstants.TOTAL_POINTS;
        
	}

	public void setPointsText(int p){
		text_points.text=p+string.Empty;
	}
	
	
	/// <summary>
	/// Setting healthHitOffset to -1 makes DoDamage's decrement reach -2, so a bar goes at once.
	/// For example, killPower 3 at health 10 drops health to 7, hides healthBars[6] and leaves
	/// health at 6.
	/// </summary>
	public void KillMeNow (int killPower)
	{
		healthHitOffset=-1;
		health=health -killPower;
		DoDamage();	
	}
	
	/// <summary>
	/// Each call flashes the damage overlay to full alpha and decrements healthHitOffset. A bar is
	/// lost only when the counter goes below zero, after which it restarts at 5. From the initial
	/// value 1, the second hit removes a bar, and after that every sixth hit does.
	/// </summary>
	public void DoDamage ()
	{
		damage.GetComponent<Renderer>().material.color = new Color (1,1,1,1) ;		
		healthHitOffset--;
		if(healthHitOffset<0)
		{
			healthHitOffset=5;
			// With health 10 this hides healthBars[9]. At health 1 or lower the game-over sequence
			// runs instead, which also keeps the index from dropping below 0.
			if(health-1>0)
			{
				healthBars[health-1].SetActive(false);
			}
			else
			{
				gameTimer.pause();
				ScoreAndTimePanel.SetActive(false);
				gameOverDialog.SetActive(true);
				nextMissionButton.gameObject.SetActive(false);
				CanvasObject.SetActive(true);
				
				// isGameOver switches Update to its score-counting branch and makes the pause
				// handler do nothing.
				GameConstants.isGameOver=true;
				gameover_text_time.text=text_time.text;
				
				transform.GetComponent<Animation>().Stop();
				transform.parent.parent.GetComponent<AudioSource>().Stop();
				
				AudioClip audio = (AudioClip)Resources.Load("Sound/sound_gameplay", typeof(AudioClip));
				
				transform.parent.parent.GetComponent<AudioSource>().clip	=	audio;
				transform.parent.parent.GetComponent<AudioSource>().loop	=	true;
				// The rig's engine sound is replaced by a looping clip.
				transform.parent.parent.GetComponent<AudioSource>().Play(4);
				
				// Hands the root Rigidbody over to physics and tells components on the root to
				// stop moving.
				transform.root.GetComponent<Rigidbody>().isKinematic=false;
				transform.root.GetComponent<BoxCollider>().gameObject.SetActive(true);
				transform.root.SendMessage("SetStopMovement",true,SendMessageOptions.DontRequireReceiver);
				for(int t=0;t<transform.childCount;t++){
					transform.GetChild(t).gameObject.SetActive(false);
				}
				HeliObject.SetActive(false);
				
			}
			// Health drops after the check, so the bar hidden above is the one matching the old
			// value.
			health--;
		}
	}
	public void resetPosition(){
	    transform.parent.parent.localPosition =	previousPosition;
	}
	
	/// <summary>
	/// Shakes the rig two levels up by 1 on x and 0.4 on y in world space, then resetPosition puts
	/// it back at previousPosition.
	/// </summary>
	public void shakeHelicopter()
	{
		iTween.ShakePosition(transform.parent.parent.gameObject, iTween.Hash ("x",1f, "y", 0.4f, "islocal",false,"oncomplete","resetPosition" ,"oncompletetarget" ,gameObject));
		
	}
	
	// Update is called once per frame 
	private void  Update (){
		
		// All play input is handled only after StartGameNowEvent and while the game is neither
		// paused nor over.
		if(GameConstants.isGameStarted && !GameConstants.isGameOver && !GameConstants.isGamePaused){
			// Turns the pause button to face this object every frame.
			pauseButton.transform.LookAt(transform);
				
			
			if(Input.GetKeyUp(KeyCode.Escape)){
                PauseButton_OnClick(null);
			}
		
			// For example, 125 elapsed seconds, with minutes last set at 120 to 2, show as "02:5";
			// the seconds are not zero-padded.
			int elapsedTime				=	gameTimer.GetElapsedTime();
		
			if(elapsedTime%60==0)
			{
				minutes					=	elapsedTime/60;
			} 
				
			elapsedTime					=	elapsedTime % 60;
			
			if(minutes<60){
				text_time.text			=  "0"+minutes+":"+elapsedTime;
			}else{
				text_time.text			=  string.Empty+minutes+":"+elapsedTime;
			}
			
			
			// Lowers the overlay alpha by 0.02 per frame, so a full flash clears in about 50
			// frames.
			damage.GetComponent<Renderer>().material.color = new Color (1,1,1,damage.GetComponent<Renderer>().material.color.a-0.02f) ;
			
			// No input or firing is handled while reloading, or while a headshot has turned firing
			// off.
			if(GameConstants.isFireEnabled && !isReloading)
			{
			
				// isFiring is cleared every frame and set again only by this frame's input or aim,
				// so firing stops as soon as the finger leaves.
				int touchCount=Input.touchCount;
				isFiring	=	false;
				for(int i=0;i<touchCount;i++)
				{
					Touch t= Input.GetTouch(i);
					
					if (t.phase == TouchPhase.Began) {
						OnTouchDown (t.position);
					}
					
					if (t.phase == TouchPhase.Moved) {
						OnTouchMoved (t.position);
					} else if (t.phase == TouchPhase.Ended) {
						OnTouchUp (t.position);
					}
				}
				
				// A touch resting on the fire button keeps firing in any phase; only the began,
				// moved and ended phases go to the touch handlers.
				for(int i=0;i<touchCount;i++)
				{
					Touch t= Input.GetTouch(i);
					if(isInBounds(fireButtonRect,t.position))
					{
						isFiring		=	true;
					}
				}
				
				// Off Android, the mouse and space bar stand in for a single touch.
				if(Application.platform!=RuntimePlatform.Android){
					if(Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.Space)){
						OnTouchDown(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
					}else if(Input.GetMouseButton(0)){
						OnTouchMoved(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
					}else{
						OnTouchUp(new Vector2(Input.mousePosition.x,Input.mousePosition.y));
					}
				}
				
				// Aiming at a live enemy or at a surface with one of the listed tags fires
				// automatically, without pressing the button.
				if(Physics.Raycast(raycaster.position,raycaster.forward,out hit,Mathf.Infinity))
				{
					if(hit.collider!=null)
					{
						if(hit.collider.transform.root.tag=="Enemy")
						{
							Enemy e		=	hit.collider.transform.root.GetComponent<Enemy>();
							if(e)
							{
								if(!e.isHit)
								{
									isFiring=true;
								}
							}
						}
						else if(hit.collider.tag=="Barrel" || hit.collider.tag=="Launcher" || hit.collider.tag=="Water" || hit.collider.tag=="Plane" || hit.collider.tag=="Vehicle" || hit.collider.tag=="Water" || hit.collider.tag=="Brick" || hit.collider.tag=="Wood" || hit.collider.tag=="Launcher")
						{
							isFiring=true;
						}		
					}
				}
				
				// Rate limit: with fireRate 0.15, shots are at least 0.15 s apart. MiniGun and
				// RocketLauncher never use up the magazine.
				if(isFiring && totalBullets+bulletsPerMagazine>0)
				{
					if(Time.time > nextFire)
					{
			            		nextFire = Time.time + fireRate;
						if (GameConstants.SelectedWeaponName!=WeaponSelectionScript.WeaponType.MiniGun.ToString() && GameConstants.SelectedWeaponName!=WeaponSelectionScript.WeaponType.RocketLauncher.ToString())
						{
							bulletsPerMagazine--;
						}
						else
						{
							GetComponent<Animation>()["Single_Shot"].speed=1;
						}
			
						// The shot that takes the magazine to zero starts a reload instead of
						// firing, so a 30-round magazine releases 29 bullets per load. The reload
						// resets the view to 60 degrees and plays the Reload clip, whose event
						// ends it.
						if(bulletsPerMagazine<=0)
						{
							
							
							if(totalBullets+bulletsPerMagazine>0){
								isReloading=true;
								Camera.main.fieldOfView =60;
								GetComponent<Animation>().Play("Reload");
			
								isFiring=false;
								
								sound_reloadWeapon1 = (AudioClip)Resources.Load("Sound/"+GameConstants.SelectedWeaponName+"Reloading", typeof(AudioClip));
								audio_weaponReload.Stop();
								audio_weaponReload.clip=sound_reloadWeapon1;
								audio_weaponReload.PlayDelayed(0.15f);
							}
						
						
						}
						else
						{
							// Each shot restarts at full bullet speed; only a headshot lowers it
							// to 0 below.
							bulletSpeed=130;
							if(!GetComponent<Animation>().isPlaying)
							{
								GetComponent<Animation>().Play("Single_Shot");
								muzzleFlash.SetActive(true);
							}
							
							GameObject bullet =null;
							Bullet bulletScript=null;
							
							muzzleFlash.GetComponent<ParticleSystem>().Play(true);
							
							// The rocket launcher fires through its own component and spawns no
							// bullet here. Other weapons spawn a bullet at the muzzle and raycast
							// again to decide what it hits.
							if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.RocketLauncher.ToString())
							{
								RocketLauncher rocketLauncher	=	GetComponent<RocketLauncher>();
								rocketLauncher.Fire();
							}
							else{
								bullet 		= Instantiate(prefab_bullet,nosel.transform.position,nosel.transform.rotation) as GameObject;
								bullet.SetActive(true);
								bulletScript=bullet.GetComponent<Bullet>();
							
								if(Physics.Raycast(raycaster.position,raycaster.forward,out hit,Mathf.Infinity))
								{
									if(hit.collider!=null)
									{					
									
										// The surface impact effect is chosen by collider tag and
										// destroyed after 2 s.
										GameObject impactEffect=null;
										if(hit.collider.tag=="Water")
										{
											impactEffect=Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactWater2"),hit.point,Quaternion.Euler(hit.normal)) as GameObject;
										}
										else if(hit.collider.tag=="Steel" || hit.collider.tag=="Vehicle")
										{
											impactEffect=Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactMetal"),hit.point,Quaternion.Euler(transform.TransformDirection(transform.position))) as GameObject;
										}
										else if(hit.collider.tag=="Water")
										{
											impactEffect=Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactWater"),hit.point,Quaternion.Euler(hit.normal)) as GameObject;
										}
										else if(hit.collider.tag=="Brick")
										{
											impactEffect=Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactConcrete"),hit.point,Quaternion.Euler(hit.normal)) as GameObject;
										}
										else if(hit.collider.tag=="Wood")
										{
											impactEffect=Instantiate(Resources.Load("3D/ModernGunEffects/Effects/Impacts/Single/woodImpact"),hit.point,Quaternion.identity) as GameObject;
										}
										else if(hit.collider.tag=="Launcher")
										{
											impactEffect=Instantiate(Resources.Load("3D/ModernGunEffects/Effects/Impacts/Single/metalImpact"),hit.point,Quaternion.identity) as GameObject;
										}
										
										if(impactEffect!=null){
											impactEffect.GetComponent<ParticleSystem>().Play();
											Destroy(impactEffect,2.0f);
										}
										
										Enemy enemyScript	=	null;
										if(hit.collider.transform.root.tag=="Enemy")
										{
											enemyScript		=	hit.collider.transform.root.GetComponent<Enemy>();
				
											// Head colliders are recognised by name. A headshot on
											// an enemy that is neither hit nor locked locks it,
											// stops the rig and turns firing off. It also freezes
											// the bullet at speed 0, hands it the target and
											// camera, and slows animation, muzzle particles and
											// engine sound until SetFireEnable restores them.
											if(hit.collider.name.Contains("Head"))
											{
			
												if(!enemyScript.isHit && !enemyScript.isHeadshotLocked)
												{
													heliMovementScript.stopMovement=true;
													
													GameConstants.isFireEnabled=false;
													
													enemyScript.SetHeadshotLocked(true);
													
													bulletSpeed=0;
													bulletScript.setTargetObject(hit.collider.gameObject) ;
													bulletScript.showCamera();
													
													GetComponent<Animation>()["Single_Shot"].speed=0.1f;
													GetComponent<Animation>().Stop();
													muzzleFlash.GetComponent<ParticleSystem>().playbackSpeed	=	0.1f;
													ParticleSystem[] fx = muzzleFlash.GetComponentsInChildren<ParticleSystem>();
													
													for(int p=0;p<fx.Length;p++){
													 	fx[p].playbackSpeed	=	0.1f;
													}
				
													transform.parent.parent.GetComponent<AudioSource>().pitch 	-= 	0.5f;
													transform.parent.parent.GetComponent<AudioSource>().volume 	-= 	0.3f;
													
												}
												// The slow-bullet sound plays on every head hit,
												// locked or not.
												audio_slowBullet.PlayOneShot(sound_slowBullet);
											}
											else
											{
												// A body hit removes the bullet at once; only an
												// enemy not already hit loses health and gets a
												// blood effect turned toward the muzzle.
												Destroy(bullet);
												
												if(!enemyScript.isHit)
												{
													enemyScript.decreaseHealth();
													impactEffect = Instantiate(Resources.Load("3D/BulletImpacts/Resources/effects/impactBloodCustom"),hit.point,Quaternion.Euler(hit.normal)) as GameObject;
													impactEffect.transform.LookAt(nosel);
													impactEffect.GetComponent<ParticleSystem>().Play();
													Destroy(impactEffect,2.0f);
												}
												GetComponent<AudioSource>().PlayOneShot(sound_fire);	
											}
										}
										else if(hit.collider.tag=="Plane")
										{
											JetF16 jet		=	hit.collider.GetComponent<JetF16>();
											
											// Detonators needs at least four entries: index 2 for
											// planes, 0 for barrels and 3 for vehicles. Each
											// explosion happens only when the target's DoDamage
											// returns true.
											if(jet.DoDamage())
											{
												GameObject detonator;
												detonator	= Instantiate(Detonators[2],hit.point,hit.transform.rotation) as GameObject;
												detonator.GetComponent<DetonatorForce>().power=10000.0f;
												detonator.GetComponent<DetonatorForce>().radius=15.0f;
												GetComponent<AudioSource>().PlayOneShot(sound_explosion1);
											}
												Destroy(bullet);
												GetComponent<AudioSource>().PlayOneShot(sound_fire);	
										}
										else if(hit.collider.tag=="Barrel")
										{
											OilTank oilTank		=	hit.collider.GetComponent<OilTank>();
											if(oilTank.DoDamage())
											{
												GameObject detonator;
												detonator	= Instantiate(Detonators[0],hit.point,hit.transform.rotation) as GameObject;
												detonator.GetComponent<DetonatorForce>().power=1500.0f;
												detonator.GetComponent<DetonatorForce>().radius=15.0f;
												GetComponent<AudioSource>().PlayOneShot(sound_explosion1);
											}
												Destroy(bullet);
												GetComponent<AudioSource>().PlayOneShot(sound_fire);	
										}
										else if(hit.collider.tag=="Launcher")
										{
											// Launcher damage per hit depends on the weapon: 1 for
											// AK47, MK11 and HK, 2 for M16, 3 for MiniGun. The
											// bullet is left to fly on.
											if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.Ak47.ToString())
											{
												hit.collider.GetComponent<MissileLauncherCarriers>().Hit(1);
											}
											else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MK11.ToString())
											{
												hit.collider.GetComponent<MissileLauncherCarriers>().Hit(1);
											}
											else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.M16.ToString())
											{
												hit.collider.GetComponent<MissileLauncherCarriers>().Hit(2);
											}else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.HK.ToString())
											{
												hit.collider.GetComponent<MissileLauncherCarriers>().Hit(1);
											}else if (GameConstants.SelectedWeaponName==WeaponSelectionScript.WeaponType.MiniGun.ToString())
											{
												hit.collider.GetComponent<MissileLauncherCarriers>().Hit(3);
											}
											GetComponent<AudioSource>().PlayOneShot(sound_fire);	
										} 
										else if(hit.collider.tag=="Vehicle")
										{
											Vehicle vehicle		=	hit.collider.GetComponent<Vehicle>();
											
											// A bullet that hits a vehicle is destroyed only on
											// the hit that makes DoDamage return true.
											if(vehicle.DoDamage())
											{
												Destroy(bullet);
												GameObject detonator;
												detonator	= Instantiate(Detonators[3],hit.point,hit.transform.rotation) as GameObject;
												detonator.GetComponent<DetonatorForce>().power=10000.0f;
												detonator.GetComponent<DetonatorForce>().radius=30.0f;
												GetComponent<AudioSource>().PlayOneShot(sound_explosion1);
											}
											GetComponent<AudioSource>().PlayOneShot(sound_fire);	
										} 
										else
										{
											GetComponent<AudioSource>().PlayOneShot(sound_fire);	
											// Other surfaces keep the bullet for 2 s, so it can
											// travel to the hit point.
											Destroy(bullet,2);
										}
									}
								
									// Runs even when the bullet was destroyed above; Unity
									// performs Destroy at the end of the frame, so the object
									// still exists here.
									SetWeaponPosition(bullet,hit.point,bulletSpeed);
									
								}
								else
								{
									// A shot that hits nothing plays the sound and removes the
									// bullet at once.
									GetComponent<AudioSource>().PlayOneShot(sound_fire);	
									Destroy(bullet);
								}
							}
						
						}
					}
				}
			}
		}
		else if(GameConstants.isGameOver)
		{
		

			// Game-over count-up. Kills rise by one per frame, and points rise by a step chosen
			// from the final total. For example, a total of 250 steps by 30 up to 240 and then
			// 270, which shows for one frame before the else branch writes the exact 250. A click
			// jumps straight to the total.
			if(killCount<GameConstants.TOTAL_KILLS)
			{
				killCount++;
				gameover_text_kills.text=killCount+string.Empty;
			}
			
			if(pointsCount<GameConstants.TOTAL_POINTS)
			{
				if (Input.GetMouseButtonDown(0))
				{
					pointsCount=GameConstants.TOTAL_POINTS;
				}else if(GameConstants.TOTAL_POINTS<=100)
				{
					pointsCount=pointsCount+10;
				}else if(GameConstants.TOTAL_POINTS<=200)
				{
					pointsCount=pointsCount+15;
				}else if(GameConstants.TOTAL_POINTS<=300)
				{
					pointsCount=pointsCount+30;
				}else if(GameConstants.TOTAL_POINTS<=1000)
				{
					pointsCount=pointsCount+100;
				}else if(GameConstants.TOTAL_POINTS<=2000)
				{
					pointsCount=pointsCount+200;
				}else if(GameConstants.TOTAL_POINTS>2000)
				{
					pointsCount=pointsCount+1000;
				}
				// The counter tick plays on every counting frame.
				GetComponent<AudioSource>().PlayOneShot(sound_scoreCounter);
			
				gameover_text_points.text=pointsCount+string.Empty;
			}
			else
			{
				gameover_text_points.text=GameConstants.TOTAL_POINTS+string.Empty;
				gameover_text_kills.text=GameConstants.TOTAL_KILLS+string.Empty;
			}
		}

	
	}
	
	/// <summary>
	/// A zoom press toggles the field of view between 20 and 60 degrees. A press outside both
	/// buttons records the drag start for OnTouchMoved. Holding space counts as a fire press.
	/// </summary>
	private void OnTouchDown (Vector2 touch){
		if (isInBounds(zoomButtonRect, touch)) {	
				isZoom = !isZoom;
				if(isZoom){
					Camera.main.fieldOfView =20;
				}else{
					Camera.main.fieldOfView =60;
				}
			}
			
			if (isInBounds(fireButtonRect, touch) || Input.GetKey(KeyCode.Space)) {
				if(totalBullets+bulletsPerMagazine>0)
				{
					isFiring=true;
				}
				
			} else if(!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch)) {
				sx=touch.x;
				sy=touch.y;
			}
		}
		
	/// <summary>
	/// The crosshair switches to crosshair2 while aimed at an enemy not yet hit.
	/// </summary>
	private void OnTouchMoved (Vector2 touch){
		selectedCrosshair = crosshair;
		if(Physics.Raycast(raycaster.position,raycaster.forward,out hit,Mathf.Infinity))
		{
			if(hit.collider!=null)
			{
				if(hit.collider.transform.root.tag=="Enemy")
				{
					
					Enemy e		=	hit.collider.transform.root.GetComponent<Enemy>();
					if(e)
					{
						if(!e.isHit)
						{
							selectedCrosshair=	crosshair2;
						}
					}
				}
			}
		}
		
		
		// Drag look: the pixel delta since the last point turns the rig. For example, a 70-pixel
		// drag to the right adds 10 degrees of yaw at 60 degrees field of view and 7 at 20
		// degrees. At exactly 30 neither branch runs. Pitch is accumulated, clamped to -80..70 and
		// applied negated.
		if(!isInBounds(fireButtonRect, touch) && !isInBounds(zoomButtonRect, touch)) {
			
			sx=	touch.x-sx;
			sy=	touch.y-sy;
			
			float slowDown = 7;
			if (Camera.main.fieldOfView > 30) {
				rotationX = transform.parent.parent.localEulerAngles.y + sx/slowDown;
				rotationY += sy/slowDown;
			}else if(Camera.main.fieldOfView < 30) {
				slowDown = 10;
				rotationX = transform.parent.parent.localEulerAngles.y + sx/slowDown;
				rotationY += sy/slowDown;
			}
			
			rotationY = Mathf.Clamp (rotationY, -80, 70);
			
			transform.parent.parent.localEulerAngles = new Vector3 (-rotationY, rotationX, 0);
			sx=	touch.x;
			sy=	touch.y;
			
		} else if(isInBounds(fireButtonRect, touch)) {
			isFiring = true;
		}
	}
	
	private void OnTouchUp (Vector2 touch){
	}
	
	
	/// <summary>
	/// Points the muzzle at the hit point and sends the bullet along the muzzle's forward axis at
	/// bulletSpeed; at speed 0 from a headshot, the bullet stays where it spawned. When called from
	/// Update, the hitPoint parameter and the shared hit field hold the same point.
	/// </summary>
	private void SetWeaponPosition(GameObject bullet,Vector3 hitPoint,float bulletSpeed)
	{
		nosel.LookAt(hitPoint);
		if(bullet!=null)
		{
			bullet.transform.LookAt(hit.point);
            bullet.GetComponent<Rigidbody>().velocity = nosel.TransformDirection(new Vector3(0, 0, bulletSpeed));
		}
	}
	
	/// <summary>
	/// Crosshairs are drawn only while the loading screen is hidden and the game is running with
	/// fire enabled, so they vanish during pause and headshot slow motion.
	/// </summary>
	private void  OnGUI (){
		
		if(!LoadingBackground.activeSelf)
		{
			if(!GameConstants.isGamePaused && !GameConstants.isGameOver && GameConstants.isFireEnabled && GameConstants.isGameStarted){
				
				GUI.DrawTexture(crossHairRect,selectedCrosshair);
				GUI.DrawTexture(crossHairRect2,selectedCrosshair);
				
			}
		}
	}
	
	/// <summary>
	/// Touch and mouse positions have a bottom-left origin, while the button rectangles use GUI
	/// top-left; for example, on a 720-high screen a touch at y 100 is tested as 620.
	/// </summary>
	private bool isInBounds (Rect rect, Vector2 position){
		Vector2 touch = new Vector2(position.x,Screen.height-position.y);
		return rect.Contains (touch);
	}

	
	/// <summary>
	/// Clones prefab_timer, which Start takes from the scene object named Timer, sets its duration
	/// and parents the clone to this object.
	/// </summary>
	private Timer CreateTimer(int delay_){
		
		
		GameObject timerObject 								= Instantiate(prefab_timer,Vector3.zero,Quaternion.identity) as GameObject;
		Timer timerScript 									= (Timer)timerObject.GetComponent("Timer");
		
		timerScript.SetTimeDuration(delay_);
		
		timerObject.transform.parent						= transform;
		
		
		return timerScript;
	}
	
	private void PlayButtonSound ()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_buttonClick);
	}

	/// <summary>
	/// Ends the analytics session when the application quits.
	/// </summary>
	private void OnApplicationQuit(){
		FlurryAgent.Instance.onEndSession();
	}

}
