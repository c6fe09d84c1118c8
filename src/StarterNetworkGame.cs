/*
 * On Awake, spawns the networked character at a random child of RespawnAreas and points MainCamera
 * at it.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarterNetworkGame : MonoBehaviour {
	
	void Awake () {
		Transform spawnerTransform = GameObject.Find("RespawnAreas").transform;
		List<Transform> spawnPoints = new List<Transform>();
		foreach(Transform spawnPoint in spawnerTransform){
			if(spawnPoint != spawnerTransform)
				spawnPoints.Add(spawnPoint);
		}
		
		// Random.Range with ints excludes the maximum, so each point has equal odds. With no
		// children the list is empty and indexing it throws.
		int randomIndex = Random.Range(0,spawnPoints.Count);
		GameObject instantiatedChar = (GameObject)Network.Instantiate(Resources.Load("SorinNetwork"),spawnPoints[randomIndex].position,Quaternion.identity,0);
		
		// The camera starts 20 up and 20 back from the same point before CameraSmoothFollow takes
		// over.
		GameObject.Find("MainCamera").transform.position = spawnPoints[randomIndex].position + new Vector3(0f,20f,-20f);
		GameObject.Find("MainCamera").GetComponent<CameraSmoothFollow>().TargetTransform = instantiatedChar.transform;
	}
}
