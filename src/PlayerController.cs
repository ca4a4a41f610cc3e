/*
 * Drives the player character: Update reads the joystick axes and turns the character about the up
 * axis, and FixedUpdate picks idle, walk or run and writes a local-space velocity to the
 * Rigidbody. Each action spends energy or health on the JBPlayerManager singleton, with per-level
 * costs read from JBConfigs arrays at index level minus one. Idle schedules a repeating energy
 * refill that any movement cancels. Button handlers (run toggle, jump, roar, attack, nuke, eat,
 * drink) act at once, while Hurt, the blood overlays and the death popup react to damage. Awake
 * must run first, since it loads the chosen character's speed, jump and attack values and finds
 * the Rigidbody.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using UnityStandardAssets.Cameras;
using UnityEngine.SceneManagement;


public class PlayerController : MonoBehaviour
{
    //controls
    public Quaternion TargetRotation
    {
        get { return targetRotation; }
    }
    /// <summary>
    /// Can be read and set from outside, but GetInput overwrites it every frame with the negated
    /// horizontal axis.
    /// </summary>
    public float TurnInput
    {
        get { return turnInput; }
        set { turnInput = value; }
    }
    public SoundManager _soundManager;
    //sound's
    public AudioClip roarSfx;
    public AudioClip attackSfx;
    public AudioClip attackMissedSfx;
    public AudioClip eatSfx;
    public AudioClip drinkSfx;
    /// <summary>
    /// Velocity in local space: Move sets z as forward speed, FixedUpdate recomputes y each physics
    /// step, and TransformDirection turns it into world space.
    /// </summary>
    Vector3 velocity = Vector3.zero;

    /// <summary>
    /// Dead zone for turning: Turn ignores turn input whose magnitude is at or below this.
    /// </summary>
    public float inputDelayX = 0.1f;
    public float inputDelayY = 0.1f;
    public float walkSpeed = 50.0f;
    public float runSpeed = 10.0f;
    public float rotateVel = 50.0f;
    public float jumpForce = 300f;
    public float downAcceleration = 2f;
    public float distToGrounded = 0.3f;
    /// <summary>
    /// Forward input above this counts as forward movement and input below its negative as
    /// backward; anything else idles.
    /// </summary>
    public float idleThreshold = 0.1f;
    /// <summary>
    /// Run raises smaller forward inputs to this value; with the default 0.4, an input of 0.2 runs
    /// at 0.4 times runSpeed.
    /// </summary>
    public float walkThreshold = 0.4f;
    public float acceleration;
    /// <summary>
    /// Pulling the stick back walks backward only when this is true; otherwise Move idles.
    /// </summary>
    public bool shouldMoveBackward = false;
    public GameObject centre;

    [SerializeField] private GameObject[] characterMeshes;
    [SerializeField] private float superPowerForce;
    [SerializeField] private float explosionRadius;
    [SerializeField] private float stunRadius = 6;
    [SerializeField] private float upwardModifier;
    [SerializeField] private float delay = 1.2f;
    /// <summary>
    /// Time.timeScale during the nuke slow motion; ChangeTimeScale restores it to 1.
    /// </summary>
    [SerializeField] private float timeScale = 0.1f;
    [SerializeField] private ForceMode forceMode;
    [SerializeField] Image[] blood;
    /// <summary>
    /// Seconds between the 0.05 alpha steps of the blood fade.
    /// </summary>
    [SerializeField] float bloodRemoveDelay = 0.1f;
    /// <summary>
    /// Energy added by each RefillEnergy call, which Idle repeats every 0.1 seconds.
    /// </summary>
    [SerializeField] float energyRefillRate;

    /// <summary>
    /// Overlay that ShowBlood shows last and HideBlood fades.
    /// </summary>
    private int currentBloodIndex;
    /// <summary>
    /// Accumulated yaw: Turn multiplies into it and copies it to the transform.
    /// </summary>
    private Quaternion targetRotation;
    private Rigidbody rBody;
    private float forwardInput, turnInput, jumpInput;
    private bool isRunPressed;
    private Animator animator;
    private LayerMask layerMask;
    private BoxCollider _collider;
    private AutoCam autoCam;

    #region UI
    [SerializeField] private Image walkButton;
    [SerializeField] private Sprite walkButtonSprite;
    [SerializeField] private Sprite runButtonSprite;
    #endregion

    #region AttackPowers

    [SerializeField] private Vector3 NUKE_POWER_ATTACK_FORCE;
    [SerializeField] private Vector3 attackForce;
    [SerializeField] private Transform explosionParticlePosition;

    #endregion

    public PlayerCollisionDetection _playerCollisionDetection;

    void Awake()
    {
        // Stats come from the character chosen in GameManager: jumphHeight becomes the jump
        // impulse, and attack fills both x and y of attackForce.
        CharacterItem selectedCharacter = Singleton<DataProvider>.Instance.GetCharacterData()[Singleton<GameManager>.Instance.selectedCharacter];
        runSpeed = selectedCharacter.speed;
        jumpForce = selectedCharacter.jumphHeight;
        attackForce = new Vector3(selectedCharacter.attack, selectedCharacter.attack, 0);
        animator = GetComponent<Animator>();
        _playerCollisionDetection = FindObjectOfType<PlayerCollisionDetection>();
        targetRotation = transform.rotation;

        // Without a Rigidbody only an error is logged, and rBody stays unset.
        if (GetComponent<Rigidbody>())
        {
            rBody = GetComponent<Rigidbody>();
        }
        else
        {
            Debug.LogError("Character needs a rigidbody");
        }

        forwardInput = turnInput = 0;
    }

    /// <summary>
    /// _soundManager and autoCam are assigned here, so methods that use them rely on Start having
    /// run.
    /// </summary>
    private void Start()
    {
        SetRandomPosition();
        _soundManager = Singleton<GameManager>.Instance._soundManager;
        autoCam = FindObjectOfType<AutoCam>();
        _soundManager.PlayGameplayBg1();
    }

    void Update()
    {
        // Input and turning run every frame; movement runs at the physics rate in FixedUpdate,
        // using the input last read.
        GetInput();
        Turn();
    }

    void FixedUpdate()
    {
        Move();
        // Keeps the body's vertical speed and adds gravity times the step, so falling continues
        // while Move sets z.
        velocity.y = rBody.velocity.y + Physics.gravity.y * Time.deltaTime;
        rBody.velocity = transform.TransformDirection(velocity);
    }

    void GetInput()
    {
        forwardInput = ETCInput.GetAxis("Vertical");
        turnInput = ETCInput.GetAxis("Horizontal");
        // Negated, which reverses the direction Turn rotates for a given stick side.
        turnInput *= -1;
    }

    public void Turn()
    {
        // Example: with rotateVel 50, a full stick and a 0.02 s frame turn the character 1 degree
        // that frame.
        if (Mathf.Abs(turnInput) > inputDelayX)
        {
            targetRotation *= Quaternion.AngleAxis(rotateVel * turnInput * Time.deltaTime, Vector3.up);
            transform.rotation = targetRotation;
        }
    }

    void Move()
    {
        // Branch order matters: forward input walks unless run is on and energy is at least 18
        // percent, so Run is only reached in that case. Each moving branch stops the idle energy
        // refill. Example with idleThreshold 0.1: input 0.5 with run off walks; -0.5 walks back if
        // shouldMoveBackward and otherwise falls through to Idle.
        if (forwardInput > idleThreshold && (!isRunPressed || Singleton<JBPlayerManager>.Instance.GetEnergyPercentage() < 18f))
        {
            WalkForward();
            CancelInvoke(nameof(RefillEnergy));
        }
        else if (forwardInput < -idleThreshold && shouldMoveBackward)
        {
            WalkBackward();
            CancelInvoke(nameof(RefillEnergy));
        }
        else if (forwardInput > idleThreshold && isRunPressed)
        {
            Run();
            CancelInvoke(nameof(RefillEnergy));
        }
        else if (forwardInput <= idleThreshold)
        {
            Idle();
        }

    }

    /// <summary>
    /// Toggles run mode for Move and swaps the button sprite to match.
    /// </summary>
    public void RunButtonPressed()
    {
        _soundManager.PlayButtonClickSFX();
        isRunPressed = !isRunPressed;
        if (isRunPressed)
        {
            walkButton.sprite = runButtonSprite;
        }
        else
        {
            walkButton.sprite = walkButtonSprite;
        }
    }

    void Idle()
    {
        // Guard so that calling Idle every physics step does not stack repeating refills; the
        // moving branches in Move cancel it.
        if (!IsInvoking(nameof(RefillEnergy)))
        {
            InvokeRepeating(nameof(RefillEnergy), 0f, 0.1f);
        }
        velocity.z = 0;
        animator.SetBool("IsIdle", true);
        animator.SetBool("IsWalking", false);
        animator.SetBool("IsRunning", false);
    }

    void Run()
    {
        // Out of energy, running falls back to walking, which then spends health.
        if (Singleton<JBPlayerManager>.Instance.HasEnergy())
        {
            // Cancels a pending camera disable and turns the auto camera back on while moving.
            CancelInvoke(nameof(DisabelAutoCam));
            autoCam.enabled = true;
            // Running costs, per physics step, the level's config value divided by 65.
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(JBConfigs.ENERGY_REDUCTION_FACTOR_RUN[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1] / 65f);

            if (forwardInput < walkThreshold)
            {
                forwardInput = walkThreshold;
            }
            velocity.z = runSpeed * forwardInput;
            animator.SetBool("IsIdle", false);
            animator.SetBool("IsWalking", false);
            animator.SetBool("IsRunning", true);
        }
        else
        {
            WalkForward();
        }
    }

    void WalkForward()
    {
        CancelInvoke(nameof(DisabelAutoCam));
        autoCam.enabled = true;
        // With no energy, walking costs health instead; with no health either, the character
        // idles.
        if (!Singleton<JBPlayerManager>.Instance.HasEnergy())
        {
            if (!Singleton<JBPlayerManager>.Instance.HasHealth())
            {
                Idle();
                return;
            }
            Singleton<JBPlayerManager>.Instance.DecreaseHealth(JBConfigs.HEALTH_REDUCTION_FACTOR_WALK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1] / 100f);
        }
        // Walking drains energy only while energy is under 18 percent.
        if (Singleton<JBPlayerManager>.Instance.GetEnergyPercentage() < 18f)
        {
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(JBConfigs.ENERGY_REDUCTION_FACTOR_WALK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1] / 65f);
        }
        velocity.z = walkSpeed * forwardInput;
        animator.SetBool("IsIdle", false);
        animator.SetBool("IsRunning", false);
        animator.SetBool("IsWalking", true);
        // ForwardInput 1 or -1 tells the animator whether the character walks forward or backward.
        animator.SetFloat("ForwardInput", 1);
    }

    /// <summary>
    /// Same rules as WalkForward; velocity.z comes out negative here because forwardInput is
    /// negative.
    /// </summary>
    void WalkBackward()
    {
        CancelInvoke(nameof(DisabelAutoCam));
        autoCam.enabled = true;
        if (!Singleton<JBPlayerManager>.Instance.HasEnergy())
        {
            if (!Singleton<JBPlayerManager>.Instance.HasHealth())
            {
                Idle();
                return;
            }
            Singleton<JBPlayerManager>.Instance.DecreaseHealth(JBConfigs.HEALTH_REDUCTION_FACTOR_WALK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1] / 100f);
        }
        if (Singleton<JBPlayerManager>.Instance.GetEnergyPercentage() < 18f)
        {
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(JBConfigs.ENERGY_REDUCTION_FACTOR_WALK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1] / 65f);
        }
        velocity.z = walkSpeed * forwardInput;
        animator.SetBool("IsIdle", false);
        animator.SetBool("IsRunning", false);
        animator.SetBool("IsWalking", true);
        animator.SetFloat("ForwardInput", -1);
    }

    public void Jump()
    {
        // Jumps only when IsGrounded finds terrain below, so there is no jumping in mid-air;
        // jumpForce is applied as a one-off impulse.
        if (IsGrounded())
        {
            rBody.AddForce(new Vector3(0, jumpForce, 0), ForceMode.Impulse);
        }
    }

    public void Roar()
    {
        // With no energy the roar is refused with a popup, and nothing is spent.
        if (!Singleton<JBPlayerManager>.Instance.HasEnergy())
        {
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_32", "str_31", false, "str_35");
        }
        else
        {
            // Sets animator layer 1 to full weight for the roar animation.
            animator.SetLayerWeight(1, 1);
            animator.SetBool("IsRoaring", true);
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(JBConfigs.ENERGY_REDUCTION_FACTOR_ROAR[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1]);
            _soundManager.PlaySFX(roarSfx);
            // A sweep of length 0 gives only the colliders within the stun radius.
            RaycastHit[] hits = Physics.SphereCastAll(transform.position, stunRadius, Vector3.forward, 0);
            foreach (RaycastHit hit in hits)
            {
                // Each collider tagged Enemy within stunRadius is stunned; its object must carry
                // an EnemyController.
                if (hit.collider.tag == "Enemy")
                {
                    hit.collider.gameObject.GetComponent<EnemyController>().Stun();
                }
            }
        }
    }

    /// <summary>
    /// Slows time, blasts every rigidbody within explosionRadius, spawns an explosion effect under
    /// the player, and restores normal time after the slow motion.
    /// </summary>
    public void SuperPowerNukeAttack()
    {
        Time.timeScale = timeScale;
        // Scaling the physics step with timeScale keeps the number of physics steps per real
        // second unchanged, so the slow motion stays smooth.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);
        foreach (Collider col in colliders)
        {
            if (col.GetComponent<Rigidbody>() != null)
            {
                Debug.Log(col.name);
                EnemyController enemyController = col.GetComponent<EnemyController>();
                DestructibleItem destructibleItem = col.GetComponent<DestructibleItem>();
                // Enemies take priority over destructible items; a collider with neither still
                // gets the explosion force.
                if (enemyController != null)
                {
                    enemyController.Thuda(NUKE_POWER_ATTACK_FORCE, 1000f, true);
                }
                else if(destructibleItem != null)
                {
                    destructibleItem.Thuda(NUKE_POWER_ATTACK_FORCE, 1000f, true);
                    // This static flag is shared by all destructible items; ChangeExplosionStatus
                    // clears it two scaled seconds later, scheduled once for each rigidbody hit.
                    DestructibleItem.isExploding = true;
                    destructibleItem.isSleeping = false;
                }
                col.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                // With an explosion radius of 0, Unity applies the full force whatever the
                // distance from the player.
                col.gameObject.GetComponent<Rigidbody>().AddExplosionForce(superPowerForce, transform.position, 0, upwardModifier, forceMode);
                Invoke(nameof(ChangeExplosionStatus), 2f);
            }
        }
        GameObject explosionParticle = JBResourceHelper.InstantiateGameObject("Prefabs/Particles/GroundSmokeExplosionAlt");
        // Parented to the player, so the effect follows it.
        explosionParticle.transform.parent = transform;
        explosionParticle.transform.position = explosionParticlePosition.position;
        explosionParticle.transform.localScale = Vector3.one;

        // WaitForSeconds counts scaled time, so the wait is multiplied by timeScale: with delay
        // 1.2 and timeScale 0.1 it waits 0.12 scaled seconds, about 1.2 real seconds.
        StartCoroutine(ChangeTimeScale(delay * Time.timeScale));

        JBEvent.OnPlayerAction(this, new PlayerActionArgs(PlayerAction.POWER_NUKE_USED));
        Singleton<BugPowerUpManager>.Instance.Reset();
        JBUtil.VibrateDevice();
        Debug.LogError("SuperPowerNukeAttack");
        Singleton<SoundManager>.Instance.PlayNukeAttackSFX();
    }

    private IEnumerator ChangeTimeScale(float delay)
    {
        yield return new WaitForSeconds(delay);
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
    }

    private void ChangeExplosionStatus()
    {
        DestructibleItem.isExploding = false;
    }

    public void Attack()
    {
        // Attacking needs energy of at least 18 percent; otherwise a popup is shown and nothing is
        // spent.
        if (!Singleton<JBPlayerManager>.Instance.HasEnergy() || Singleton<JBPlayerManager>.Instance.GetEnergyPercentage() < 18f)
        {
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_32", "str_31", false, "str_35");
            return;
        }
        // While IsAttacking is still set, presses are ignored and cost no energy.
        if (animator.GetBool("IsAttacking"))
        {
            return;
        }
        animator.SetBool("IsAttacking", true);
        Singleton<JBPlayerManager>.Instance.DecreaseEnergy(JBConfigs.ENERGY_REDUCTION_FACTOR_ATTACK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1]);

    }

    /// <summary>
    /// Resolves a hit. An enemy in range is checked first, then an obstacle, and either is hit with
    /// attackForce and the player's damage through FightManager; with neither, the miss sound
    /// plays.
    /// </summary>
    public void SendDamageEvent()
    {
        if (_playerCollisionDetection.isEnemyInRange)
        {
            _soundManager.PlaySFX(attackSfx);
            Singleton<FightManager>.Instance.PlayerAttack(_playerCollisionDetection.enemyInRange, attackForce, Singleton<JBPlayerManager>.Instance.GetPlayerDamage());
            JBUtil.VibrateDevice();
        }
        else if (_playerCollisionDetection.obstacleInRange)
        {
            _soundManager.PlaySFX(attackSfx);
            Singleton<FightManager>.Instance.PlayerAttack(_playerCollisionDetection.obstacleInRange, attackForce, Singleton<JBPlayerManager>.Instance.GetPlayerDamage());
            JBUtil.VibrateDevice();
        }
        else
        {
            _soundManager.PlaySFX(attackMissedSfx);
        }
    }

    void SetRandomPosition()
    {
        // Random.Range with ints excludes the maximum, so every spawn point index can be picked.
        transform.position = Singleton<SpawnManager>.Instance.playerSpawnPoints[Random.Range(0, Singleton<SpawnManager>.Instance.playerSpawnPoints.Length)].position;
    }

    void ShowBlood()
    {
        // Hides every overlay first so that only the newly picked one is visible.
        for (int i = 0; i < blood.Length; i++)
        {
            blood[i].color = new Color(1, 1, 1, 0);
        }
        currentBloodIndex = Random.Range(0, blood.Length);
        blood[currentBloodIndex].color = new Color(1, 1, 1, 1);
        // One fade at a time: an earlier one would fade the new overlay too.
        StopCoroutine("HideBlood");
        // Both calls use the string form, since StopCoroutine with a name only stops coroutines
        // started by that name.
        StartCoroutine("HideBlood");
    }

    IEnumerator HideBlood()
    {
        // Each step lowers alpha by 0.05, so a full overlay fades in about 20 steps: with the 0.1
        // s delay, about 2 seconds.
        while (blood[currentBloodIndex].color.a > 0)
        {
            blood[currentBloodIndex].color = new Color(1, 1, 1, blood[currentBloodIndex].color.a - 0.05f);
            yield return new WaitForSeconds(bloodRemoveDelay);
        }
    }

    /// <summary>
    /// Damage comes out of energy first and the rest out of health. Example: energy 5 and damage 8
    /// empty the energy and take 3 from health.
    /// </summary>
    public void Hurt(float damage)
    {
        // Energy is read before any change so that the leftover damage can be computed after
        // energy is emptied.
        float energyAvailable = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY);
        ShowBlood();
        if (Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY) >= damage)
        {
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(damage);
        }
        else
        {
            Singleton<JBPlayerManager>.Instance.DecreaseEnergy(Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY));
            Singleton<JBPlayerManager>.Instance.DecreaseHealth(damage - energyAvailable);
        }
        animator.SetBool("IsHurting", true);

        // When health runs out, a popup offers RestartLevel, the death animation is set and an
        // interstitial ad is shown.
        if (!Singleton<JBPlayerManager>.Instance.HasHealth())
        {
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_500", "str_501", false, "str_59", RestartLevel);
            animator.SetBool("IsIdle", false);
            animator.SetBool("IsWalking", false);
            animator.SetBool("IsDead", true);
            Singleton<AdManager>.Instance.ShowInterstitial();
        }
    }

    private void RestartLevel()
    {
        // After the scene load is requested, energy and health are refilled to their maxima and
        // the popup is hidden.
        SceneManager.LoadScene("GamePlay");
        Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_ENERGY));
        Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.HEALTH, Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_HEALTH));
        Singleton<JBPopupManager>.Instance.HidePopup();
    }

    public void Eat()
    {
        // Eating needs an enemy in range that is dead and no eating already under way.
        if (_playerCollisionDetection.isEnemyInRange && _playerCollisionDetection.enemyInRange.GetComponent<Enemy>().IsDead && !animator.GetBool("IsEating"))
        {
            animator.SetBool("IsEating", true);
            Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, JBConfigs.ENERGY_GAIN_FACTOR_EAT[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1], true);
            Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.HEALTH, JBConfigs.HEALTH_GAIN_FACTOR_EAT[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1], true);
            // The eaten enemy is handed to the animator's eat behaviour, then cleared from the
            // detector so this method cannot pick it again.
            animator.GetBehaviour<PlayerEatBehaviour>().enemyBeingEaten = _playerCollisionDetection.enemyInRange;
            _soundManager.PlaySFX(eatSfx);
            _playerCollisionDetection.enemyInRange = null;
            _playerCollisionDetection.isEnemyInRange = false;
            JBEvent.OnPlayerAction(this, new PlayerActionArgs(PlayerAction.EAT_BUTTON));
        }
    }

    public void Drink()
    {
        // Drinking needs water in range and no drink in progress; there is no energy check.
        if (_playerCollisionDetection.isWaterInRange && !animator.GetBool("IsDrinking"))
        {
            animator.SetBool("IsDrinking", true);
            Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.HEALTH, JBConfigs.HEALTH_GAIN_FACTOR_DRINK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1], true);
            Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, JBConfigs.ENERGY_GAIN_FACTOR_DRINK[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 1], true);
            _soundManager.PlaySFX(drinkSfx);
        }
    }

    void RefillEnergy()
    {
        // Called every 0.1 seconds by the repeat that Idle starts, until a movement branch cancels
        // it.
        Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, energyRefillRate, true);
    }

    void DisabelAutoCam()
    {
        autoCam.enabled = false;
    }

    bool IsGrounded()
    {
        // Casts the collider's box down from 1 unit above the pivot over distToGrounded + 1, so it
        // reaches distToGrounded below the pivot (0.3 by default). Because it starts higher, it
        // still hits terrain the box already overlaps at the pivot. Only the Terrain layer counts.
        _collider = GetComponent<BoxCollider>();
        layerMask = 1 << LayerMask.NameToLayer("Terrain");
        return Physics.BoxCast(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), new Vector3(_collider.size.x / 2, _collider.size.y / 2, _collider.size.z / 2), Vector3.down, transform.rotation, distToGrounded + 1, layerMask);
    }

    private void OnDrawGizmos()
    {
    }
}
