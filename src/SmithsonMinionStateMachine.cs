/*
 * Makes a ranged minion shoot. Each attack plays the animation and, 0.7 s later, spawns an arrow
 * whose ArcherProjectileBehaviour receives damage, speed, target, force and the shooter's
 * collider.
 */
using System.Collections;
using UnityEngine;

public class SmithsonMinionStateMachine : BasicStateMachine
{
    private SmithsonMinionAnimator smithsonMinionAnimator;
    public GameObject arrowPrefab;
    public float projectileSpeed;
    public Transform placeholderArrow;
    public float force;

    void Start()
    {
        smithsonMinionAnimator = GetComponent<SmithsonMinionAnimator>();
    }

    protected override void AttackTarget()
    {
        //Show Attack Animation
        base.AttackTarget();
        smithsonMinionAnimator.PlayAttack();

        //Simulate Attack Damage
        StartCoroutine(LaunchArrow(0.7f, atkDamage, projectileSpeed, targetTransform));
    }

    private IEnumerator LaunchArrow(float waitTime, float damage, float speed, Transform targetPosition)
    {
        yield return new WaitForSeconds(waitTime);
        // The arrow is parented to the placeholder and zeroed in local space, so it takes the
        // placeholder's position, rotation and scale.
        GameObject tempArrow = (GameObject)Instantiate(arrowPrefab, Vector3.zero, Quaternion.identity);
        tempArrow.transform.parent = placeholderArrow.transform;
        tempArrow.transform.localScale = Vector3.one;
        tempArrow.transform.localEulerAngles = Vector3.zero;
        tempArrow.transform.localPosition = Vector3.zero;
        ArcherProjectileBehaviour projectileBehaviour = tempArrow.GetComponent<ArcherProjectileBehaviour>();
        projectileBehaviour.damage = damage;
        projectileBehaviour.speed = speed;
        projectileBehaviour.targetPosition = targetPosition;
        // The projectile gets the same delay that was waited before launch.
        projectileBehaviour.waitTime = waitTime;
        projectileBehaviour.force = force;
        // The shooter's collider is handed over, as the archer does.
        projectileBehaviour.shooterCollider = myCollider;

        if(tempArrow)
        {
            // Unparenting keeps the world pose set above, but the arrow no longer follows the
            // minion.
            tempArrow.transform.parent = null;
        }
    }
}
