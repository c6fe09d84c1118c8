/*
 * Arrow button that moves its parent's ScrollableObject goal by one screen of items per click.
 */
using UnityEngine;

public class ScrollVerticalArrow : MonoBehaviour {

	private ScrollableObject scroll;
	
	private bool upwards;
	
	void Awake () {
		scroll = transform.parent.gameObject.GetComponent<ScrollableObject>();
		// The direction comes from the object name: a name containing "Up" (case-sensitive)
		// scrolls up, and any other name scrolls down.
		if(name.Contains("Up")){
			upwards=true;
		}
	}
	
	void OnMouseDown () {
		SoundManager.PlaySound(SoundManager.clipGenericClick,transform);
		
		if(upwards){
			// One page is objectsVisible × item scale × spacing, for example 4 × 1 × 2 = 8 units.
			// Up moves toward the starting y, which is the lower bound of ScrollableObject's
			// clamp.
			scroll.targetPosition -= new Vector3(0,(scroll.objectsVisible*scroll.targetTransform.localScale.y*scroll.objectDistance),0);
		}
		else{
			scroll.targetPosition += new Vector3(0,(scroll.objectsVisible*scroll.targetTransform.localScale.y*scroll.objectDistance),0);	
		}
	}
}
