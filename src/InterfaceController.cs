using UnityEngine;
using System.Collections;

/* This controls the interface setup by default, enemies counters and such stuff.
 * It will pass values to interfaces to make the cooldowns work, as well as skill icons. */
public class InterfaceController : MonoBehaviour {
	
	/* This is only to be used while controlling the interface counters, displays, etc.
	 * on boss levels. */
	public bool bossLevel;
	
	/* These are here to set directly everything in their respective positions. They are
	 * referenced by the camera itself and anchored to it.
	 */
	public Transform charGuiContainer;
	public Transform padGuiContainer;
	public Transform skillGuiContainer;
	public Transform pauseGuiContainer;
	public Transform potionContainer;
	public Transform enemiesContainer;
	
	/* Cooldown and skill holders are both the same thing, holders are 1,1,1 size and cooldowns are the 1,1,Y
	 * where Y is the percentage of the cooldown not yet used up. */
	public Transform[] cooldownHolders;
	public Transform[] skillHolders;
	
	/* The autocast display, holds a picture of the autocast in the pause menu. */
	public Transform autocastDisplay;
	
	/// <summary>
	/// Hidden from the Inspector, so code must assign it before Start. Start and Update read it
	/// right away.
	/// </summary>
	[HideInInspector]
	public HealthHandler healthHandler;
	
	public Renderer healthHolder;
	private Material healthHolderMat;
	private float healthHolderFloatValue;
	public Renderer healthHolderTrans;
	private Material healthHolderTransMat;
	private float healthHolderTransFloatValue;
	
	
	/* A reference to the level/potion displays. */
	public TextMesh charLevel;
	public TextMesh potionQuantity;
	private int lastFramePotions;
	
	public TextMesh enemiesCounter;
	
	public GameObject movementPad;
	
	
	public StatusDisplay levelFinisher;
	
	/* A reference to the pause window asset. */
	public GameObject pauseWindow;
	
	private float healthHolderTransLerp;
	
	private float maxHealthPercent = 0.95f;
	
	[HideInInspector]
	public GameObject movePad;
	
	
	private CharacterSkillHandler skillHandler;
	public CharacterSkillHandler SkillHandlerSet{ set { skillHandler = value; } }
	
	/* The coroutine stuff for cooldowns and the array with its necessary info for cooldown and icons. */
	[HideInInspector]
	public SkillHUDInfo[] skillInfo = new SkillHUDInfo[4];
	
	/// <summary>
	/// Needs a Camera on this object. Containers are placed by viewport coordinates, 0 to 1, at 9
	/// units in front of it.
	/// </summary>
	protected virtual void Awake () {
		
		Camera cam = GetComponent<Camera>();
		
		/* Set up everything in their right position. */
		charGuiContainer.position = cam.ViewportToWorldPoint(new Vector3(0.12f, 0.93f, 9f));
		padGuiContainer.position = cam.ViewportToWorldPoint(new Vector3(0.14f, 0.39f, 9f));
		skillGuiContainer.position = cam.ViewportToWorldPoint(new Vector3(0.88f, 0.23f, 9f));
		// A y of 1.015 puts the pause container just above the top edge of the view.
		pauseGuiContainer.position = cam.ViewportToWorldPoint(new Vector3(0.93f, 1.015f, 9f));
		potionContainer.position = cam.ViewportToWorldPoint(new Vector3(0.99f, 0.6f, 9f));
		enemiesContainer.position = cam.ViewportToWorldPoint(new Vector3(0.53f, 0.13f, 9f));
		
		charLevel.text = PlayerStats.playerLevel.ToString();
		
		autocastDisplay.position = Vector3.zero;
		
		//No initial text, gets calculated by an update on EnemySelfCounter
		enemiesCounter.text = "?? / ??";
		
		if(bossLevel){
			// On boss levels the counter is parked far off-screen instead of being disabled.
			enemiesContainer.position = new Vector3(1000, 1000, 1000);
		}
		
		// The entries only exist after Awake. Anything filling skillInfo, or calling
		// AssignCooldowns, must run later.
		for(byte i=0; i < skillInfo.Length; i++)
			skillInfo[i] = new SkillHUDInfo();
		
		
		// Renderer.material returns this renderer's own material instance. Cutoff changes do not
		// reach other renderers.
		healthHolderMat = healthHolder.material;
		healthHolderTransMat = healthHolderTrans.material;
	}
	
