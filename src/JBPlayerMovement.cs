using UnityEngine;

/// <summary>
/// Movement works only through forces on the Rigidbody.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class JBPlayerMovement : MonoBehaviour
{
    private bool grounded = false;
    [SerializeField] private float speed = 10.0f;      // The speed that we want the player to move at 
    [SerializeField] private float gravity = 10.0f;    // 10 is pretty good but try experimenting with different gravity values
    [SerializeField] private float maxVelocityChange = 10.0f;
    [SerializeField] private bool canJump = true;
    [SerializeField] private float jumpHeight = 2.0f;

    /// <summary>
    /// Rotation is frozen so collisions cannot tip the player. Built-in gravity is off because
    /// FixedUpdate applies its own.
    /// </summary>
    void Awake()
    {
        GetComponent<Rigidbody>().freezeRotation = true;
        GetComponent<Rigidbody>().useGravity = false;
    }

    void FixedUpdate()
    {
        if (grounded)
        {
            // Calculate how fast we should be moving
            Vector3 targetVelocity = new Vector3(ETCInput.GetAxis("Horizontal"), 0, ETCInput.GetAxis("Vertical"));
            targetVelocity = transform.TransformDirection(targetVelocity);
            targetVelocity *= speed;

            // Apply a force that attempts to reach our target velocity
            Vector3 velocity = GetComponent<Rigidbody>().velocity;
            // Clamped per axis so one step changes speed by at most maxVelocityChange. y is zeroed
            // so steering never cancels a fall or jump.
            Vector3 velocityChange = (targetVelocity - velocity);
            velocityChange.x = Mathf.Clamp(velocityChange.x, -maxVelocityChange, maxVelocityChange);
            velocityChange.z = Mathf.Clamp(velocityChange.z, -maxVelocityChange, maxVelocityChange);
            velocityChange.y = 0;
            GetComponent<Rigidbody>().AddForce(velocityChange, ForceMode.VelocityChange);

            // Jump
            if (canJump && Input.GetButton("Jump"))
            {
                // Replaces only the vertical speed and keeps the horizontal velocity read before
                // steering.
                GetComponent<Rigidbody>().velocity = new Vector3(velocity.x, CalculateJumpVerticalSpeed(), velocity.z);
            }
        }

        // We apply gravity manually for more tuning control
        Vector3 currentRotation = transform.eulerAngles;
        float FMV_X = currentRotation.x;
        float FMV_Z = currentRotation.z;


        if (currentRotation.x < 90)
        {
            FMV_X = Mathf.Clamp(currentRotation.x, -40, 40);
        }
        else if (currentRotation.x > 270)
        {
            FMV_X = Mathf.Clamp(currentRotation.x, 320, 400);
        }

        if (currentRotation.z < 90)
        {
            FMV_Z = Mathf.Clamp(currentRotation.z, -15, 15);
        }
        else if (currentRotation.z > 270)
        {
            FMV_Z = Mathf.Clamp(currentRotation.z, 345, 375);
        }
        transform.rotation = Quaternion.Euler(FMV_X, currentRotation.y, FMV_Z);

        // A force of gravity times mass gives an acceleration equal to gravity for any mass.
        GetComponent<Rigidbody>().AddForce(new Vector3(0, -gravity * GetComponent<Rigidbody>().mass, 0));

        // Reset every physics step. OnCollisionStay sets it again while any contact lasts,
        // including walls.
        grounded = false;
    }

    void OnCollisionStay(Collision collisionInfo)
    {
        grounded = true;
    }

    /// <summary>
    /// From v² = 2gh: jumpHeight 2 and gravity 10 give sqrt(40) ≈ 6.32.
    /// </summary>
    float CalculateJumpVerticalSpeed()
    {
        // From the jump height and gravity we deduce the upwards speed 
        // for the character to reach at the apex.
        return Mathf.Sqrt(2 * jumpHeight * gravity);
    }
}
