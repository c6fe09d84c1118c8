/*
 * Fills a tutorial shop row with one icon for each distinct skill id of the given itemType. For
 * each id it shows the highest-spellLevel bought entry, or the entry itself when no bought entry
 * ranks higher. It destroys old children, builds and de-duplicates the list, then instantiates a
 * prefab for each skill spaced along x. Start then tells the scroller how many items lie beyond
 * the visible ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialSkillShopItens : MonoBehaviour 
{
	public string itemType;
	
	[HideInInspector]
	public TutorialSkillAreaHandler areaHandler;
	[HideInInspector]
	public int totalItens;
	
	private GameObject itemPrefab;
	private List<SkillTemplate> possibleItens;
	private Transform myTransform;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		
		// The prefab must exist under a Resources folder with this name and carry a
		// TutorialSkillShopItemBehaviour.
		itemPrefab = (GameObject) Resources.Load( "tutorialSkillItemPrefab" );
		
		PopulateItens();
		
		// Gives the scroll range: 7 items with 4 visible leaves 3 steps.
		areaHandler.scrollableObject.totalItens = totalItens - areaHandler.objectsVisible;
	}
	
	public void PopulateItens()
	{
		foreach( Transform child in transform )
		{
			// Destroy takes effect at the end of the frame, so the old children vanish only after
			// this call returns.
			if( child != transform )
				Destroy( child.gameObject );
		}
		
		possibleItens = new List<SkillTemplate>();
		for( int c = 0; c < PlayerStats.skillList.Length; c++ )
		{
			if( PlayerStats.skillList[c].skillType == itemType )
			{
				int position = c;
				// Replaces the entry with any bought entry of the same id that has a higher
				// spellLevel. For A level 1, A level 2 bought and A level 3 not bought, the level
				// 2 entry is chosen.
				for( int d = 0; d < PlayerStats.skillList.Length; d++ )
				{
					if( PlayerStats.skillList[c].id == PlayerStats.skillList[d].id && PlayerStats.skillList[d].bought && PlayerStats.skillList[d].spellLevel > PlayerStats.skillList[position].spellLevel )
						position = d;
				}
				
				possibleItens.Add( PlayerStats.skillList[ position ] );
			}
		}
		
		// Keeps the first entry of each id and removes later ones. The e-- revisits the index that
		// a removal shifted down: ids A,B,A,A become A,B.
		for( int d = 0; d < possibleItens.Count; d++ )
		{
			string idAux = possibleItens[d].id;
			for( int e = d + 1; e < possibleItens.Count; e++ )
			{
				if( possibleItens[e].id == idAux )
				{
					possibleItens.RemoveAt(e);
					e--;
				}
			}
		}
		
		totalItens = possibleItens.Count;
		
		for( int c = 0; c < possibleItens.Count; c++ )
		{
			GameObject item = (GameObject) Instantiate( itemPrefab );
			TutorialSkillShopItemBehaviour itemBehaviour = item.GetComponent<TutorialSkillShopItemBehaviour>();
			
			itemBehaviour.levelRequired = possibleItens[c].levelRequired;
			
			// Recovers the skillList index with ==; when several entries match, the last one wins.
			for(int r = 0; r < PlayerStats.skillList.Length; r++)
			{
				if( PlayerStats.skillList[r] == possibleItens[c] )
					itemBehaviour.itemNumber = r;
			}
			
			itemBehaviour.areaHandler = areaHandler;
			
			item.transform.parent = myTransform;
			
			// Item c sits at c times objectDistance along x and is turned 180 degrees about y.
			item.transform.localPosition = new Vector3( areaHandler.objectDistance * c, 0, 0 );
			item.transform.localEulerAngles = new Vector3( 0, 180, 0 );
			item.transform.localScale = Vector3.one;
		}
	}
}
