/*
 * Short-lived trigger that pushes colliders on layers 11, 10 or 23 away from position with an
 * impulse and damages them. It destroys its own object 0.1 seconds after Awake.
 */
using UnityEngine;
using System.Collections;

public class DamageDealer : MonoBehaviour
{
		public float damage;
		public Vector3 position;
		public float force;

		private HealthHandler healthHandler;
		private GameObject myGameObject;

		void Awake()
		{
				myGameObject = gameObject;
				StartCoroutine(AutoDestroyer());
		}

		void OnTriggerEnter(Collider col)
		{

				if (col.gameObject.layer == 11 || col.gameObject.layer == 10 || col.gameObject.layer == 23)
				{
						// The impulse points from position toward the hit object.
						col.rigidbody.AddForce((col.transform.position - position).normalized * force, ForceMode.Impulse);
						col.gameObject.GetComponent<HealthHandler>().TakeDamage(damage);
				}

		}

		IEnumerator AutoDestroyer()
		{
				yield return new WaitForSeconds(0.1f);
				Destroy(myGameObject);

		}



}
