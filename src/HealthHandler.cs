/*
 * Tracks an object's health and spawns a floating damage number on every hit. It notifies other
 * components on the same object through SendMessage: KillingBlow when health reaches 0, TookHit on
 * a hit that does not kill, and ChangeHealth after every call. Overrides of Awake or Start must
 * call the base method, or health and the damage prefab stay unset.
 */
using UnityEngine;

public class HealthHandler : MonoBehaviour {

public float maxHealth;

[HideInInspector]
public float health;

[HideInInspector]
public string abnormalStatus;

private Transform myTransform;
private Camera mainCamera;

protected GameObject _floatingDamage;

protected virtual void Awake()
{
	health = maxHealth;
	myTransform = transform;
	mainCamera = Camera.main;
}

protected virtual void Start()
{
	_floatingDamage = (GameObject)Resources.Load ("floatingText");
}

public virtual void TakeDamage(float damage)
{
	Vector3 cameraDistanceVector = mainCamera.WorldToScreenPoint(myTransform.position);
	// Dividing pixels by the screen size gives 0–1 viewport coordinates for the spawn position,
	// e.g. x 480 on a 960-wide screen gives 0.5.
	cameraDistanceVector.x = cameraDistanceVector.x/Screen.width;
	cameraDistanceVector.y = cameraDistanceVector.y/Screen.height;
	GameObject instance = Instantiate(_floatingDamage, cameraDistanceVector, Quaternion.identity) as GameObject;
	instance.GetComponent<FloatingCombatTextBehaviour>().DisplayDamage(damage.ToString("f0"));
	// Damage to an object already at 0 still shows a number and sends ChangeHealth, but sends no
	// second KillingBlow.
	if (health > 0)
	{
		health -= damage;
		if (health <= 0.0f)
		{
			// Clamped so that overkill leaves health at exactly 0 rather than negative.
			health = 0.0f;
			gameObject.SendMessage("KillingBlow", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			gameObject.SendMessage("TookHit", SendMessageOptions.DontRequireReceiver);
		}
	}
	SendMessage("ChangeHealth", SendMessageOptions.DontRequireReceiver);
}

public void RecoverHealth(float heal)
{
	// Capped at the maximum, e.g. 90 + 30 with maxHealth 100 gives 100.
	health += heal;
	if (health > maxHealth)
	{
		health = maxHealth;
	}
}
}
