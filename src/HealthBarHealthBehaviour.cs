/*
 * Shows the bar when ChangeHealth is called and sets the material cutoff from the health fraction.
 * It hides the bar again 5 seconds later, or at once at zero health.
 */
using UnityEngine;
using System.Collections;

public class HealthBarHealthBehaviour : MonoBehaviour {
	
	public HealthHandler healthHandler;
	public GameObject healthBehaviour;
	public Renderer healthBarHandler;
	
	private void Start () {
		healthBehaviour.SetActiveRecursively(false);
	}
	
	private void ChangeHealth () {
		healthBehaviour.SetActiveRecursively(true);

		// Example: half health gives a cutoff of 1 - 0.5 × 0.98 = 0.51; full health gives 0.02.
		healthBarHandler.material.SetFloat("_Cutoff", 1 - (healthHandler.health / healthHandler.maxHealth) * 0.98f);
		
		if(healthHandler.health > 0) {
			StopAllCoroutines();
			StartCoroutine(SetInvisible(5));
		}
		else
			StartCoroutine(SetInvisible(0));
	}
	
	public IEnumerator SetInvisible (float waitTime) {
		if(healthBehaviour.active) {
			yield return new WaitForSeconds(waitTime);
			healthBehaviour.SetActiveRecursively(false);
		}
	}
}
