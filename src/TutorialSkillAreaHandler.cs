/*
 * Wires together one skill area of the tutorial shop. Awake finds the child components, gives them
 * a back-reference and sets the scroll spacing. Start hides the item list, and ActivateArea later
 * shows it together with the status bar, or hides both after a short delay.
 */
using UnityEngine;
using System.Collections;

public class TutorialSkillAreaHandler : MonoBehaviour
{
	[HideInInspector]
	public TutorialSkillEquippedShop equippedItem;
	[HideInInspector]
	public TutorialSkillSelectedShop selectedItem;
	[HideInInspector]
	public TutorialSkillShopItens shopItemContainer;
	
	private TutorialSkillTypeSelector typeSelector;
	private HorizontalScrollableItem horItemScroll;
	
	[HideInInspector]
	public float objectDistance;
	
	[HideInInspector]
	public ScrollableObject scrollableObject;
	public int objectsVisible;
	
	public GameObject statusBar;
	
	/// <summary>
	/// Done in Awake so that the children hold areaHandler before any of their Start methods run.
	/// </summary>
	void Awake()
	{
		objectDistance = 0.9f;
		
		equippedItem = GetComponentInChildren(typeof(TutorialSkillEquippedShop)) as TutorialSkillEquippedShop;
		selectedItem = GetComponentInChildren(typeof(TutorialSkillSelectedShop)) as TutorialSkillSelectedShop;
		selectedItem.areaHandler = this;
		shopItemContainer = GetComponentInChildren(typeof(TutorialSkillShopItens)) as TutorialSkillShopItens;
		shopItemContainer.areaHandler = this;
		typeSelector = GetComponentInChildren(typeof(TutorialSkillTypeSelector)) as TutorialSkillTypeSelector;
		typeSelector.areaHandler = this;
		
		scrollableObject = GetComponentInChildren(typeof(ScrollableObject)) as ScrollableObject;
		// Rows are spaced 0.9 units apart, and the scroller uses the same spacing.
		scrollableObject.objectDistance = objectDistance;
	}
	
	// Use this for initialization
	void Start ()
	{
		shopItemContainer.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// This is an iterator, so it must be run with StartCoroutine; called directly, it does
	/// nothing.
	/// </summary>
	public IEnumerator ActivateArea(bool selected)
	{	
		if (selected)
		{
			shopItemContainer.gameObject.SetActiveRecursively(true);
			statusBar.SetActiveRecursively(true);
		}
		else
		{
			// Hiding waits 0.2 seconds, while showing happens at once.
			yield return new WaitForSeconds(0.2f);
			shopItemContainer.gameObject.SetActiveRecursively(false);
			statusBar.SetActiveRecursively(false);
		}
	}
}
