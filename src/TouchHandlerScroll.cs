using UnityEngine;

/// <summary>
/// Tells scrolling from tapping: movement past a threshold cancels the pending button press, and
/// movement is forwarded as scroll deltas.
/// </summary>
public class TouchHandlerScroll : MonoBehaviour 
{
	Camera guiCamera;
	GameObject targetObjectScroll;
	GameObject targetObject;
	bool buttonClick;
	Vector2 initialClickCancelPos;
	LayerMask layerScrollDetector;
	
	void Awake()
	{
		guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
		layerScrollDetector = 1 << LayerMask.NameToLayer("ScrollDetector");
	}
	
	void Update()
	{
		MobileController();
	}
	
	void MobileController()
	{
		for(int i=0; i<Input.touchCount; i++) //Loop through all touches registered
		{
			if(Input.GetTouch(i).phase == TouchPhase.Began) //Start new touch
			{
				Ray ray = guiCamera.ScreenPointToRay(Input.GetTouch(i).position); //Create a ray from the camera
				RaycastHit hit = new RaycastHit();  // Stores hit information
	
				// Only scroll detectors count here, so scrolling works even when a button child
				// covers the detector.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerScrollDetector)) //Potential activation with children
				{
					targetObjectScroll = hit.collider.gameObject; //Scroll detector that receives the scroll messages
				}
				
				ray = guiCamera.ScreenPointToRay(Input.GetTouch(i).position); //Create a ray from the camera, making a new one for objects that can be buttons too
				hit = new RaycastHit();  // Stores hit information
				
				// Any layer; this is the object that gets the click if the finger does not move
				// far.
				if(Physics.Raycast(ray, out hit, Mathf.Infinity)) //Potential activation internally doing the event calls
				{
					targetObject = hit.collider.gameObject;
					buttonClick = true;
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Moved) //If there is any movement
			{
				// Vector2.zero marks the anchor as unset, so it is taken at the first move rather
				// than at touch start.
				if(initialClickCancelPos == Vector2.zero) //No initialization has been done
				{
					initialClickCancelPos = Input.GetTouch(i).position; //Keep tabs at first point
				}
				float scrollDistanceCancel = (initialClickCancelPos - Input.GetTouch(i).position).sqrMagnitude;
				// Squared pixels: about 31.6 pixels of travel cancels the click.
				if(scrollDistanceCancel > 1000f) //Movement to cancel button activation
				{
					initialClickCancelPos = Vector2.zero;
					buttonClick = false;
				}
				if(targetObjectScroll != null)
				{
					// Axes swapped and negated, so a vertical swipe arrives as the x component of
					// the scroll.
					targetObjectScroll.SendMessage("OnScroll", new Vector2(-Input.GetTouch(i).deltaPosition.y, -Input.GetTouch(i).deltaPosition.x), SendMessageOptions.DontRequireReceiver);
				}
			}
			if(Input.GetTouch(i).phase == TouchPhase.Ended) //Ends the touch
			{
				//Trigger button
				if(buttonClick)
				{
					targetObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
				//Reset the values for targets
				buttonClick = false;
				initialClickCancelPos = Vector2.zero;
				targetObject = null;
				targetObjectScroll = null;
			}
		}
	}
}
