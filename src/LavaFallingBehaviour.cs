/*
 * Scrolls the main texture vertically, lowering its offset by 0.5 each second.
 */
using UnityEngine;

public class LavaFallingBehaviour : MonoBehaviour {
	
	Renderer myRenderer;
	float offset = 0;
	
	void Start () {
		myRenderer = renderer;
	}
	
	void Update () {
		
		offset -= Time.deltaTime * 0.5f;
		
		
		myRenderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
	}
}
