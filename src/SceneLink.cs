/*
 * Opens the link URL through Application.OpenURL when the object is clicked.
 */
using UnityEngine;

public class SceneLink : MonoBehaviour {
	
	public string link;
	
	void OnMouseDown () {
		Application.OpenURL(link);
	}
}
