/*
 * Swaps this object's material texture to alternativeTexture when clicked.
 */
using UnityEngine;

public class ButtonTextureChanger : MonoBehaviour
{
	
		public Texture2D alternativeTexture;
	
		void OnMouseDown()
		{
				renderer.material.mainTexture = alternativeTexture;
		}

}
