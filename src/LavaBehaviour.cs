/*
 * Scrolls the material's main texture diagonally, raising both offsets by 0.03 each second.
 */
using UnityEngine;

public class LavaBehaviour : MonoBehaviour {
	
	Renderer myRenderer;
	float offset = 0;
	
	void Start () {
		myRenderer = renderer;
	}
	
	void Update () {
		offset += Time.deltaTime * 0.03f;
		myRenderer.material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
	}
}
