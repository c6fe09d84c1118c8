using UnityEngine;

/* Ensures Menu Music goes between scenes, similar to AboveAll. */
public class MenuMusicBehaviour : MonoBehaviour {

	void Awake () {
	   // DontDestroyOnLoad keeps this object and its children alive when a new scene loads.
	   DontDestroyOnLoad(gameObject);
	}
}
