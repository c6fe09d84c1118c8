/*
 * Removes its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class MovieTexturePlay : MonoBehaviour {
    
	void Awake () {
		Destroy(gameObject);
	}
}
