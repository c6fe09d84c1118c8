/*
 * A tutorial tab for one skill type. Taps count only at tutorial steps 2 and 9. Each counted tap
 * advances the tutorial, toggles the skill area open or closed, and points the main camera at this
 * type, or at 0 when closing.
 */
using UnityEngine;

public class TutorialSkillTypeSelector : MonoBehaviour {
	[HideInInspector]
	public TutorialSkillAreaHandler areaHandler;
	
	private bool selected = false;
	private int typeNumber;
	// Use this for initialization
	void Start () 
	{
		// The type number comes from a TutorialSkillEquippedShop on the parent, which must exist
		// when Start runs.
		typeNumber = transform.parent.GetComponent<TutorialSkillEquippedShop>().skillType;
	}
	
	void OnMouseDown()
	{
		if (TutorialGlobal.currentStep == 2 || TutorialGlobal.currentStep == 9){
			TutorialGlobal.tutorialSkillsHandler.GoToNextStep();
			selected = !selected;
		
			StartCoroutine( areaHandler.ActivateArea( selected ) );
		
			if( selected )
				Camera.main.SendMessage("ChangeTarget", typeNumber, SendMessageOptions.DontRequireReceiver);
			else
				Camera.main.SendMessage("ChangeTarget", 0, SendMessageOptions.DontRequireReceiver);
		}
	}
}
