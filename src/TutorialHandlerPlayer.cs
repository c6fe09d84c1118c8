/*
 * Advances the tutorial from step 3 once this object moves more than tutorialMovementDistance from
 * where it stood on the first step-3 frame.
 */
using UnityEngine;

public class TutorialHandlerPlayer : MonoBehaviour {

	//for tutorial
	public float tutorialMovementDistance;
	Vector3 initialPosition;

    Transform myTransform;

	// Use this for initialization
	void Awake () {
        myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (TutorialGlobal.currentStep != 3 )
			return;
		// Zero means no start point yet, so the first step-3 frame only records one.
		if (initialPosition == Vector3.zero) {
            initialPosition = myTransform.position;
			return;
		}
        float sqrDistance = (initialPosition - myTransform.position).sqrMagnitude;
		// Both sides are squared to skip a square root; a distance of 2 compares against 4.
		if( sqrDistance > tutorialMovementDistance * tutorialMovementDistance) {
			TutorialGlobal.tutorialLevelHandler.GoToNextStep();		
		}
	}
}
