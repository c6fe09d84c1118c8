/*
 * Gives a minion a two-hit attack. A light front hit lands at 0.2 s and a larger hit at 0.9 s.
 * Each hit is spawned from the shared NPC collider prefab at one of two placeholders, chosen by a
 * side byte. OlinadMinionAnimator plays the animation and later clears the attacking flag.
 */
using System.Collections;
using UnityEngine;

public class OlinadMinionStateMachine : BasicStateMachine
{
    public AudioClip clipAttackLight;
    public AudioClip clipAttackHeavy;
    public float attackForce;
    private OlinadMinionAnimator olinadMinionAnimator;
    private GameObject damageCollider;
	public Transform placeholderDamageFront;
    public Transform placeholderDamageAOE;

    void Start()
    {
        damageCollider = MobileGlobal.damageColliderNPC;
        olinadMinionAnimator = GetComponent<OlinadMinionAnimator>();
    }

    protected override void AttackTarget()
    {
        //Show Attack Animation
        base.AttackTarget();
        olinadMinionAnimator.PlayAttack();

        StartCoroutine(SoundManager.PlaySound(clipAttackLight, myTransform, 0.1f));
        StartCoroutine(SoundManager.PlaySound(clipAttackHeavy, myTransform, 1f));

        //Simulate Attack Damage
        StartCoroutine(DealDamage(0.2f,	atkDamage, 5f, 4f, 0));
        // The second hit deals 1.2x damage in a 14 by 14 volume at the AOE placeholder, so
        // atkDamage 20 gives hits of 20 and then 24.
        StartCoroutine(DealDamage(0.9f,	atkDamage * 1.2f, 14f, 14f, 1));
    }

    private IEnumerator DealDamage(float waitTime, float damage, float colSizeForward, float colSizeSideway, byte side)
    {
        GameObject tempCollider = null;
        yield return new WaitForSeconds(waitTime);

        // Only sides 0 and 1 create a collider. Any other value leaves tempCollider null, and the
        // GetComponent call below then throws.
        switch(side)
        {
            case 0:
                tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageFront.position, placeholderDamageFront.rotation);
                break;

            case 1:
                tempCollider = (GameObject)Instantiate(damageCollider, placeholderDamageAOE.position, placeholderDamageAOE.rotation);
                break;
        }

        DamageDealer dmgDealer = tempCollider.GetComponent<DamageDealer>();
        dmgDealer.damage = damage;
        dmgDealer.position = myTransform.position;
        // Both hits take the same attackForce field; only damage and size differ per hit.
        dmgDealer.force = attackForce;
        tempCollider.transform.localScale = new Vector3(colSizeSideway, 3, colSizeForward);
    }
}
