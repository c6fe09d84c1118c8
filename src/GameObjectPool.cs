/*
 * Keeps reusable copies of one prefab. Spawn reuses an inactive object from the available stack or
 * instantiates a new one, and Unspawn deactivates an object and pushes it back. The all list
 * records every instantiated object so callers can set each one up once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
	
public class GameObjectPool : MonoBehaviour {
	private GameObject prefab;
	private Stack available;
	/// <summary>
	/// Public so that skills can configure each pooled object after CreatePool.
	/// </summary>
	[HideInInspector] public List<GameObject> all;
	private bool setActiveRecursively;
	
	public void CreatePool(GameObject receivedPrefab, int initialCapacity, bool receivedSetActiveRecursively){
		prefab = receivedPrefab;
        if (initialCapacity > 0)
        {
            available = new Stack(initialCapacity);
            all = new List<GameObject>(initialCapacity);
        }
        else
        {
            available = new Stack();
            all = new List<GameObject>();
        }
		setActiveRecursively = receivedSetActiveRecursively;
		PrePopulate(initialCapacity);
	}
	
	public GameObject Spawn(Vector3 position, Quaternion rotation){
		GameObject ret = null;
		
		if(available.Count > 0){
			ret = (GameObject)available.Pop();
			Transform retTransform = ret.transform;
			retTransform.position = position;
			retTransform.rotation = rotation;
			SetActive(ret, true);
		}
		else if(prefab != null){
			// When the stack is empty the pool grows by one object; with no prefab, Spawn returns
			// null.
			ret = (GameObject)Instantiate(prefab, position, rotation);
			all.Add(ret);
		}
		return ret;
	}
	
	public bool Unspawn(GameObject obj){
		// The Contains check stops a double return, which would let two Spawn calls get the same
		// object.
		if(!available.Contains(obj)){
			available.Push(obj);
			SetActive(obj, false);
			return true;
		}
		
		return false;
	}
	
	public void PrePopulate(int count){
		GameObject[] spawned = new GameObject[count];
		// All count objects are spawned before any is returned, because returning each one at once
		// would let the next Spawn pop that same object again.
		for(int i = 0; i < count; i++){
			spawned[i] = Spawn(Vector3.zero, Quaternion.identity);
			SetActive(spawned[i], false);
		}
	
		for(int i = 0; i < count; i++){
			Unspawn(spawned[i]);
		}
	}
	
	public void UnspawnAll(){
		for(int i = 0; i < all.Count; i++){
			GameObject go = all[i];
			if(go.active){
				Unspawn(go);
			}
		}
	}
	
	public void Clear(){
		UnspawnAll();
		available.Clear();
		all.Clear();
	}
	
	public void SetActive(GameObject obj, bool val){
		if(setActiveRecursively){
			obj.SetActiveRecursively(val);
		}
		else{
			obj.active = val;
		}
	}
	
}
