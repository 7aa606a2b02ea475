using UnityEngine;
using System;

/**
 * @file Enemy.cs
 * @brief This class is used to create a Enemy.
 * 
 * 
 * 
 */
public class Enemy : MonoBehaviour
{
	protected Component[] rigidBodies;
	protected Component[] sphereColliders;
	protected Area currentArea;
	protected FPS player;
	public bool isHeadshotLocked;

	/**
     * @var bool isStartFiring
     * Id isStartFiring indicates that enemy has started firing.
     */
	public bool isStartFiring;
	/**
     * @var bool isFireNow
     * If isFireNow indicates that enemy has started firing now.
     */
	public bool isFireNow;
	/**
     * @var bool isFiring
     * If isFiring indicates that enemy is currently firing.
     */
	public bool isFiring;
	public float fireRate = 0.1f;
	public bool displayStats;
	protected bool isNew;
	/**
     * @var Transform enemyWeapon
     * Enemy weapon Gameobject 
     */
	public Transform enemyWeapon;
	/**
     * @var GameObject enemyWeaponSpark
     * Spark gameobject at ehen enemy weapon fires.
     */
	public GameObject enemyWeaponSpark;
	/**
     * @var bool isHit
     * If isHit is set to true then the enemy is hit by the player.
     */
	public bool isHit = false;
	/**
     * @var bool isHitInHead
     * If isHit is set to true, enemy is hit in head.
     */	
	public bool isHitInHead = false;
	/**
     * @var int healthPoint
     * Health Point of the enemy.
     */
	protected int healthPoint = 6;
   
    protected float nextFire = 0.0f;
	float pathPercentage = 0;
	/**
     * @var int pathNo_
     * Unique enemy path number on a Area.
     */
	public int pathNo_;
	protected Vector3[] path;
	protected GameObject prefab_timer;
	protected Timer fireTimer;
	protected AudioClip clipPain;
	protected AudioClip clipFire;
	protected AudioClip clipLoadBazzukha;
	protected AudioSource audioPlayer;
	protected Area.AreaType areaType;
	public GameObject warningSign;
	protected GameObject crossHair;
	public GameObject enemySpine;
	GameObject prefab_missile;

	/**
     * Setting necerrory object references.
     */
    void Start()
	{
		// clipPain becomes audioPlayer's clip, so audioPlayer.Play() plays the pain sound.
		clipPain = (AudioClip)Resources.Load ("Sound/Bullet hits the metal", typeof(AudioClip));

		clipLoadBazzukha = (AudioClip)Resources.Load ("Sound/rocket launch", typeof(AudioClip));

		// GetComponent<AudioSource>() in Update returns the first source on the object. That is
		// this added one only if none existed before.
		audioPlayer = transform.gameObject.AddComponent<AudioSource>();
		audioPlayer.clip = clipPain;
		audioPlayer.playOnAwake = false;
		audioPlayer.Stop();
		audioPlayer.loop = false;
		audioPlayer.volume = 2.0f;
		audioPlayer.rolloffMode = AudioRolloffMode.Linear;

		// Must be found before CreateTimer runs below.
		prefab_timer = GameObject.FindGameObjectWithTag("Timer");
		// Hierarchy rule: child 0 holds the Animation and a child named "Sign"; child 1 is the
		// enemy camera.
		warningSign = transform.GetChild(0).FindChild("Sign").gameObject;
		rigidBodies = GetComponentsInChildren<Rigidbody>();
		sphereColliders = GetComponentsInChildren<SphereCollider>();

		// Ragdoll bodies stay kinematic until HitMe releases them.
		for (int i = 0, j = rigidBodies.Length; i < j; ++i)
		{
			rigidBodies[i].GetComponent<Rigidbody>().isKinematic = true;
		}

		enemyWeaponSpark.SetActive(false);

		fireTimer = CreateTimer(1);

		// Only enemies whose weapon has a "Bazzuka Missile" child get a missile template.
		if (enemyWeapon != null && enemyWeapon.FindChild("Bazzuka Missile") != null) {
			prefab_missile = enemyWeapon.FindChild ("Bazzuka Missile").gameObject;
		}
	}

	/**
     * \return AreaType of enemy. Normal or Bazzuka type.
     */
	public Area.AreaType GetType(){
		// This hides object.GetType inside this class; the calls here return the area type.
		return areaType;
	}

	/**
     * Set a AreaType of enemy.
     */
	public void SetType(Area.AreaType t){
		areaType = t;
	}

	/**
     * Initialize Area object.
     */
	public void SetArea(Area a)
	{
		currentArea = a;   
	}

