/*
 * Deactivates its object and all children time seconds after each enable, so the timer restarts
 * whenever the object is reactivated.
 */
using UnityEngine;
using System.Collections;

public class deactivateThisTimed : MonoBehaviour {

public float time;
private GameObject myGameObject;

void Awake()
{
	myGameObject = gameObject;
}

void OnEnable ()
{
	StartCoroutine(DeactivateThis ());
}

IEnumerator DeactivateThis ()
{
	yield return new WaitForSeconds(time);
	myGameObject.SetActiveRecursively(false);
}

}
