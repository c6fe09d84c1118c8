/*
 * Spawns random enemies for an endless level. Picks are limited to the first possibleEnemies
 * prefabs, and one more prefab is unlocked every levelTime / count seconds until all are in. The
 * spawn delay goes linearly from maxSpawnTime at the start down to minSpawnTime when levelTime
 * runs out, and stays there.
 */
using UnityEngine;
using System.Collections;

public class EnemyHandlerEndless : MonoBehaviour {
	
	public float minSpawnTime;
	public float maxSpawnTime;
	public float levelTime;
	public GameObject[] totalEnemies;
	
	private float levelTimeCounter;
	private float ratio;
	private int possibleEnemies;
	private float newEnemyInterval;
	private float newEnemyCounter;
	
	private Transform[] spawnPoints;
	
	[HideInInspector]
	public bool levelStarted;
	
	private void OnEnable () {
		if(levelStarted) {
			ArrayList temporarySpawnList = new ArrayList();
			GameObject respawnAreas = GameObject.Find("RespawnAreas");
			foreach(Transform spawn in respawnAreas.transform)
				if(spawn != respawnAreas.transform)
					temporarySpawnList.Add(spawn);
			
			spawnPoints = new Transform[temporarySpawnList.Count];
			for(byte i = 0; i < spawnPoints.Length; i++)
				spawnPoints[i] = (Transform)temporarySpawnList[i];
			
			possibleEnemies = 1;
			levelTimeCounter = levelTime;
			// Example: with levelTime 120 and 4 prefabs, a new prefab is unlocked about every 30
			// seconds.
			newEnemyInterval = levelTime / totalEnemies.Length;
			
			StartCoroutine(SpawnEnemy(0));
		}
	}
	
	private IEnumerator SpawnEnemy (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		// Integer Random.Range excludes its upper bound, so the picked index runs from 0 to
		// possibleEnemies - 1.
		if(MobileGlobal.monstersAlive < MobileGlobal.monstersLimit)
			Instantiate(totalEnemies[Random.Range(0, possibleEnemies)], spawnPoints[Random.Range(0, spawnPoints.Length)].position, Quaternion.identity);
		
		if(levelTimeCounter >= 0) {
			// Example: with min 1, max 5 and half the time left, the delay is 1 + 0.5 × 4 = 3
			// seconds.
			StartCoroutine(SpawnEnemy(minSpawnTime + (levelTimeCounter/levelTime) * (maxSpawnTime - minSpawnTime)));
		}
		else
			StartCoroutine(SpawnEnemy(minSpawnTime));
	}
	
	private void Update () {
		if(levelTimeCounter >= 0) {
			levelTimeCounter -= Time.deltaTime;
			newEnemyCounter += Time.deltaTime;
			
			if(newEnemyCounter > newEnemyInterval) {
				possibleEnemies ++;
				if(possibleEnemies > totalEnemies.Length)
					possibleEnemies = totalEnemies.Length;
				
				newEnemyCounter = 0;
			}
		}
	}
}
