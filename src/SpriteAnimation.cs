/*
 * Plays a sprite sheet of columns by lines cells by moving the material's texture offset. Start
 * turns fps into seconds per frame, scales the texture to one cell and launches RunTexture.
 * RunTexture shows the cells left to right from the top row down. When looping it then restarts
 * itself after a delay, and otherwise it hides the renderer.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimation : MonoBehaviour {
	
	//A bool to allow this to loop
	public bool loop;
	public bool hasLoopDelay;
	public bool randomDelay;
	public float loopDelay;
	
	//The fps is the time each change takes.
	public float fps;
	
	public int columns;
	public int lines;
	
	Renderer myRenderer;
	Texture2D textureSheet;
	
	float offsetX;
	float offsetXTotal;
	float offsetY;
	float offsetYTotal;
	
	int indexX;
	int indexY;
	
	// Use this for initialization
	void Start () {
		
		// From here on fps holds seconds per frame, so 10 becomes 0.1.
		fps = 1/fps;
		
		myRenderer = renderer;
		textureSheet = (Texture2D) myRenderer.material.mainTexture;
		
		indexY = lines - 1;
		
		offsetX = textureSheet.width / columns;
		offsetY = textureSheet.height / lines;
		
		myRenderer.material.mainTextureScale = new Vector2(1f / columns, 1f / lines);
		
		StartCoroutine(RunTexture(0));
	}
	
	public IEnumerator RunTexture(float time){
		
		yield return new WaitForSeconds(time);
		
		if(!myRenderer.enabled){
			myRenderer.enabled = true;
		}
		
		while(indexY >= 0){
			// Cell position as a UV fraction: width 512 over 4 columns gives 128, so column 2 is
			// 0.5.
			offsetXTotal = (indexX*offsetX)/textureSheet.width;
			offsetYTotal = (indexY*offsetY)/textureSheet.height;
			
			myRenderer.material.SetTextureOffset("_MainTex", new Vector2(offsetXTotal, offsetYTotal));
			
			indexX++;
			
			if(indexX >= columns){
				indexX = 0;
				indexY--;
			}
			
			yield return new WaitForSeconds(fps);
		}
		
		indexY = lines - 1;
		
		if(loop){
			if(hasLoopDelay){
				if(randomDelay){
					StartCoroutine(RunTexture(Random.Range(loopDelay*.5f, loopDelay*1.5f)));
				}else{
					StartCoroutine(RunTexture(loopDelay));
				}
			}else{
				StartCoroutine(RunTexture(fps));
			}
		}else{
			myRenderer.enabled = false;
		}
	}
}
