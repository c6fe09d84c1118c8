using UnityEngine;

/// <summary>
/// The pool of one wave: AddObject brings in each of the wave's enemies, switched off, and Spawn
/// hands them out in the order they were added.
/// </summary>
public class GameObjectWavePool : GameObjectProjectilePool {
	
	public void CreatePool(int initialCapacity, bool receivedSetActiveRecursively){
		// No prefab of its own, so nothing is made here.
		CreatePool(null, 0, receivedSetActiveRecursively);
		all.Capacity = initialCapacity;
	}
	
	public void AddObject(GameObject obj){
		GameObject go = (GameObject)Instantiate(obj);
		SetActive(go, false);
		all.Add(go);
	}
}