	void Start () {
		potionQuantity.text = MobileStats.potions.ToString();
		
		// The cutoff hides whatever the fill does not cover. A health ratio of 0.5 gives 1 - 0.5 *
		// 0.95 = 0.525. Full health gives 0.05, so at most 95% of the circle shows.
		healthHolderMat.SetFloat("_Cutoff", 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent));
		healthHolderTransMat.SetFloat("_Cutoff", 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent));
		
		healthHolderTransLerp = 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent);
		healthHolderFloatValue = 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent);
		healthHolderTransFloatValue = 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent);
		
		//Keep track of this to set text when the numbers change.
		lastFramePotions = MobileStats.potions;
	}
	
	/// <summary>
	/// A slot whose cooldown is 0 counts as unused, and its icon and overlay objects are destroyed.
	/// Call this once. Every call starts another self-restarting handler per slot, and each handler
	/// subtracts deltaTime from the same timer.
	/// </summary>
	public void AssignCooldowns(){
		
		for(byte i=0; i < skillInfo.Length; i++){
			
			if(skillInfo[i].cooldown == 0){
				if(cooldownHolders[i])
					Destroy(cooldownHolders[i].gameObject);
				
				if(skillHolders[i])
					Destroy(skillHolders[i].gameObject);
				
				continue;
			}
			
			//Keep track of the cooldown time for each skill on each slot
			skillHolders[i].renderer.material.mainTexture = skillInfo[i].iconTexture;
			StartCoroutine(CooldownHandler(skillInfo[i].cooldown, i));
			// A Y scale of 0 hides the overlay until the handler sizes it from the timer.
			cooldownHolders[i].localScale = new Vector3(1, 0, 1);
		}
	}
	
	/* Handles the displaying of the skill cooldown timers on GUI. */
	private IEnumerator CooldownHandler(float cooldown, int index) {
		
		// While skills are locked the overlay is shown full and the timer does not count down.
		if(skillHandler.SkillLocked) {
			cooldownHolders[index].localScale = Vector3.one;
		}else {
			if(skillInfo[index].cooldownTimer > 0) {
				skillInfo[index].cooldownTimer -= Time.deltaTime;
			}
			
			// The overlay height is the share of cooldown left. A timer of 3 with a cooldown of 6
			// gives 0.5. Max keeps it at 0 once the timer drops below zero.
			cooldownHolders[index].localScale = new Vector3(1, Mathf.Max(skillInfo[index].cooldownTimer / cooldown, 0), 1);
		}
		
		yield return new WaitForEndOfFrame();
		// Restarts itself after every frame, so it runs until the component's coroutines stop or
		// the object is destroyed.
		StartCoroutine(CooldownHandler(cooldown, index));
	}
	
	void Update () {	
		// The front fill's cutoff is set only when the health value changes.
		if(healthHolderFloatValue != 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent)){
			healthHolder.material.SetFloat("_Cutoff", 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent));
			healthHolderFloatValue = 1 - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent);
		}
		
		if(healthHolderTransLerp != Mathf.Abs(1f - (healthHandler.health / healthHandler.maxHealth * maxHealthPercent) - 0.01f)) {
			// The trailing fill closes 2% of the remaining gap per frame, so its speed depends on
			// frame rate. A gap of 0.5 shrinks to 0.49 after one frame.
			healthHolderTransLerp = Mathf.Lerp(healthHolderTransLerp, 1-(healthHandler.health / healthHandler.maxHealth * maxHealthPercent), 0.02f);
			healthHolderTrans.material.SetFloat("_Cutoff", healthHolderTransLerp);
		}
		
		if(MobileStats.potions != lastFramePotions){
			potionQuantity.text = MobileStats.potions.ToString();
			lastFramePotions = MobileStats.potions;
		}
	}
	
	/// <summary>
	/// Must be started with StartCoroutine. It moves each container 1 unit per frame for 50 frames.
	/// levelEnded is set only after the last step.
	/// </summary>
	public IEnumerator InterfaceMoveOut(){
		
		int counter = 0;
		
		while(counter < 50){
			
			counter++;
			charGuiContainer.position += new Vector3(0, 1, 0);
			padGuiContainer.position += new Vector3(-1, 0, 0);
			skillGuiContainer.position += new Vector3(0, -1, 0);
			pauseGuiContainer.position += new Vector3(1, 0, 0);
			potionContainer.position += new Vector3(1, 0, 0);
			
			if(!bossLevel){
				// On boss levels this container was already parked far off-screen in Awake.
				enemiesContainer.position += new Vector3(0, -1, 0);
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		MobileGlobal.levelEnded = true;
	}
}

/// <summary>
/// Not serializable, so Unity does not save it. A cooldown of 0 marks an unused slot for
/// AssignCooldowns.
/// </summary>
public class SkillHUDInfo {
	public float cooldown;
	public float cooldownTimer;
	public Texture iconTexture;
}
