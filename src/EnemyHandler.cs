/*
 * Spawns enemies wave by wave from pools built in Awake, one pool per wave holding that wave's
 * prefabs. When enabled with levelStarted set, it collects the children of respawnAreas as spawn
 * points and runs SpawnWave. SpawnWave places each enemy at a random free point, waiting while the
 * global live limit is reached or the point is cooling down. A wave ends when no monsters are
 * alive; then the next wave starts after timeBetweenWaves, or FinishLevel is sent. Update
 * refreshes the kill counter text whenever the global kill count changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyHandler : MonoBehaviour {
	public GameObject respawnAreas;
	public EnemyWave[] waves;
	public float timeBetweenEnemies;
	public float timeBetweenWaves;
	
	public GameObject[] existingEnemyTypes;
	
	private Transform[] spawnPoints;
	private bool[] usedSpawn;
	
	private GameObjectWavePool[] enemiesPool;
	
	private int waveIndex = 0;
	
	[HideInInspector]
	public bool levelStarted;
	
	private int totalEnemies;
	
	private int lastMonstersKilled;
	
	private InterfaceController intController;
	
	
	private void Awake () {
		enemiesPool = new GameObjectWavePool[waves.Length];
		
		for(int i = 0; i < waves.Length; i ++) {
			//Create the enemy pool for the wave
			enemiesPool[i] = new GameObjectWavePool();
			enemiesPool[i].CreatePool(waves[i].enemiesPerWave.Length, true);
			
			for(int j = 0; j < waves[i].enemiesPerWave.Length; j ++) {
				totalEnemies ++;
				enemiesPool[i].AddObject(waves[i].enemiesPerWave[j]);
			}
		}
	}
	
	private void OnEnable () {
		if(levelStarted) {
			
			intController = MobileGlobal.guiCameraTransform.GetComponent<InterfaceController>();
			
			List<Transform> temporarySpawnList = new List<Transform>();
			// Iterating a Transform visits its direct children, which become the spawn points.
			foreach(Transform spawn in respawnAreas.transform)
				if(spawn != respawnAreas.transform)
					temporarySpawnList.Add(spawn);
			
			spawnPoints = new Transform[temporarySpawnList.Count];
			for(byte i = 0; i < spawnPoints.Length; i++)
				spawnPoints[i] = temporarySpawnList[i];
				
			usedSpawn = new bool[spawnPoints.Length];
			for(byte i = 0; i < usedSpawn.Length; i ++)
				usedSpawn[i] = false;
			
			StartCoroutine (SpawnWave(0));
			
			intController.enemiesCounter.text = MobileGlobal.monstersKilled + " / " + totalEnemies;
		}
	}

	private IEnumerator SpawnWave (float waitTime) {
		if(!MobileGlobal.levelFinished) {
			yield return new WaitForSeconds(waitTime);
			
			for(int i = 0; i < waves[waveIndex].enemiesPerWave.Length; i ++) {
				int spawnIndex = Random.Range(0, spawnPoints.Length);
				if(MobileGlobal.monstersAlive < MobileGlobal.monstersLimit) {
					if(!usedSpawn[spawnIndex]) {
						// If the level ends mid-wave, i is pushed past the end to leave the loop.
						if(!MobileGlobal.levelFinished) {
							usedSpawn[spawnIndex] = true;
							// A used point stays blocked for 5 seconds, so two enemies do not
							// spawn on it within that time.
							StartCoroutine(FinishCooldownSpawn(spawnIndex));
							
							enemiesPool[waveIndex].Spawn(spawnPoints[spawnIndex].position, Quaternion.identity);
							yield return new WaitForSeconds(timeBetweenEnemies);
						}
						else
							i = 9999;
					}
					else {
						yield return new WaitForSeconds(1);
						// A blocked point or a full monster limit decrements i, so the same enemy
						// is retried one second later with a new random point.
						i--;
					}
				}
				else {
					yield return new WaitForSeconds(1);
					i--;
				}
			}
			
			// Wait until all enemies have been killed
			while(MobileGlobal.monstersAlive > 0) {
				// The wave waits on the global live count, not only on this wave's enemies.
				yield return new WaitForSeconds(1);
			}
			
			waveIndex ++;
			if(waveIndex >= waves.Length) {
				// DontRequireReceiver keeps SendMessage from logging an error when no component
				// handles FinishLevel.
				gameObject.SendMessage("FinishLevel", SendMessageOptions.DontRequireReceiver);
			}
			else
				StartCoroutine(SpawnWave (timeBetweenWaves));
		}
	}
	
	private void Update () {
		if(lastMonstersKilled != MobileGlobal.monstersKilled) {
			intController.enemiesCounter.text = MobileGlobal.monstersKilled + " / " + totalEnemies;
			lastMonstersKilled = MobileGlobal.monstersKilled;
		}
	}
	
	private IEnumerator FinishCooldownSpawn (int index) {
		yield return new WaitForSeconds(5);
		usedSpawn[index] = false;
	}
}

[System.Serializable]
public class EnemyWave {
	public GameObject[] enemiesPerWave;
}
