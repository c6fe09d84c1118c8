/*
 * Moves the character with a physics rigidbody. Each physics step it checks the ground through a
 * child GroundChecker. Only when grounded does it read the input direction and push the velocity
 * toward that direction times the speed. In every step it spins the body toward the movement
 * direction. The Moving and Falling flags it exposes feed the animator's choice of clip. Its
 * references are set from outside before the first FixedUpdate.
 */
using UnityEngine;

public class CharacterMover : MonoBehaviour
{
	private Vector3 movementDirection;
	private CharacterInputController inputController;
	private bool moving = false;
	private bool falling = false;
	private GameObject shadow;
	
	private float movementSpeed;
	private float turningSmoothing = .3f; // the smaller the slower;

	private Transform myTransform;
	protected Rigidbody myRigidbody;
	
	//--------Mover
	private GroundChecker groundChecker;

	public CharacterInputController InputControllerSet
	{
		set { inputController = value; }
	}
	public bool Moving
	{
		get { return moving; }
	}
	public bool Falling
	{
		get { return falling; }
	}
	public GameObject Shadow
	{
		set { shadow = value; }
	}
	public float MovementSpeed
	{
		get { return movementSpeed; }
		set { movementSpeed = value; }
	}
	public Transform MyTransform
	{
		set { myTransform = value; }
	}
	public Rigidbody MyRigidbody
	{
		set { myRigidbody = value; }
	}
	
	void Awake()
	{
		// The GroundChecker must be on this object or one of its children, because CheckGround
		// reads it every step.
		groundChecker = GetComponentInChildren<GroundChecker>();
		movementDirection = Vector3.zero;
	}

	protected virtual void FixedUpdate()
	{
		// When the level has finished, the character stops steering and reports that it is not
		// moving.
		if( !MobileGlobal.levelFinished )
		{
			// Input is only read while grounded. In the air, the last direction and the moving
			// flag carry over.
			if( CheckGround() ) // if player is on ground
			{
				movementDirection.x = inputController.movementDirectionX;
				movementDirection.z = inputController.movementDirectionY;
				
				// The stick axes map onto x and z, so a ground direction of (1,0,0) at speed 5
				// targets (5,0,0).
				Vector3 targetVelocity = movementDirection * movementSpeed;
				
				// Apply a force that attempts to reach our target velocity
				myRigidbody.AddForce (targetVelocity - myRigidbody.velocity);
				
				if( movementDirection == Vector3.zero )
					moving = false;
				else
					moving = true;
			}
			
			// While idle, the direction is set to the current facing, so the angle below is zero
			// and the turning stops.
			if( !moving )
				movementDirection = myTransform.forward;
				
			float signedAngle = MobileGlobal.AngleAroundAxis(myTransform.forward, movementDirection, Vector3.up);
			// The spin about the vertical axis scales with the signed angle still to turn, so a
			// larger gap turns faster and the turn eases out as the body aligns.
			myRigidbody.angularVelocity = Vector3.up * signedAngle * turningSmoothing;
		}
		else
			moving = false;
	}
	
	// 004 - Controle do chao
	protected bool CheckGround()
	{
		// On ground, a drag of 2 damps sliding and the shadow shows. In the air, drag drops to 0
		// and the shadow hides.
		if( groundChecker.grounded )
		{
			shadow.active = true;
			myRigidbody.drag = 2f;
			falling = false;
			
			return true;
		}
		else 
		{
			shadow.active = false;
			myRigidbody.drag = 0f;
			falling = true;
			
			return false;
		}
	}
}
