/*
 * Sends this object's NavMeshAgent toward one fixed world point when it wakes; Update does
 * nothing.
 */
using UnityEngine;

public class Temp : MonoBehaviour
{
	private NavMeshAgent navAgent;
	
	private void Awake() {
		navAgent = GetComponent<NavMeshAgent>();
		navAgent.destination = new Vector3(16.21f, -39.65417f, -24.31476f);
	}
	
	private void Update() {
		
	}
}
