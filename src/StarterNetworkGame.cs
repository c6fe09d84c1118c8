using UnityEngine;
using System.Collections.Generic;

public class StarterNetworkGame : MonoBehaviour {
	
	void Awake () {
		Transform spawnerTransform = GameObject.Find("RespawnAreas").transform;
		List<Transform> charactersTransforms = new List<Transform>();
		foreach(Transform charTransform in spawnerTransform){
			if(charTransform != spawnerTransform)
				charactersTransforms.Add(charTransform);
		}
		
		// The int overload of Random.Range excludes the upper bound, so every child can be picked.
		// RespawnAreas needs at least one child.
		int randomIndex = Random.Range(0,charactersTransforms.Count);
		GameObject instantiatedChar = (GameObject)Network.Instantiate(Resources.Load("SorinNetwork"),charactersTransforms[randomIndex].position,Quaternion.identity,0);
		
		// The camera starts 20 units up and 20 back from the spawn point, then follows the spawned
		// character.
		GameObject.Find("MainCamera").transform.position = charactersTransforms[randomIndex].transform.position + new Vector3(0f,20f,-20f);
		GameObject.Find("MainCamera").GetComponent<CameraSmoothFollow>().TargetTransform = instantiatedChar.transform;
	}
}