	/**
     * \return Area object where this Enemy is instantiated.
     */
	public Area GetArea()
	{
		return currentArea;   
	}

	/**
     * Initialize FPS object.
     */
	public void SetPlayer(FPS p)
	{
		player = p;   
	}

	/**
     * \return FPS object where this Enemy is instantiated.
     */
	public FPS GetPlayer()
	{
		return player;   
	}

	/**
     * \return health point of enemy.
     */
	public int GetHealth()
	{
		return healthPoint;
	}

    public void SetHeadshotLocked(bool st)
    {
        isHeadshotLocked = st;
        // Running is slowed only while the enemy is still on its path.
        if (pathPercentage < 1.0f)
        {
            transform.GetChild(0).GetComponent<Animation>()["Running"].speed = 0.2f;
        }
    }
    /**
     * Decrease health point of enemy, this is done when hit by FPS crosshair touch up method.
     */
    public void decreaseHealth()
    {
        // Death needs health strictly below zero. From 6 with a power of 3: 6, 3, 0, -3, so the
        // third hit kills.
        if (!isHit)
        {
            healthPoint -= GameConstants.SelectedWeaponKillPower;

            if (healthPoint < 0)
            {
                transform.GetChild(0).GetComponent<Animation>().Stop();
                transform.GetComponent<Rigidbody>().isKinematic = false;
                HitMe();
            }
        }
    }

	/**
     *  It will set a array of path points where it will seet the enemy.
     */
	public void SetPathPoints(Vector3[] p)
	{
		// A hit enemy is never reactivated by a new path.
		if (!isHit) {
			path = p;
			gameObject.SetActive (true);
			transform.GetChild (0).GetComponent<Animation> () ["Running"].speed = 4; 
		}
	}

	/**
     * Setting the path number has been given to this Enemy from the Area.
     */
	public void SetPathNo(int pno)
	{
		pathNo_ = pno;
	}

	/**
     * \return path number of this.
     */
	public int GetPathNo()
	{
		return pathNo_;
	}

	public void Pause(){

	}

	public void Resume(){

	}

	/**
     * Enabling enemy camera.
     */
	public void EnableEnemyCamera()
	{
		transform.GetChild(1).gameObject.SetActive(true);
	}

	/**
     * It gets called when this enemy is hit by the player with crosshair-touch-up.
     */
	public void HitMe()
	{
		// isHit makes this run once, so kills are counted and saved once per enemy.
		if (!isHit) 
		{
			isHit = true;

			GameConstants.TOTAL_KILLS++;

            // A body kill resets the headshot streak, so isHitInHead must be set before this call.
            if(isHitInHead == false)
            {
                Achievements.ResetHeadshotCount();
            }
            Achievements.SetKills(GameConstants.TOTAL_KILLS);
            PlayerPrefs.SetInt("TotalKills", GameConstants.TOTAL_KILLS);
			PlayerPrefs.Save();
			
			player.SetTotalKills(GameConstants.TOTAL_KILLS);

			for (int i = 0, j = rigidBodies.Length; i < j; ++i)
			{
				rigidBodies[i].GetComponent<Rigidbody>().isKinematic = false;
				rigidBodies[i].GetComponent<Rigidbody>().AddForce(0, 0, 0);
			}
			
			for (int i = 0; i < sphereColliders.Length; ++i)
			{
				Destroy(sphereColliders[i]);
			}

			enemyWeaponSpark.gameObject.SetActive(false);
			transform.GetChild(0).GetComponent<Animation>().Stop();

			fireTimer.Stop ();

			// The missile template is destroyed. Update no longer fires because isHit is now set.
			if (GetType () == Area.AreaType.EnemyWithBazzuka) {
				Destroy (enemyWeapon.FindChild ("Bazzuka Missile").gameObject);
			}
		}
	}

	/**
     * Enabling firing of enemy.
     */
	public void Fire(){
		// The first timer phase is the warning: 3 s, or for bazooka enemies Random.Range(8,14), an
		// int from 8 to 13 seconds.
		if (!isHit && !GameConstants.isGamePaused && !GameConstants.isGameOver && GameConstants.isFireEnabled) {
			isFiring = true;
            warningSign.SetActive(true);
            fireTimer.ResetTimer ();
			fireTimer.SetTimeDuration (3.0f);
			if (areaType == Area.AreaType.EnemyWithBazzuka) {
				fireTimer.SetTimeDuration (UnityEngine.Random.Range(8,14));
			}
			fireTimer.StartTimer ();
			fireRate = 0.1f;

		}

	}

	/**
     * Update enemy every frame.
     */

