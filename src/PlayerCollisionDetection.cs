using UnityEngine;
using FENRIREL.JB.Events;
using FENRIREL.JB.Utils.Enums;

/// <summary>
/// On the player: keeps track of the enemy, destructible item and water the player touches.
/// </summary>
public class PlayerCollisionDetection : MonoBehaviour
{
    public const string WATER_TAG = "Water";

    public bool isEnemyInRange;
    // Set only from contacts, never in the scene.
    [System.NonSerialized] public GameObject enemyInRange;
    [System.NonSerialized] public GameObject obstacleInRange;
    public bool isWaterInRange;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            isEnemyInRange = true;
            enemyInRange = other.gameObject;
        }
        else if (other.GetComponent<DestructibleItem>() != null)
        {
            obstacleInRange = other.gameObject;
        }
        else if (other.tag == WATER_TAG)
        {
            isWaterInRange = true;
            // The HUD shows the drink button while water is in range.
            JBEvent.OnPlayerAction(this, new PlayerActionArgs(PlayerAction.DRINK_BUTTON, true));
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject == enemyInRange)
        {
            isEnemyInRange = false;
            enemyInRange = null;
        }
        else if (other.gameObject == obstacleInRange)
        {
            obstacleInRange = null;
        }
        else if (other.tag == WATER_TAG)
        {
            isWaterInRange = false;
            JBEvent.OnPlayerAction(this, new PlayerActionArgs(PlayerAction.DRINK_BUTTON, false));
        }
    }
}
