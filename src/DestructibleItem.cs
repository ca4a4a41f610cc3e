using UnityEngine;

/// <summary>
/// An obstacle the player can attack or nuke; it breaks when its health runs out.
/// </summary>
public class DestructibleItem : MonoBehaviour
{
    // Set by the nuke while its explosion lasts.
    public static bool isExploding;

    // Cleared by the first hit (or the nuke), which also makes the body non-kinematic and pushes
    // it; nothing reads it.
    public bool isSleeping = true;
    private float health = 30f;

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
