/*
 * Teleports the character to a target point, marks both ends with pooled effects, and turns on a
 * damage collider that moves with the character.
 */
using UnityEngine;
using System.Collections;

public class SkillBlinkstrike : CharacterSkillTemplateRanged {
	private GameObjectProjectilePool projectiles;
	private GameObjectProjectilePool projectilesInitial;
	private GameObject dmgDealerObject;
	private DamageDealerNew dmgDealer;
	private AudioSource[] audioSources;
	/// <summary>
	/// Loaded once per component and used as the prefab for the departure beam pool.
	/// </summary>
	private GameObject blinkStrikeInitialBeam = (GameObject)Resources.Load("BlinkstrikeInitialBeam");
	
	protected override void Awake(){
		id = "Blinkstrike";
		base.Awake();
		// The collider sits 3.35 units below the character origin and is parented to it, so it
		// travels with every blink.
		dmgDealerObject = (GameObject)Instantiate(skillHandler.DamageColliderNew, skillHandler.MyTransformPos+new Vector3(0.0f, -3.35f, 0.0f), skillHandler.MyTransform.rotation);
		dmgDealer = dmgDealerObject.GetComponent<DamageDealerNew>();
		dmgDealer.damage = damage;
		dmgDealer.force = force;
		dmgDealer.position = skillHandler.MyTransformPos;
		dmgDealerObject.transform.parent = skillHandler.MyTransform;
		dmgDealerObject.transform.localScale = new Vector3(radius, radius, radius);
		projectiles = new GameObjectProjectilePool();
		projectiles.CreatePool(spellPrefab, 1, true);
		projectilesInitial = new GameObjectProjectilePool();
		projectilesInitial.CreatePool(blinkStrikeInitialBeam, 1, true);
		audioSources = SoundManager.AttachAudioSources(audioClip, skillHandler.MyTransform, 1);
	}
	
	public override IEnumerator SpellCast(Vector3 position){
		yield return new WaitForEndOfFrame();
		if(!onCooldown){
			onCooldown = true;
			// The beam spawns before the move, so it marks the departure point; the second pool
			// spawns at the arrival point.
			projectilesInitial.Spawn(skillHandler.MyTransformPos, Quaternion.identity);
			// Adding 3.35 undoes the collider's offset: a target at y 0 puts the origin at 3.35
			// and the collider back at 0.
			skillHandler.MyTransformPos = position+new Vector3(0.0f, 3.35f, 0.0f);
			projectiles.Spawn(skillHandler.MyTransformPos, Quaternion.identity);
			animation.Play(animationName);
			skillHandler.DestroyRange();
			if(!audioSources[0].isPlaying){
				audioSources[0].Play();
			}
			BlinkstrikeDamage();
			StartCoroutine(FinishCooldown(cooldown));
			AssignCooldown();
		}
	}
	
	private void BlinkstrikeDamage(){
		dmgDealerObject.active = true;
	}
}
