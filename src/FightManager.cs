using UnityEngine;

/// <summary>
/// Resolves the player's hits: the target takes them through its own Thuda.
/// </summary>
public class FightManager : Singleton<FightManager>
{
    // Set by a hit, cleared by PlayerAttackBehaviour when the attack state ends.
    public bool isAttacking;

    public void PlayerAttack(GameObject target, Vector3 force, float damage)
    {
        isAttacking = true;
        EnemyController enemyController = target.GetComponent<EnemyController>();
        DestructibleItem destructibleItem = target.GetComponent<DestructibleItem>();
        if (enemyController != null)
        {
            enemyController.Thuda(force, damage, false);
        }
        else if (destructibleItem != null)
        {
            destructibleItem.Thuda(force, damage, false);
        }
    }
}
