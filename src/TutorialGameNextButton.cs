/*
 * Clicking this object's collider starts a coroutine that changes to the tutorial menu scene.
 */
using UnityEngine;

public class TutorialGameNextButton : MonoBehaviour {

	void OnMouseDown()
	{
		StartCoroutine( SceneChanger.ChangeScene("_Tutorial Menu") );
	}
}
