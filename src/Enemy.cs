using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy's health; PlayerEatBehaviour starts RemoveSelf by name once the enemy is eaten.
/// </summary>
public class Enemy : MonoBehaviour
{
    public float health = 30f;
    [SerializeField] float removeDelay = 1f;

    public bool IsDead
    {
        get { return health <= 0; }
    }

    IEnumerator RemoveSelf()
    {
        yield return new WaitForSeconds(removeDelay);
        Destroy(gameObject);
    }
}
