/*
 * Sets up the menu character's animation, an intro followed by a loop in the shop scene and a
 * looping idle elsewhere, and attaches the equipped weapons to its hands.
 */
using UnityEngine;

public class SorinMenuBehaviour : MonoBehaviour
{
	public Transform mainHandTransform;
	public Transform offHandTransform;
	
	void Awake ()
	{
		if (Application.loadedLevelName == "0.6 - Shop") {
			animation["menuInitial"].wrapMode = WrapMode.Once;
			animation.Blend("menuInitial", 1, 0);
			// The coroutine stops at its first wait, so the layer set below is in place before the
			// loop is blended in.
			StartCoroutine(PlayLoop());
			animation["menuLoop"].layer = 2;
		} else {
			animation["idle"].wrapMode = WrapMode.Loop;
		}
		EquipDefaultWeapon();
	}
	
	System.Collections.IEnumerator PlayLoop ()
	{
		// Starts the 0.2 s crossfade 0.2 s before the intro ends, so the loop takes over just as
		// the intro finishes.
		yield return new WaitForSeconds(animation["menuInitial"].length - 0.2f);
		animation.Blend("menuLoop", 1, 0.2f);
	}

	public void EquipDefaultWeapon()
	{
		for (int i = 0 ; i < PlayerStats.weaponList.Length ; i++)
		{
			// Each matching hand is emptied and gets a fresh instance, reset under that hand; a
			// weapon equipped in both hands gets one instance per hand.
			if (PlayerStats.weaponList[i].weaponId == PlayerStats.mainHandWeapon)
			{
				foreach (Transform child in mainHandTransform) {
					if (child != mainHandTransform) {
						Destroy(child.gameObject);
					}
				}
				GameObject weapon = (GameObject)Instantiate(PlayerStats.weaponList[i].weaponPrefab, Vector3.zero, Quaternion.identity);
		        weapon.transform.parent = mainHandTransform;
		        weapon.transform.localScale = Vector3.one;
		        weapon.transform.localPosition = Vector3.zero;
		        weapon.transform.localEulerAngles = Vector3.zero;
			}
	        
			if (PlayerStats.weaponList[i].weaponId == PlayerStats.offHandWeapon)
			{
				foreach (Transform child in offHandTransform) {
					if (child != offHandTransform) {
						Destroy(child.gameObject);
					}
				}
		    	GameObject weapon = (GameObject)Instantiate(PlayerStats.weaponList[i].weaponPrefab, Vector3.zero, Quaternion.identity);
		        weapon.transform.parent = offHandTransform;
		        weapon.transform.localScale = Vector3.one;
		        weapon.transform.localPosition = Vector3.zero;
		        weapon.transform.localEulerAngles = Vector3.zero;
			}
		}
	}
}
