using UnityEngine;

/// <summary>
/// A GameObjectPool whose objects switch themselves off when done: Spawn hands them out in turn,
/// and index names the one the next Spawn hands out, so callers can set it up first.
/// </summary>
public class GameObjectProjectilePool : GameObjectPool {
	[HideInInspector] public int index;
	
	public new GameObject Spawn(Vector3 position, Quaternion rotation){
		GameObject ret = all[index];
		index = (index + 1) % all.Count;
		// Switched off first, so an object still in use starts afresh when switched on again.
		SetActive(ret, false);
		Transform retTransform = ret.transform;
		retTransform.position = position;
		retTransform.rotation = rotation;
		SetActive(ret, true);
		return ret;
	}
}
