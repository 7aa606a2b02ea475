/*
 * Each frame, while the game has started and is neither paused nor over, walks the path slots in
 * order. A slot whose enemy is hit is emptied and counted as a kill, and hands back a fire slot if
 * that enemy was firing. A live enemy that has reached its firing point is told to fire only while
 * fewer than maxFiringEnemies are firing, and the count rises only if Fire took effect. Every
 * empty slot gets a fresh enemy from prefab_enemy at once. Kills of every Area-tagged object are
 * summed against the player's mission figure, so SetPlayer must come before the game starts.
 */
using UnityEngine;

/**
 * Sends an enemy on each free path of the area and tells the enemies at their path's end to fire.
 */
public class Area : MonoBehaviour {

	public enum AreaType { EnemyNormal, EnemyWithBazzuka }

	public AreaType areaType;
	public string[] paths;
	public GameObject prefab_enemy;
	public int maxFiringEnemies = 2;
	public int currentEnemyFireCount;

	private FPS player;
	private Enemy[] enemies;
	private int kills;

	void Start () {
		enemies = new Enemy[paths.Length];
	}

	public void SetPlayer(FPS p){
		player = p;
	}

	void Update () {
		if(!GameConstants.isGameStarted || GameConstants.isGamePaused || GameConstants.isGameOver){
			return;
		}
		for(int i=0;i<paths.Length;i++){
			Enemy e = enemies[i];
			if(e && e.isHit){
				// killed: free its path
				if(e.isFiring && currentEnemyFireCount > 0){
					currentEnemyFireCount--;
				}
				enemies[i] = null;
				kills++;
				if(IsMissionCompleted()){
					GameConstants.isGameOver = true;
					player.missionSuccessfull();
					return;
				}
			}else if(e){
				if(e.isStartFiring && !e.isFiring && currentEnemyFireCount < maxFiringEnemies){
					e.Fire();
					if(e.isFiring){
						currentEnemyFireCount++;
					}
				}
			}
			if(enemies[i] == null){
				enemies[i] = SendEnemy(i);
			}
		}
	}

	private Enemy SendEnemy(int pathNo){
		Enemy e = ((GameObject)Instantiate(prefab_enemy)).GetComponent<Enemy>();
		e.SetArea(this);
		e.SetPlayer(player);
		e.SetType(areaType);
		e.SetPathNo(pathNo);
		e.SetPathPoints(iTweenPath.GetPath(paths[pathNo]));
		return e;
	}

	// kills of all the areas against the mission's
	private bool IsMissionCompleted(){
		int total = 0;
		GameObject[] areas = GameObject.FindGameObjectsWithTag("Area");
		for(int i=0;i<areas.Length;i++){
			total += areas[i].GetComponent<Area>().kills;
		}
		return total >= player.GetCurrentMissionStats();
	}

	public void Pause(){
		for(int i=0;i<enemies.Length;i++){
			if(enemies[i] && !enemies[i].isHit){
				enemies[i].Pause();
			}
		}
	}

	public void Resume(){
		for(int i=0;i<enemies.Length;i++){
			if(enemies[i] && !enemies[i].isHit){
				enemies[i].Resume();
			}
		}
	}
}
