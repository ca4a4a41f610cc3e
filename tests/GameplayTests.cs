/*
 * Plays the gameplay scene through the host's text commands and checks player stats, animator
 * flags, effect clips and scene objects. xUnit creates a new instance for each test, so the
 * constructor starts the host and enters the scene before every one. Commands go to Do as strings
 * such as "touch A B", "axis Name value", "state Object Behaviour exit" or "wait seconds", and the
 * helpers here wrap the reads and setups the tests repeat.
 */
using System;
using System.IO;
using System.Linq;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils.Enums;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// Jobs 10-14 and 22 and the fight rules, in the gameplay scene as the host builds it.
public class GameplayTests : SceneTest
{

    /// <summary>
    /// Console.Out is swapped for TextWriter.Null only around Host.Start, keeping start-up messages
    /// out of the test log; "wait 4" covers the scene load, whose loading panel is still up after 2
    /// seconds.
    /// </summary>
    public GameplayTests()
    {
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Null);
        Host.Start(null, prefs);
        Console.SetOut(console);
        Do("click MainMenu OnPlayButtonClicked", "wait 4");
    }

    // Each tap is followed by a frame, in which the idle player refills a little energy.
    private static void Energy(float expected)
    {
        // The upper bound expected + 1 leaves room for that refill, so Energy(35) accepts anything
        // from 35 to 36.
        Assert.InRange(Stat(JBAttributeType.ENERGY), expected, expected + 1);
    }

    /// <summary>
    /// The popup is hidden afterwards because a stat change can open one, as energy 10 does, and a
    /// leftover popup would spoil later Popup() checks.
    /// </summary>
    private static void SetStat(JBAttributeType type, float value)
    {
        JBPlayerManager.Instance.UpdatePlayerStat(type, value, false, true);
        JBPopupManager.Instance.HidePopup();
    }

    private static bool Flag(string name, string parameter)
    {
        return Obj(name).GetComponent<Animator>().GetBool(parameter);
    }

    /// <summary>
    /// Clip name on the effects source, Audio(false), or null when it has no clip; Audio(true) is
    /// the source that holds the music.
    /// </summary>
    private static string Sfx()
    {
        AudioClip clip = Audio(false).clip;
        return clip == null ? null : clip.name;
    }

    // The attack button, then the animation's hit event and the end of the attack state.
    private static void Attack()
    {
        Do("click Player Attack", "click Player SendDamageEvent", "state Player PlayerAttackBehaviour exit");
    }

    // Straight ahead of the player at the spawn point, beyond every radius.
    private static GameObject FarEnemy()
    {
        // A clone of the scene's Enemy at (5, 0, 45), used to show that roar and nuke spare
        // whatever lies outside their radius.
        return UnityEngine.Object.Instantiate(Obj("Enemy"), new Vector3(5, 0, 45), Quaternion.identity);
    }

    [Fact]
    public void Job10_Movement()
    {
        Transform player = Obj("Player").transform;
        float z = player.position.z;
        // The distance walked in half a second is the baseline that the run must beat.
        Do("axis Vertical 1", "wait 0.5");
        float walked = player.position.z - z;
        Assert.True(walked > 0);
        Assert.True(Flag("Player", "IsWalking"));

        float energy = Stat(JBAttributeType.ENERGY);
        z = player.position.z;
        Do("click Player RunButtonPressed", "wait 0.5");
        Assert.True(Flag("Player", "IsRunning"));
        Assert.True(player.position.z - z > walked);
        Assert.True(Stat(JBAttributeType.ENERGY) < energy);

        energy = Stat(JBAttributeType.ENERGY);
        Do("axis Vertical 0", "wait 1");
        Assert.True(Flag("Player", "IsIdle"));
        Assert.True(Stat(JBAttributeType.ENERGY) > energy);

        float angle = player.eulerAngles.y;
        Do("axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        Assert.NotEqual(angle, player.eulerAngles.y);

        Rigidbody body = player.GetComponent<Rigidbody>();
        Do("click Player Jump");
        Assert.True(body.velocity.y > 0);
        Do("wait 2");
        // Lifted by hand to y = 3, the player is in the air, where a jump must add no upward
        // speed.
        player.position = new Vector3(player.position.x, 3, player.position.z);
        Do("click Player Jump");
        Assert.True(body.velocity.y <= 0);

        // Energy 10 turns on the vignette and the low-energy warning; a further energy update must
        // not repeat the warning, and at 50 the twirl is off.
        JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, 10);
        Assert.True(UnityEngine.Object.FindObjectOfType<VignetteAndChromaticAberration>().enabled);
        Assert.Contains("Your energy is low.", Popup());
        JBPopupManager.Instance.HidePopup();
        JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, 1, true);
        Assert.DoesNotContain("Your energy is low.", Popup());
        SetStat(JBAttributeType.ENERGY, 50);
        Assert.False(UnityEngine.Object.FindObjectOfType<Twirl>().enabled);

        // JBPlayerMovement on the scene's Walker: the joystick pushes it, the jump button lifts it, and it lands again.
        Transform walker = Obj("Walker").transform;
        z = walker.position.z;
        Do("axis Vertical 1", "wait 0.5", "axis Vertical 0");
        Assert.True(walker.position.z > z);
        Do("button Jump 1", "wait 0.2", "button Jump 0");
        Assert.True(walker.position.y > 0);
        Do("wait 2");
        Assert.Equal(0, walker.position.y);
    }

    [Fact]
    public void Job11_CombatAttackKillAndEat()
    {
        Enemy enemy = Obj("Enemy").GetComponent<Enemy>();
        float energy = Stat(JBAttributeType.ENERGY);
        // Touch and attack together leave energy 15 below the start, within the one-unit refill
        // margin of Energy.
        Do("touch Player Enemy");
        Attack();
        Energy(energy - 10 - 5);
        Assert.Equal("attackSfx", Sfx());
        // The enemy starts at 30 health, as the miss test shows: one hit leaves it alive and
        // knocked back, and three hits kill it.
        Assert.True(enemy.health < 30 && !enemy.IsDead);
        Assert.True(Flag("Enemy", "IsHurting"));
        Assert.NotEqual(Vector3.zero, enemy.GetComponent<Rigidbody>().velocity);
        Assert.False(FightManager.Instance.isAttacking);
        Attack();
        Attack();
        Assert.True(enemy.IsDead);
        Assert.True(Flag("Enemy", "IsDead"));
        // A dead enemy still leaves its attack state, and that exit clears IsAttacking.
        Do("state Enemy EnemyAttackBehaviour exit", "wait 0.1");
        Assert.False(Flag("Enemy", "IsAttacking"));

        SetStat(JBAttributeType.HEALTH, 50);
        SetStat(JBAttributeType.ENERGY, 50);
        // From 50 energy and 50 health, eating gives 75 and 65 and takes the enemy out of range;
        // the body goes two seconds after the eat state ends.
        Do("click Player Eat");
        Energy(75);
        Assert.Equal(65, Stat(JBAttributeType.HEALTH));
        Assert.False(Obj("Player").GetComponent<PlayerCollisionDetection>().isEnemyInRange);
        Do("state Player PlayerEatBehaviour exit", "wait 2");
        Assert.Null(Obj("Enemy"));

        SetStat(JBAttributeType.ENERGY, 0);
        Do("click Player Roar");
        Assert.Contains("Low Energy", Popup());
    }

    [Fact]
    public void AttackMissesWithoutTargetAndBreaksAnObstacle()
    {
        Attack();
        Assert.Equal("attackMissedSfx", Sfx());
        Assert.Equal(30, Obj("Enemy").GetComponent<Enemy>().health);

        DestructibleItem rock = Obj("Rock").GetComponent<DestructibleItem>();
        // The first hit wakes the rock, the third destroys it, and a later attack has no target
        // and misses.
        Do("touch Player Rock");
        Attack();
        Assert.False(rock.isSleeping);
        Attack();
        Attack();
        Do("wait 0.1");
        Assert.Null(Obj("Rock"));
        Attack();
        Assert.Equal("attackMissedSfx", Sfx());
    }

    [Fact]
    public void RoarStunsOnlyEnemiesInRadius()
    {
        // The roar costs 10 energy and stuns by making the Rigidbody kinematic, for less than four
        // seconds.
        GameObject far = FarEnemy();
        float energy = Stat(JBAttributeType.ENERGY);
        Do("click Player Roar");
        Energy(energy - 10);
        Assert.True(Flag("Player", "IsRoaring"));
        Assert.True(Obj("Enemy").GetComponent<Rigidbody>().isKinematic);
        Assert.False(far.GetComponent<Rigidbody>().isKinematic);
        Do("wait 4");
        Assert.False(Obj("Enemy").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void DrinkOnlyInRange()
    {
        // Away from water, drinking does nothing and the button stays hidden.
        SetStat(JBAttributeType.HEALTH, 50);
        SetStat(JBAttributeType.ENERGY, 50);
        Do("click Player Drink");
        Assert.Equal(50, Stat(JBAttributeType.HEALTH));
        Assert.False(Obj("drinkButton").activeSelf);

        Do("touch Player Water");
        Assert.True(Obj("drinkButton").activeSelf);
        // In range, one drink takes health and energy from 50 to 60; the state's exit clears
        // IsDrinking and stops the effect sound.
        Do("click Player Drink");
        Assert.Equal(60, Stat(JBAttributeType.HEALTH));
        Energy(60);
        Assert.True(Flag("Player", "IsDrinking"));
        Do("state Player PlayerDrinkBehaviour exit");
        Assert.False(Flag("Player", "IsDrinking"));
        Assert.False(Audio(false).isPlaying);

        // Touching the same water again gives no second drink.
        Do("touch Player Water", "click Player Drink");
        Assert.False(Obj("drinkButton").activeSelf);
        Assert.Equal(60, Stat(JBAttributeType.HEALTH));
    }

    [Fact]
    public void Job12_EnemyHurtsTakingEnergyThenHealthAndRestarts()
    {
        // The enemy's hit of 10 takes the last 5 energy and then 5 health, shows a blood overlay
        // and opens no popup.
        SetStat(JBAttributeType.ENERGY, 5);
        Do("touch Player Enemy");
        Energy(0);
        Assert.Equal(Stat(JBAttributeType.MAX_HEALTH) - 5, Stat(JBAttributeType.HEALTH));
        Assert.Contains(new[] { "blood1", "blood2" }, b => Obj(b).GetComponent<Image>().color.a > 0);
        Assert.True(Flag("Player", "IsHurting"));
        Assert.True(Flag("Enemy", "IsAttacking"));
        Assert.Null(Popup());

        float health = Stat(JBAttributeType.HEALTH);
        Do("state Enemy EnemyAttackBehaviour exit", "wait 0.1");
        Assert.True(Stat(JBAttributeType.HEALTH) < health);
        SetStat(JBAttributeType.ENERGY, 50);
        // The roar's stun keeps the enemy from attacking again within 2.8 seconds.
        Do("click Player Roar", "state Enemy EnemyAttackBehaviour exit", "wait 2.8");
        Assert.False(Flag("Enemy", "IsAttacking"));

        // At 0 energy and 5 health the next hit, within 0.3 seconds, kills the player; the popup's
        // middle option restarts with full energy and health.
        SetStat(JBAttributeType.ENERGY, 0);
        SetStat(JBAttributeType.HEALTH, 5);
        Do("wait 0.3");
        Assert.Equal(0, Stat(JBAttributeType.HEALTH));
        Assert.True(Flag("Player", "IsDead"));
        Assert.Contains("Out of Health", Popup());
        Do("click Popup OnMidOptionClicked", "wait 0.5");
        Assert.Equal(Stat(JBAttributeType.MAX_ENERGY), Stat(JBAttributeType.ENERGY));
        Assert.Equal(Stat(JBAttributeType.MAX_HEALTH), Stat(JBAttributeType.HEALTH));
        Assert.False(Flag("Player", "IsDead"));
    }

    [Fact]
    public void Job13_Pickups()
    {
        float coins = Stat(JBAttributeType.COIN), gems = Stat(JBAttributeType.GEM);
        // Each pickup adds one to its count and removes itself, spawning a firework and playing
        // the pickup sound.
        Do("touch Player Coin", "touch Player Gem", "wait 0.1");
        Assert.Equal(coins + 1, Stat(JBAttributeType.COIN));
        Assert.Equal(gems + 1, Stat(JBAttributeType.GEM));
        Assert.Null(Obj("Coin"));
        Assert.Null(Obj("Gem"));
        Assert.NotNull(Obj("Firework(Clone)"));
        Assert.Equal("pickupSfx", Sfx());

        // The beetle's popup is still hidden after five seconds and up by six, with time frozen;
        // ShowBugGlow resumes time and shows the first bug icon with its glow below full alpha.
        Do("touch Player Beetle", "wait 5");
        Assert.Null(Obj("Beetle"));
        Assert.False(Obj("bugCollectedPopup").activeSelf);
        Do("wait 1");
        Assert.True(Obj("bugCollectedPopup").activeSelf);
        Assert.Equal(0, Time.timeScale);
        string shown = Do("show bugCollectedPopup");
        Assert.Contains("Beetle", shown);
        Assert.Contains("Insect", shown);
        Assert.NotNull(Obj("bugCollectedPopup").GetComponentsInChildren<Image>().First(i => i.name == "bugicon").sprite);

        Do("click bugCollectedPopup ShowBugGlow", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Obj("bugIcon1").activeSelf);
        Assert.True(Obj("bugIcon1").GetComponentsInChildren<Image>()[1].canvasRenderer.GetAlpha() < 1);
    }

    [Fact]
    public void Job14_NukeAfterAllBugsDamagesWhatIsInRadiusAndResetsBugs()
    {
        GameObject far = FarEnemy();
        // Only the fifth bug, Ladybird, shows the super attack button.
        Do("touch Player Beetle", "touch Player Butterfly", "touch Player Dragonfly", "touch Player Firefly");
        Assert.False(Obj("superAttackButton").activeSelf);
        Do("touch Player Ladybird");
        Assert.True(Obj("superAttackButton").activeSelf);

        // The nuke sets time to 0.1, kills and pushes the enemy in its radius, spares the far
        // clone and hides the button; 1.5 seconds later time is normal and the rock is gone.
        Do("click Player SuperPowerNukeAttack");
        Assert.Equal(0.1f, Time.timeScale, 3);
        Assert.True(Obj("Enemy").GetComponent<Enemy>().IsDead);
        Assert.True(Flag("Enemy", "IsDead"));
        Assert.NotEqual(Vector3.zero, Obj("Enemy").GetComponent<Rigidbody>().velocity);
        Assert.False(far.GetComponent<Enemy>().IsDead);
        Assert.False(Obj("superAttackButton").activeSelf);
        Assert.Equal("nukeAttackSfx", Sfx());
        Do("wait 1.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Obj("Rock"));

        // Collecting all five again shows the button, which needs the nuke to have reset the
        // collected bugs.
        for (int id = 1; id <= 5; id++)
        {
            JBEvent.OnBugCollected(id);
        }
        Assert.True(Obj("superAttackButton").activeSelf);
    }

    [Fact]
    public void Job22_StateBehavioursResetTheirFlags()
    {
        Animator player = Obj("Player").GetComponent<Animator>();
        Animator enemy = Obj("Enemy").GetComponent<Animator>();
        // The flags are set by hand so that each exit can be seen clearing its own.
        foreach (string flag in new[] { "IsHurting", "IsJumping", "IsRoaring", "IsAttacking" })
        {
            player.SetBool(flag, true);
        }
        FightManager.Instance.isAttacking = true;
        Do("state Player PlayerHurtBehaviour exit", "state Player PlayerJumpBehaviour exit", "state Player PlayerRoarBehaviour exit",
            "state Player PlayerAttackBehaviour exit");
        Assert.DoesNotContain(new[] { "IsHurting", "IsJumping", "IsRoaring", "IsAttacking" }, player.GetBool);
        Assert.False(FightManager.Instance.isAttacking);

        // The pickup exit clears IsPickedUp and destroys itemInRange. The check uses == because a
        // destroyed Unity object is still a C# reference and equals null only through
        // UnityEngine.Object's operator.
        var item = new GameObject("Picked");
        player.SetBool("IsPickedUp", true);
        player.GetBehaviour<PickupItemBehaviour>().itemInRange = item;
        Do("state Player PickupItemBehaviour exit", "wait 0.1");
        Assert.False(player.GetBool("IsPickedUp"));
        Assert.True(item == null);

        // At normalized time 0.95, random idle picks IdleState 1 to 5 for the player and 1 to 3
        // for the enemy, whose pick must differ from the one made on entry.
        Do("state Player PlayerRandomIdleBehaviour enter", "state Player PlayerRandomIdleBehaviour update 0.95");
        Assert.InRange(player.GetInteger("IdleState"), 1, 5);
        Do("state Enemy EnemyIdleSubStateBehaviour enter");
        int idle = enemy.GetInteger("IdleState");
        Assert.InRange(idle, 1, 3);
        Do("state Enemy EnemyIdleBehaviour enter", "state Enemy EnemyIdleBehaviour update 0.95");
        Assert.InRange(enemy.GetInteger("IdleState"), 1, 3);
        Assert.NotEqual(idle, enemy.GetInteger("IdleState"));

        foreach (string flag in new[] { "IsHurting", "IsAttacking", "IsDead", "IsIdle" })
        {
            enemy.SetBool(flag, true);
        }
        // Together these exits clear all four flags, and the death exit also disables the
        // Animator.
        Do("state Enemy EnemyHurtBehaviour exit", "state Enemy EnemyAttackBehaviour exit", "state Enemy EnemyDeathBehaviour exit");
        Assert.DoesNotContain(new[] { "IsHurting", "IsAttacking", "IsDead", "IsIdle" }, enemy.GetBool);
        Assert.False(enemy.enabled);
    }
}
