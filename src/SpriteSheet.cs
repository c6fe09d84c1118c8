using UnityEngine;
using System.Collections;

public class SpriteSheet : MonoBehaviour {
	
	//A bool to allow this to loop
	public bool loop;
	//This is the array of sprite animations that stores the images to animate
	public Texture2D[] textures;
	
	//this is the array counter
	private int index;
	
	//The fps is the time each change takes.
	public float fps;
	
	
	Renderer myRenderer;
	
	// Use this for initialization
	void Start () {
		
		// Converts frames per second into seconds per frame, in place, once.
		fps = 1/fps;
		
		myRenderer = renderer;
		
		
		StartCoroutine(RunTexture(fps));
	}
	
	public IEnumerator RunTexture(float time){
		
		yield return new WaitForSeconds(time);
		
		// index is incremented before use, so the first swap shows textures[1]. textures[0] comes
		// only after the wrap.
		index++;
		if(index>=textures.Length){
			index = 0;
		}
		
		myRenderer.material.mainTexture = textures[index];
		
		// Without loop only one swap happens, after one frame's time.
		if(loop){
			StartCoroutine(RunTexture(fps));
		}
	}
}
