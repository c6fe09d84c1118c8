/*
 * Moves or rotates targetTransform smoothly toward a goal that OnScroll offsets and other scripts
 * may set directly. When hasLimit is set, each Update clamps the goal position to a range sized
 * from the item counts, then eases the transform toward it. Start must capture the initial pose
 * first, because the range is measured from it.
 */
using UnityEngine;

public class ScrollableObject : MonoBehaviour {
	
	public float 	sensitivity;
	
	public bool 	verticalScroll;
	
	public bool		horizontalScroll;
	
	public bool		rotationXScroll;
	
	public bool		rotationYScroll;
	
	public bool		hasLimit;
	
	public Transform targetTransform;
	
	/// <summary>
	/// Other scripts supply the item count, visible count and spacing, which together size the
	/// scroll range in Update.
	/// </summary>
	[HideInInspector]
	public int 		totalItens;
	
	[HideInInspector]
	public int 		objectsVisible;
	
	[HideInInspector]
	public float	objectDistance;
	
	[HideInInspector]
	public float	maxYPosition;
	
	[HideInInspector]
	public float	maxXPosition;
	
	[HideInInspector]
	public float	minYPosition;
	
	[HideInInspector]
	public float	minXPosition;
	
	private Vector3	initialPosition;
	
	[HideInInspector]
	public Vector3	targetPosition;
	
	private Vector3 initialEulerAngles;
	
	private Vector3	targetEulerAngles;
	
	/// <summary>
	/// This field holds the eased rotation that is written to the transform each frame; the
	/// transform's angles are not read back.
	/// </summary>
	private Vector3 tempEulerAngles;
	
	private float	totalSize;
	
	void Start () {
		if(verticalScroll || horizontalScroll){
			initialPosition = targetTransform.position;
			targetPosition = initialPosition;
		}
		
		if(rotationXScroll || rotationYScroll) {
			initialEulerAngles = targetTransform.eulerAngles;
			targetEulerAngles = initialEulerAngles;
			tempEulerAngles = initialEulerAngles;
		}
	}
	
	void Update () {
		if(hasLimit){
			
			float objScale = 0f;
			
			if(horizontalScroll){
				objScale = targetTransform.localScale.x;
			}
			else if(verticalScroll){
				objScale = targetTransform.localScale.y;
			}
			
			if(totalItens > objectsVisible){
				// Only the items beyond one screen need scrolling: 10 items, 4 visible, scale 1
				// and spacing 2 give 12 units.
				totalSize = ((totalItens-objectsVisible)*objScale*objectDistance);
			}
			else{
				totalSize = 0f;
			}
			
			// X may move up to totalSize left of the start, and Y up to totalSize above it.
			minXPosition = initialPosition.x - totalSize;
			maxXPosition = initialPosition.x;
        	minYPosition = initialPosition.y;
	        maxYPosition = initialPosition.y + totalSize;
			
			if(targetPosition.x < minXPosition) {
				targetPosition.x = minXPosition;
			}
			
			if(targetPosition.x > maxXPosition) {
				targetPosition.x = maxXPosition;
			}
			
			if(targetPosition.y < minYPosition) {
				targetPosition.y = minYPosition;
			}
			
			if(targetPosition.y > maxYPosition) {
				targetPosition.y = maxYPosition;
			}
			
		}
		
		if(verticalScroll || horizontalScroll) {
			// A factor of 0.1 closes a tenth of the remaining gap each frame, so the motion slows
			// near the goal and depends on frame rate.
			targetTransform.position = Vector3.Lerp(targetTransform.position, targetPosition, 0.1f);
		}
		
		if(rotationXScroll || rotationYScroll) {
			tempEulerAngles = Vector3.Lerp(tempEulerAngles, targetEulerAngles, 0.1f);
			targetTransform.eulerAngles = tempEulerAngles;
		}
	}
	
	void OnScroll( Vector2 offsetPositions ) {
		// The axes cross over: the offset's x drives vertical position and its y drives horizontal
		// position, both negated. Rotation uses x for X and y for Y.
		offsetPositions *= sensitivity;
		
		if(rotationXScroll || rotationYScroll){
			if( rotationXScroll ) {
				targetEulerAngles.x += offsetPositions.x;
			}
			if( rotationYScroll ) {
				targetEulerAngles.y += offsetPositions.y;
			}
		}
		
		if(verticalScroll || horizontalScroll){
			if( verticalScroll ) {
				targetPosition.y += -offsetPositions.x;
			}
			
			if( horizontalScroll ) {
				targetPosition.x += -offsetPositions.y;
			}
		}
	}
}
