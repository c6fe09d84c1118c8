using UnityEngine;
using System.Collections;

/// <summary>
/// A DamageDealer that is kept and used again (Blinkstrike's, parented to the character): each time
/// it is switched on it hurts what it touches for 0.1 seconds, then switches itself off.
/// </summary>
public class DamageDealerNew : DamageDealer
{
		// Takes the place of DamageDealer's Awake, which would destroy the kept object.
		void Awake()
		{
		}

		void OnEnable()
		{
				// The object moves with its parent, so the knockback point is taken on every use.
				position = transform.position;
				StartCoroutine(AutoDisabler());
		}

		IEnumerator AutoDisabler()
		{
				yield return new WaitForSeconds(0.1f);
				gameObject.active = false;
		}
}
