using UnityEngine;

/// <summary>
/// An obstacle the player can attack or nuke; it breaks when its health runs out.
/// </summary>
public class DestructibleItem : MonoBehaviour
{
    // Set by the nuke while its explosion lasts.
    public static bool isExploding;

    // A sleeping item is held still until a hit wakes it.
    public bool isSleeping = true;
    public float health = 30f;

    private Rigidbody rBody;

    void Awake()
    {
        rBody = GetComponent<Rigidbody>();
    }

    public void Thuda(Vector3 force, float damage, bool isPowerAttack)
    {
        health -= damage;
        isSleeping = false;
        rBody.isKinematic = false;
        rBody.AddForce(force);
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
