using UnityEngine;

/// <summary>
/// Sends OnMouseDown to any collider under a finger when it lifts, on every layer.
/// </summary>
public class TouchHandlerBasic : MonoBehaviour 
{
	Camera guiCamera;
	
	void Awake()
	{
		guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
	}
	
	void Update()
	{
		for(int i=0; i<Input.touchCount; i++) //Loop through all touches registered
		{
			if(Input.GetTouch(i).phase == TouchPhase.Ended) //Only touches being released
			{
				Ray ray = guiCamera.ScreenPointToRay(Input.GetTouch(i).position); //Create a ray from the camera
				RaycastHit hit = new RaycastHit();  // Stores hit information
	
				if(Physics.Raycast(ray, out hit, Mathf.Infinity)) //Something was touched
				{
					hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
