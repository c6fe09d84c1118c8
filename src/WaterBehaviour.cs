using UnityEngine;

public class WaterBehaviour : MonoBehaviour {

	Renderer myRenderer;
	float offset;
	
	// Use this for initialization
	void Start () 
	{
		myRenderer = renderer;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Scaled by frame time so the texture scrolls 0.06 UV units per second at any frame rate,
		// e.g. 0.001 per frame at 60 fps.
		offset = Time.deltaTime * 0.06f;
		myRenderer.material.mainTextureOffset += new Vector2(offset, offset);
	}
}
