using UnityEngine;

/// <summary>
/// Casts the selected skill at a tapped ground point within the skill's range.
/// </summary>
public class CharacterSkillTargetingController : MonoBehaviour
{
	Camera mainCamera; //Camera usage
	CharacterInputController inputController; //Scripts read
	public CharacterInputController InputControllerSet {set{inputController = value;}}
	LayerMask layerTargetGround; //Layers in use
	Transform myTransform; //Transforms read
	public Transform MyTransform {set{myTransform = value;}}
	CharacterSkillHandler skillHandler;
	public CharacterSkillHandler SkillHandlerSet{set{skillHandler = value;}}
		
	void Awake()
	{
		mainCamera = Camera.main;
		layerTargetGround = 1 << LayerMask.NameToLayer("TargetGround"); //Target selection
	}
	
	void Update()
	{
		if(!MobileGlobal.pausedGame)
		{
			MobileController();
		}
	}
	
	void MobileController()
	{
		// A negative skill number means no skill awaits a target.
		if(PlayerStats.selectedSkillNumber >= 0) //Check if there is a skill active for target selection
		{
			for(byte bTouch = 0; bTouch < Input.touchCount; bTouch++) //Check every finger touching the screen
			{
				Touch touch = Input.touches[bTouch];
				// Skips fingers already used for the pad or for buttons, so one tap never both
				// presses a button and picks a target.
				if(inputController.DragIndex != touch.fingerId && inputController.SelectionFinger != touch.fingerId) //Not movement drag or button selection
				{
					if (touch.phase == TouchPhase.Began) //First touch
					{
						Ray ray = mainCamera.ScreenPointToRay(touch.position); //Ray for ground
						RaycastHit hit = new RaycastHit();
						if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerTargetGround)) //Ground
						{
							// Comparing squared values avoids a square root; range 5 accepts
							// squared distances below 25.
							float distance = (hit.point - myTransform.position).sqrMagnitude; //Squared distance from the character to the target point
							if(distance < PlayerStats.selectedSkillRange * PlayerStats.selectedSkillRange) //Valid depending on range
							{
								//Apply skill with target using the skill handler and the skill number selected
								StartCoroutine(skillHandler.skillTemplates[PlayerStats.selectedSkillNumber].SpellCast(hit.point));
							}
						}
					}
				}
			}
		}
	}
}
