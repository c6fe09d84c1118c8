/*
 * Builds the scrollable list of shop rows for the current skill area. Start maps
 * SkillShopGlobal.currentArea to a skillType string and calls PopulateItens. PopulateItens is
 * called again after every purchase, equip or upgrade: it destroys the existing rows and picks one
 * entry per skill id that is not currently equipped, choosing the highest bought level. It then
 * tells the area's ScrollableObject how many rows there are and instantiates a SkillShopItem for
 * each.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillShopPopulator : MonoBehaviour 
{	
	public float objectDistance;
	public int objectsVisible;
	
	private string itemType;
	private int totalItens;
	private GameObject itemPrefab;
	private List<SkillTemplate> possibleItens;
	private Transform myTransform;
	
	[HideInInspector]
	public SkillShopAreaHandler areaHandler;
	
	void Start () 
	{
		myTransform = transform;
		
		itemPrefab = (GameObject) Resources.Load("Skill-Item");
		
		// An area number outside 1 to 4 leaves itemType null, so the type filter below compares
		// skillType against null.
		switch(SkillShopGlobal.currentArea)
		{
			case 1: //Basic Attack list
				itemType = "basic";
			break;
			
			case 2: //Support Skill list
				itemType = "support";
			break;
			
			case 3: //Advanced Skill list
				itemType = "advanced";
			break;
			
			case 4: //Ultimate Skill list
				itemType = "ultimate";
			break;
		}
		
		PopulateItens();
		// Sets the count on the ScrollableObject found under this object's parent, in addition to
		// the one PopulateItens already set through areaHandler.
		myTransform.parent.GetComponentInChildren<ScrollableObject>().totalItens = totalItens;
	}
	
	public void PopulateItens()
	{
		// Destroy takes effect at the end of the frame, so the old rows still exist while the new
		// ones are created below.
		foreach(Transform child in transform)
		{
			if(child != transform)
				Destroy(child.gameObject);
		}
		
		possibleItens = new List<SkillTemplate>();
		
		for(int i=0; i<PlayerStats.skillList.Length; i++)
		{
			if(
				PlayerStats.skillList[i].skillType == itemType && 
				PlayerStats.skillList[i].id != PlayerStats.skillBasicName &&
				PlayerStats.skillList[i].id != PlayerStats.skillSupportName &&
				PlayerStats.skillList[i].id != PlayerStats.skillAdvancedName &&
				PlayerStats.skillList[i].id != PlayerStats.skillUltimateName
				)
			{
				// Starts from entry i itself and moves to any bought entry with the same id and a
				// higher spellLevel. If no level is bought, entry i is shown.
				int lastLevel = i;
					
				// Example: one id at indices 5, 6 and 7 with levels 1 to 3, where 5 and 6 are
				// bought. Passes for i=5 and i=6 both pick 6, and i=7 keeps 7, giving [6, 6, 7]
				// before duplicates are removed.
				for(int j=0; j<PlayerStats.skillList.Length; j++)
				{
					if(PlayerStats.skillList[i].id == PlayerStats.skillList[j].id && PlayerStats.skillList[j].bought && PlayerStats.skillList[j].spellLevel > PlayerStats.skillList[lastLevel].spellLevel)
					{
						lastLevel = j;
					}
				}
				
				possibleItens.Add(PlayerStats.skillList[lastLevel]);
			}
		}
		
		// Keeps the first entry for each id and removes later ones. In the example above, only
		// index 6 remains.
		for(int i=0; i<possibleItens.Count; i++)
		{
			string skillId = possibleItens[i].id;
			
			for(int j=i+1; j<possibleItens.Count; j++)
			{
				if(possibleItens[j].id == skillId)
				{
					possibleItens.RemoveAt(j);
					// Steps back after a removal so the element that slid into position j is still
					// checked.
					j--;
				}
			}
		}
		
		totalItens = possibleItens.Count;
		
		areaHandler.scrollableObject.totalItens = totalItens;
		areaHandler.scrollableObject.objectsVisible = objectsVisible;
		// The scroller gets the spacing as a positive value, while rows are placed below with the
		// signed value. For example, -2 places rows at y 0, -2 and -4, and the scroller uses 2.
		areaHandler.scrollableObject.objectDistance = Mathf.Abs(objectDistance);
		
		for(int i=0; i<possibleItens.Count; i++)
		{
			GameObject item = (GameObject)Instantiate(itemPrefab);
			SkillShopItem skillItem = item.GetComponent<SkillShopItem>();
			
			// Recovers the skillList index of the chosen entry; the last index that compares equal
			// is used.
			for(int j=0; j<PlayerStats.skillList.Length; j++)
			{
				if(PlayerStats.skillList[j] == possibleItens[i])
				{
					skillItem.itemNumber = j;
				}
			}
			
			skillItem.areaHandler = areaHandler;
			
			item.transform.parent = myTransform;
			item.transform.localPosition = new Vector3(0, objectDistance * i, 0);
			item.transform.localEulerAngles = Vector3.zero;
			item.transform.localScale = Vector3.one;
		}
	}
}
