using UnityEngine;

/**
 * Handles the destruction of boxes and jars, including their collider.
 */
public class DebrisContainerBehaviour : MonoBehaviour {
	
	public bool autoDestroy;
	
	void Awake () {
		if(autoDestroy){
			// 9 s is later than the 8 s used by DebrisBehaviour, so auto-destroying pieces go
			// first.
			Destroy(gameObject, 9);
		}
	}
}
