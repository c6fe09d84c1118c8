/*
 * Sets up the player character in Awake. It points the main camera's follow script and the GUI
 * camera's interface at this object. It then adds the mover, animator, input, skill-targeting,
 * skill and weapon components and hands each one the references and inspector values it needs.
 * Because this happens in Awake, the added components receive their setters before their own Start
 * runs. KillingBlow ends the level when the character dies.
 */
using UnityEngine;

public class CharacterHandler : MonoBehaviour 
{
	private Transform myTransform;
	private Rigidbody myRigidbody;
	private Collider myCollider;
	private GameObject myGameObject;
	private CharacterMover charMover;
	private CharacterAnimator charAnimator;
	private CharacterInputController inputController;
	private CharacterSkillTargetingController skillController;
	private CharacterSkillHandler skillHandler;
	private CharacterWeaponHandler weaponHandler;
	private HealthHandler healthHandler;

	public float movementSpeed;
	public GameObject shadow;
	public GameObject skillAreaPrefab;
	public GameObject damageCollider;
	public GameObject damageColliderNew;
	public Transform torsoTransform;
	public Transform placeholderDamageFront;
	public Transform placeholderSpellHand;
	public AudioClip clipSkillOnCooldown;
	public Transform mainHandTransform;
	public Transform offHandTransform;
	
	private Vector3 moveDirection;
	
	// Use this for initialization
	void Awake () 
	{
		myTransform = transform;
		myRigidbody = rigidbody;
		myCollider = collider;
		
		healthHandler = GetComponent<HealthHandler>();
		
		// Requires a main camera that carries a CameraSmoothFollow, so the camera tracks this
		// character.
		Camera.main.GetComponent<CameraSmoothFollow>().TargetTransform = transform;
		
		GameObject.Find("GUICamera").GetComponent<InterfaceController>().healthHandler = healthHandler;
		
		myGameObject = gameObject;
		
		// AddComponent runs the new component's Awake immediately, but its Start only later. Each
		// reference is therefore fetched and configured in this Awake before the components start
		// using it.
		myGameObject.AddComponent<CharacterMover>();
		charMover = GetComponent<CharacterMover>();
		myGameObject.AddComponent<CharacterAnimator>();
		charAnimator = GetComponent<CharacterAnimator>();
		myGameObject.AddComponent<CharacterInputController>();
		inputController = GetComponent<CharacterInputController>();
		myGameObject.AddComponent<CharacterSkillTargetingController>();
		skillController = GetComponent<CharacterSkillTargetingController>();
		myGameObject.AddComponent<CharacterSkillHandler>();
		skillHandler = GetComponent<CharacterSkillHandler>();
		myGameObject.AddComponent<CharacterWeaponHandler>();
		weaponHandler = GetComponent<CharacterWeaponHandler>();
		
		// The mover needs all five values before its first FixedUpdate; CheckGround writes to
		// shadow and the rigidbody every physics step.
		charMover.MovementSpeed = movementSpeed;
		charMover.Shadow = shadow;
		charMover.InputControllerSet = inputController;
		charMover.MyTransform =  myTransform;
		charMover.MyRigidbody = myRigidbody;
		
		// The animator reads torsoTransform in its Start, so this assignment must stay in Awake.
		charAnimator.CharMover = charMover;
		charAnimator.TorsoTransform = torsoTransform;
		
		inputController.HealthHandlerSet = healthHandler;
		
		skillController.InputControllerSet = inputController;
		skillController.SkillHandlerSet = skillHandler;
		skillController.MyTransform = myTransform;
		
		skillHandler.MyTransform = transform;
		skillHandler.SkillAreaPrefab = skillAreaPrefab;
		skillHandler.DamageCollider = damageCollider;
		skillHandler.DamageColliderNew = damageColliderNew;
		skillHandler.PlaceholderDamageFront = placeholderDamageFront;
		skillHandler.PlaceholderSpellHand = placeholderSpellHand;
		skillHandler.ClipOnCooldown = clipSkillOnCooldown;
		// Looks up the GUI camera a second time; a scene without an object named GUICamera fails
		// here and at the earlier lookup.
		skillHandler.intController = GameObject.Find("GUICamera").GetComponent<InterfaceController>();
		inputController.SkillHandler = skillHandler;
		
		weaponHandler.MainHandTransform = mainHandTransform;
		weaponHandler.OffHandTransform = offHandTransform;
	}
	
	/// <summary>
	/// Plays the death clip first, then destroys the targeting, movement, physics body and
	/// collider. This stops further input, motion and collisions, while the animator keeps running.
	/// </summary>
	void KillingBlow()
	{
		charAnimator.PlayDeath();
		
		Destroy(skillController);
		Destroy(charMover);
		Destroy(myRigidbody);
		Destroy(myCollider);
		
		// Sets a global flag that the level has been lost before asking the level handler to
		// finish.
		MobileGlobal.levelLost = true;
		
		// The tutorial level's scripts object has a name of its own.
		GameObject levelScripts = GameObject.Find("RequiredScripts");
		// If neither object name is found, levelScripts stays null and the next line cannot reach
		// a LevelHandler.
		if(!levelScripts) levelScripts = GameObject.Find("Required-Scripts-Tutorial");
		levelScripts.GetComponent<LevelHandler>().FinishLevel();
	}
}
