using UnityEngine;

/// <summary>
/// A plain serializable class, so it does not need to match the file's name.
/// </summary>
[System.Serializable]
public class Achievement {
	
	/* Above text body. */
	public bool unlocked;
	
	/* The body of the achievement. */
	public string text;
	
	/* The icon of the achievement. */
	public Texture2D icon;
	
	/* Point value*/
	public float points;
}
