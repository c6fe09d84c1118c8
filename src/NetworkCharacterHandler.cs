/*
 * Builds a networked character. Awake adds the mover, animator, input, targeting and skill
 * components and wires them to each other and to the Inspector values. OnNetworkInstantiate then
 * splits the owner from remote copies, and KillingBlow ends the level on death.
 */
using UnityEngine;

public class NetworkCharacterHandler : MonoBehaviour
{
	public float movementSpeed;
	public GameObject shadow;
	public GameObject skillAreaPrefab;
	public GameObject damageCollider;
	public Transform torsoTransform;
	public Transform placeholderDamageFront;
	public Transform placeholderSpellHand;
	public AudioClip clipSkillOnCooldown;
	
	private Transform myTransform;
	private Rigidbody myRigidbody;
	private Collider myCollider;
	private GameObject myGameObject;
	
	private CharacterMover charMover;
	private NetworkCharacterAnimator charAnimator;
	private CharacterInputController inputController;
	private CharacterSkillTargetingController skillController;
	private CharacterSkillHandler skillHandler;
	
	private Vector3 moveDirection;
	
	/// <summary>
	/// Wiring happens in Awake so the added components have their references before their own Start
	/// runs, which reads values such as the skill area prefab and the torso transform.
	/// </summary>
	private void Awake() {
		myTransform = transform;
		myRigidbody = rigidbody;
		myCollider = collider;
		myGameObject = gameObject;
		
		charMover = myGameObject.AddComponent<CharacterMover>();
		charAnimator = myGameObject.AddComponent<NetworkCharacterAnimator>();
		inputController = myGameObject.AddComponent<CharacterInputController>();
		skillController = myGameObject.AddComponent<CharacterSkillTargetingController>();
		skillHandler = myGameObject.AddComponent<CharacterSkillHandler>();
		
		charMover.MovementSpeed = movementSpeed;
		charMover.Shadow = shadow;
		charMover.InputControllerSet = inputController;
		charMover.MyTransform = myTransform;
		charMover.MyRigidbody = myRigidbody;
		
		charAnimator.CharMover = charMover;
		charAnimator.TorsoTransform = torsoTransform;
		
		inputController.HealthHandlerSet = GetComponent<HealthHandler>();
		inputController.SkillHandler = skillHandler;
		skillController.InputControllerSet = inputController;
		skillController.SkillHandlerSet = skillHandler;
		skillController.MyTransform = myTransform;
		
		skillHandler.MyTransform = myTransform;
		skillHandler.SkillAreaPrefab = skillAreaPrefab;
		skillHandler.DamageCollider = damageCollider;
		skillHandler.PlaceholderDamageFront = placeholderDamageFront;
		skillHandler.PlaceholderSpellHand = placeholderSpellHand;
		skillHandler.ClipOnCooldown = clipSkillOnCooldown;	
		// Needs a scene object named GUICamera that carries an InterfaceController.
		skillHandler.intController = GameObject.Find("GUICamera").GetComponent<InterfaceController>();
	}
	
	/// <summary>
	/// The death animation plays before the mover, physics body, collider and targeting are
	/// removed; input and the skill handler stay.
	/// </summary>
	private void KillingBlow() {
		charAnimator.PlayDeath();
		Destroy(charMover);
		Destroy(myRigidbody);
		Destroy(myCollider);
		Destroy(skillController);
		
		MobileGlobal.levelLost = true;
		GameObject.Find("RequiredScripts").GetComponent<LevelHandler>().FinishLevel();
	}
	
	public void OnNetworkInstantiate(NetworkMessageInfo info) {
		// The owner's copy is moved locally, so the interpolation and animation-sync readers are
		// turned off, and the camera and health display follow it.
		if (networkView.isMine) {
			Camera.main.GetComponent<CameraSmoothFollow>().TargetTransform = myTransform;
			skillHandler.intController.healthHandler = GetComponent<HealthHandler>();
			myGameObject.GetComponent<NetworkInterpolatedTransform>().enabled = false;
			myGameObject.GetComponent<NetworkAnimationSync>().enabled = false;
		}
		else {
			// A remote copy takes position and animation from the network and keeps only the skill
			// handler of the added components; this handler removes itself last.
			name += "Remote";
			myGameObject.GetComponent<NetworkInterpolatedTransform>().enabled = true;
			myGameObject.GetComponent<NetworkAnimationSync>().enabled = true;
			
			Destroy(charMover);
			Destroy(charAnimator);
			Destroy(inputController);
			Destroy(skillController);
			Destroy(this);
		}
	}
}
