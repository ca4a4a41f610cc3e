using UnityEngine;

/// <summary>
/// On each enemy (tagged "Enemy"): takes the player's hits and the roar's stun, and attacks the
/// player within its reach.
/// </summary>
public class EnemyController : MonoBehaviour
{
    [SerializeField] float stunTime = 3f;
    [SerializeField] float damage;

    private Enemy enemy;
    private Rigidbody rBody;
    private Animator animator;
    private PlayerController playerInReach;

    void Awake()
    {
        enemy = GetComponent<Enemy>();
        rBody = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerInReach = other.GetComponent<PlayerController>();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            playerInReach = null;
        }
    }

    /// <summary>
    /// One hit per attack state: EnemyAttackBehaviour clears IsAttacking when the state ends, and the
    /// next hit follows. A dead or stunned (kinematic) enemy does not attack.
    /// </summary>
    void Update()
    {
        if (playerInReach != null && !enemy.IsDead && !rBody.isKinematic && !animator.GetBool("IsAttacking"))
        {
            animator.SetBool("IsAttacking", true);
            playerInReach.Hurt(damage);
        }
    }

    public void Stun()
    {
        // A kinematic body stays where it is until the stun wears off.
        rBody.velocity = Vector3.zero;
        rBody.isKinematic = true;
        CancelInvoke(nameof(EndStun));
        Invoke(nameof(EndStun), stunTime);
    }

    void EndStun()
    {
        rBody.isKinematic = false;
    }

    public void Thuda(Vector3 force, float damage, bool isPowerAttack)
    {
        // A dead enemy takes no more hits; it waits to be eaten.
        if (enemy.IsDead)
        {
            return;
        }
        enemy.health -= damage;
        rBody.AddForce(force);
        // EnemyHurtBehaviour and EnemyDeathBehaviour reset these flags when their states end.
        if (enemy.IsDead)
        {
            animator.SetBool("IsDead", true);
        }
        else
        {
            animator.SetBool("IsHurting", true);
        }
    }
}