    void Update()
    {
        if (!isHit && !GameConstants.isGamePaused && !GameConstants.isGameOver && GameConstants.isFireEnabled)
        {
            if (displayStats)
            {
                Debug.Log("isFireNow:(" + isFireNow + ") isHit:(" + isHit + ") FireRate:(" + fireRate + ")  shootingTime:(" + fireTimer.GetElapsedSeconds() + ")");
            }

            if (enemyWeapon != null && isStartFiring && player)
            {

                Transform playerParent = player.transform.parent;
                enemySpine.transform.LookAt(new Vector3(playerParent.position.x, playerParent.position.y, playerParent.position.z));
                // The body turns only around Y, since it targets its own height.
                transform.LookAt(new Vector3(player.transform.parent.transform.position.x - 10, transform.position.y, player.transform.parent.transform.position.z));
                // Each timer expiry switches phase: a warning phase ends by starting the attack,
                // and an attack phase ends by stopping.
                if (fireTimer.Toggle())
                {
                    if (GetType () == Area.AreaType.EnemyNormal) {

                        if (isFireNow)
                        {
                            isFiring = false;
                            isFireNow = false;
                            enemyWeaponSpark.SetActive (false);
                            fireTimer.Stop ();
                            // The area's fire count is clamped so extra decrements cannot drive it
                            // negative.
                            currentArea.currentEnemyFireCount--;
                            if (currentArea.currentEnemyFireCount < 0)
                                currentArea.currentEnemyFireCount = 0;
                        }
                        else
                        {
                            nextFire = 0;
                            // Int range, max exclusive: a 1 or 2 second burst.
                            fireTimer.SetTimeDuration (UnityEngine.Random.Range(1,3));
                            fireTimer.ResetTimer ();
                            fireTimer.StartTimer ();
                            isFireNow = true;
                            warningSign.SetActive (false);
                        }
                    } else if (GetType () == Area.AreaType.EnemyWithBazzuka) {
						if (isFireNow) {
							isFiring = false;
							isFireNow = false;
                            fireTimer.Stop ();
							currentArea.currentEnemyFireCount--;
							if (currentArea.currentEnemyFireCount < 0)
								currentArea.currentEnemyFireCount = 0;
						} else {
							GameObject m = (GameObject)Instantiate(prefab_missile, prefab_missile.transform.position, prefab_missile.transform.rotation);
							Missile mis = m.GetComponent<Missile> ();
							warningSign.SetActive (false);
							nextFire = 0;
							// The bazooka attack phase lasts 2 s after the launch.
							fireTimer.SetTimeDuration (2.0f);
							fireTimer.ResetTimer ();
							fireTimer.StartTimer ();
							isFireNow = true;
							mis.setPlayer (player);
							mis.setTargetObject (player.gameObject);

							audioPlayer.PlayOneShot(clipLoadBazzukha);
						}
					}
                }

                if (isFireNow && GetType () == Area.AreaType.EnemyNormal && Time.time > nextFire)
                {
                    // One shot per fireRate; at 0.1 s that is about 10 per second.
                    nextFire = Time.time + this.fireRate;

                    GetComponent<AudioSource>().Play();
                    
                    enemyWeaponSpark.SetActive(true);

                    // Range(0,10) gives 0..9, so 10% of shots do damage. A second roll plays the
                    // pain sound on 20% of the rest, about 18% overall.
                    if (UnityEngine.Random.Range(0, 10) > 8)
                    {
                        player.DoDamage();
                    }
                    else if (UnityEngine.Random.Range(0, 10) < 2)
                    {
						audioPlayer.Play ();
                    }
                }
            }

            if (!isStartFiring && path != null)
            {
                transform.LookAt(iTween.PointOnPath(path, pathPercentage + 0.1F));
                iTween.PutOnPath(gameObject, path, pathPercentage);
                // The step is per frame, so crossing the path takes 200 frames, about 3.3 s at 60
                // fps.
                pathPercentage += 0.005f;

                // Reaching the end hands over to the firing logic above.
                if (pathPercentage >= 1.0f)
                {
                    isStartFiring = true;
                    transform.GetChild(0).GetComponent<Animation>().Play("Idle");
                }
            }
        }
    }

    #region  Timer methods

    Timer CreateTimer(int delay_)
    {
        //If in the future we use multiple timers for one eg. 2 timers for different timeouts, then we need
        //to load the prefab and create timer objects dynamically.
        GameObject timerObj = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);

        Timer ft = (Timer)timerObj.GetComponent("Timer");
        ft.SetTimeDuration(delay_);
        // Parenting means the timer is destroyed along with the enemy.
        timerObj.transform.parent = transform;
        return ft;
    }
    #endregion
}
