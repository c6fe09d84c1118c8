using UnityEngine;

/**
 * Handles the destruction of boxes and jars, including their collider.
 */
public class DebrisBehaviour : MonoBehaviour {
	
	public bool autoDestroy;
	
	/// <summary>
	/// Read once in Awake. Setting autoDestroy after the object wakes does nothing.
	/// </summary>
	void Awake () {
		if(autoDestroy){
			// The collider goes at 6 s, two seconds before the object at 8 s. The pieces stop
			// colliding for their last two seconds.
			Destroy(collider, 6);
			Destroy(gameObject, 8);
		}
	}
}
