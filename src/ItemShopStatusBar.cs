/*
 * Shows the player's level, gold and diamonds. The level is set once in Awake, while gold and
 * diamonds are read again every frame so purchases show at once.
 */
using UnityEngine;

public class ItemShopStatusBar : MonoBehaviour
{
	public TextMesh levelText;
	public TextMesh goldText;
	public TextMesh diamondText;
		
	void Awake ()
	{
		levelText.text = PlayerStats.playerLevel.ToString ();
	}
			
	void Update ()
	{
		goldText.text = PlayerStats.gold.ToString ();
		diamondText.text = PlayerStats.diamond.ToString ();
	}
}
