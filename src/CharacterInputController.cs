using UnityEngine;

/// <summary>
/// Reads touches each frame: one finger drives the movement pad, others press GUI buttons, fire
/// skills or drink a potion.
/// </summary>
public class CharacterInputController : MonoBehaviour
{
	Camera guiCamera;
	Transform movementPad; //Transforms read
	public int DragIndex {get{return dragIndex;}}
	int dragIndex;
	public int SelectionFinger {get{return selectionFinger;}}
	int selectionFinger;
	Vector3 initialPadPos;
	public bool MobilePlayer {get{return mobilePlayer;}}
	bool mobilePlayer;
	Vector3 movementDirection;
	public float movementDirectionX {get{return movementDirection.x;}}
	public float movementDirectionY {get{return movementDirection.y;}}
	
	LayerMask layerGUI; //Layers in use
	
	InterfaceController intController; //Scripts read
	public CharacterSkillHandler SkillHandler {set{skillHandler = value;}}
	CharacterSkillHandler skillHandler;
	public HealthHandler HealthHandlerSet{set{healthHandler = value;}}
	HealthHandler healthHandler;
		
	void Start()
	{
		guiCamera =	GameObject.Find("GUICamera").GetComponent<Camera>();
		// Bit mask with only the GUI layer set, so raycasts ignore world geometry.
		layerGUI = 1 << LayerMask.NameToLayer("GUILayer"); //Inerface elements
		mobilePlayer = true;
		intController = guiCamera.gameObject.GetComponent<InterfaceController>();
		movementPad = intController.movementPad.transform;
		initialPadPos = movementPad.position;
		// -1 means no finger; finger ids from the touch system are never negative.
		selectionFinger = -1;
		dragIndex = -1;
	}
	
	void Update()
	{
		//Mobile movement and potion orders
		MobileController();
	}
	
	void MobileController()
	{
		for(byte bTouch = 0; bTouch < Input.touchCount; bTouch++) //Check every finger touching the screen
		{
			Touch touch = Input.touches[bTouch];
			// The finger that owns the pad drag is handled by the Moved and Ended branches below
			// instead.
			if(dragIndex != touch.fingerId) //No dragging
			{
				string touchTag = string.Empty;
				string touchName = string.Empty;
				
				// A touch that begins on the pad limit claims the drag, so only one finger steers
				// at a time.
				if (touch.phase == TouchPhase.Began) //Started to touch the screen. If beginning of a drag, define dragging parameters
				{
					Ray ray = guiCamera.ScreenPointToRay(touch.position); //Ray for interface buttons
					RaycastHit hit = new RaycastHit();
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerGUI)) //GUI elements, like movement pad and menu buttons
					{
						touchTag = hit.collider.tag;
						touchName = hit.collider.name;
						if(!MobileGlobal.pausedGame && touchTag == "PadLimit") //Drag for character movement
						{
							dragIndex = touch.fingerId; //Points to drag character by finger
							// Only direction matters. A hit 3 units right of the pad origin
							// normalizes to (1,0,0) and the pad sits 2 units out, the same as for
							// a hit 0.5 units out.
							movementDirection = new Vector3( //Calculate the 8 character directions using the delta between the image's origin and the touch point
								hit.point.x,
								hit.point.y,
								movementPad.position.z
							) - initialPadPos;
							movementDirection.Normalize(); //Keep vector only for direction
							movementPad.position = movementDirection * 2 + initialPadPos; //Move movement pad to that direction by multiplying the vector
						}
						if(touchTag == "Button") //Button
						{
							hit.collider.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver); //Sends OnMouseDown message to the button
						}
					}
				}
				// Held fingers re-read the button under them, so skill buttons keep firing each
				// frame while held.
				if (touch.phase == TouchPhase.Stationary) //Finger held still on the screen
				{
					Ray ray = guiCamera.ScreenPointToRay(touch.position); //Ray for interface buttons
					RaycastHit hit = new RaycastHit();
					if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerGUI)) //GUI elements, like movement pad and menu buttons
					{
						touchTag = hit.collider.tag;
						touchName = hit.collider.name;
					}
				}
				if(!MobileGlobal.pausedGame) //Skill orders could be sent and cleared of motion
				{
					if(touchName == "Skill1" && skillHandler.skillTemplates[0] != null) //First skill button selected
					{	
						StartCoroutine(skillHandler.skillTemplates[0].Spell());
					}
					if(touchName == "Skill2" && skillHandler.skillTemplates[1] != null) //Second skill button selected
					{	
						StartCoroutine(skillHandler.skillTemplates[1].Spell());
					}
					if(touchName == "Skill3" && skillHandler.skillTemplates[2] != null) //Third skill button selected
					{	
						StartCoroutine(skillHandler.skillTemplates[2].Spell());
					}
					if(touchName == "Skill4" && skillHandler.skillTemplates[3] != null) //Fourth skill button selected
					{	
						StartCoroutine(skillHandler.skillTemplates[3].Spell());
					}
					// Excluding Stationary makes a held finger drink only once, and full health or
					// no stock consumes nothing.
					if(touchName == "Potion" && touch.phase != TouchPhase.Stationary && MobileStats.potions > 0 && healthHandler.health < healthHandler.maxHealth) //Potion use
					{
						//Decrease potion stock
						MobileStats.potions--;
						
						//Increase health
						healthHandler.RecoverHealth(healthHandler.maxHealth * 0.5f);
						
						SoundManager.PlaySound(SoundManager.clipGenericPotion, transform);
					}
					// Any touch not on the screen collider is marked as a button finger so skill
					// targeting ignores it.
					if(touchName != "ScreenCollider")
					{
						selectionFinger = touch.fingerId; //TouchSkillTarget affected
					}
					else
					{
						selectionFinger = -1;
					}
				}
			}
			else if (touch.phase == TouchPhase.Moved && !MobileGlobal.levelEnded) //Character movement drag direction
			{
				Ray ray = guiCamera.ScreenPointToRay(touch.position); //Ray for with the pad
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerGUI)) //GUI elements, like movement pad
				{
					movementDirection = new Vector3( //New calculated direction as the finger moves
						hit.point.x,
						hit.point.y,
						movementPad.position.z
					) - initialPadPos;
					movementDirection.Normalize();
					movementPad.position = movementDirection * 2 + initialPadPos;
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || MobileGlobal.levelEnded) //Move ended
			{
				dragIndex = -1; //Reset pointing values
				movementPad.position = initialPadPos;
				movementDirection = Vector3.zero;
			}
		}
	}
}
