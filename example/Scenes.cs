/*
 * Builds the MainMenu and gameplay scenes in code. Register maps scene names, including one per
 * stage path read from Data/StagesState, to the two builder methods. Each builder creates objects
 * inactive with Make, wires fields with Set, marks some with Hide, then calls Finish. Finish fills
 * serialized fields, loads missing AudioClips from Audio/<field name> and activates every made
 * object not hidden. The made and hidden lists are shared and emptied by each Finish. DataHelper
 * and Manager call Finish at once, so their objects wake before the rest of the scene is built.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using FENRIREL.JB.Managers;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

// The two scenes as the engine would load them: only the objects the scripts look up or are wired to.
public static class Scenes
{
    /// <summary>
    /// Private fields included, which Set and Finish need in order to reach serialized fields.
    /// </summary>
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Objects made since the last Finish; Finish activates them and clears the list.
    /// </summary>
    static readonly List<GameObject> made = new List<GameObject>();
    /// <summary>
    /// The subset of made objects that Finish leaves inactive.
    /// </summary>
    static readonly HashSet<GameObject> hidden = new HashSet<GameObject>();

    /// <summary>
    /// Set by the builders and printed by Host's show command. Every name that leads to GamePlay
    /// sets it to GamePlayScene.
    /// </summary>
    public static string Current { get; private set; }

    /// <summary>
    /// Both GamePlay and GamePlayScene build the gameplay scene. Each stage from the
    /// Data/StagesState asset also gets the name "Resources/&lt;path&gt;/GamePlayScene" for the
    /// same builder.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("GamePlayScene", GamePlay);
        Engine.RegisterScene("GamePlay", GamePlay);
        foreach (StageItem stage in JsonConvert.DeserializeObject<StageItem[]>(Resources.Load<TextAsset>("Data/StagesState").text))
        {
            Engine.RegisterScene("Resources/" + stage.path + "/GamePlayScene", GamePlay);
        }
    }

    public static void MainMenu()
    {
        Current = "MainMenu";
        // The data helper is made and finished on its own first, so it is active before any
        // manager wakes.
        DataHelper();
        // One sound manager for the whole session: its music would play on beside a new one's.
        if (UnityEngine.Object.FindObjectOfType<SoundManager>() == null)
        {
            Manager<SoundManager>();
        }
        // Unlike SoundManager, these are made again on every MainMenu load.
        Manager<JBPlayerManager>();
        Manager<JBPopupManager>();
        Manager<JBStoreManager>();
        Manager<JBAchievementManager>();

        // The panels below are children of the canvas and all wake together at the final Finish,
        // after their fields are set.
        GameObject canvas = Canvas();
        // LoadingPanel, CharacterSelection and StageSelection start hidden, so only MainMenu shows
        // once Finish runs.
        GameObject loading = Hide(Make("LoadingPanel", canvas));
        GameObject main = Make("MainMenu", canvas, typeof(MainMenuUiManager));
        GameObject characters = Hide(Make("CharacterSelection", canvas, typeof(CharacterSelectionUiManager)));
        GameObject stages = Hide(Make("StageSelection", canvas, typeof(StageSelectionUiManager)));
        // Set reads field name, then value. A GameObject given for a component-typed field becomes
        // that object's component of the field's type.
        Set(main.GetComponent<MainMenuUiManager>(), "characterSelectionPanel", characters, "loadingPanel", loading);

        // Showcase sits under CharacterSelection, so Finish activates it but it stays inactive in
        // the hierarchy until that panel is shown.
        GameObject showcase = Make("Showcase", characters, typeof(CameraPan), typeof(ShowcaseManager));
        Set(showcase.GetComponent<CameraPan>(), "speed", 0.5f, "autoRotate", 1f, "rotateAutomatically", true);
        Set(showcase.GetComponent<ShowcaseManager>(), "_cameraPan", showcase.GetComponent<CameraPan>());
        // characterLocalPositions gets eight zero vectors.
        Set(characters.GetComponent<CharacterSelectionUiManager>(), "mainMenuPanel", main, "stageSelectionPanel", stages,
            "characterSelectionPanel", characters, "characterLocalPositions", new Vector3[8]);
        Set(stages.GetComponent<StageSelectionUiManager>(), "mainMenuPanel", main, "stageSelectionPanel", stages,
            "loadingPanel", loading, "lockIcon", Make("lockIcon", stages, typeof(Image)));

        GameObject language = Hide(Make("Language", canvas, typeof(JBLanguageUI)));
        var flags = new List<Sprite>();
        // One flag sprite per GameLanguage value, loaded from Images/Flags/<value name> in enum
        // order; a missing sprite leaves null in its slot.
        foreach (GameLanguage l in Enum.GetValues(typeof(GameLanguage)))
        {
            flags.Add(Resources.Load<Sprite>("Images/Flags/" + l));
        }
        // The three displayed flags are ordered previous, current, next.
        Set(language.GetComponent<JBLanguageUI>(), "flags", flags.ToArray(), "displayFlags", new[] {
            Make("previousFlag", language, typeof(Image)).GetComponent<Image>(),
            Make("currentFlag", language, typeof(Image)).GetComponent<Image>(),
            Make("nextFlag", language, typeof(Image)).GetComponent<Image>() });

        Set(Make("Intro", canvas, typeof(Animator), typeof(JBIntroUI)).GetComponent<JBIntroUI>(), "musicIndex", 3);
        GameObject story = Make("Story", canvas, typeof(Animator), typeof(JBStoryManager));
        // fullStory points back at the Story object itself.
        Set(story.GetComponent<JBStoryManager>(), "halfStory", 3, "musicIndex", 2, "fullStory", story);
        Make("DailyBonusManager", null, typeof(DailyBonusManager));
        // Wakes everything made since the last Manager call and leaves the hidden panels inactive.
        Finish();
    }

    public static void GamePlay()
    {
        Current = "GamePlayScene";
        DataHelper();
        // No SoundManager is made here; BugPowerUpManager is made only for gameplay.
        Manager<JBPopupManager>();
        Manager<JBStoreManager>();
        Manager<JBAchievementManager>();
        Manager<BugPowerUpManager>();

        GameObject canvas = Canvas();
        GameObject hud = Make("HUD", canvas, typeof(InGameUiManager));
        InGameUiManager ui = hud.GetComponent<InGameUiManager>();
        GameObject missions = Hide(Make("missionsPanel", hud, typeof(Animator)));
        // One icon per bug type, named bugIcon1 upward, each hidden and given a glow child.
        var bugIcons = new GameObject[JBConstants.BUGS_TYPE_COUNT];
        for (int i = 0; i < bugIcons.Length; i++)
        {
            bugIcons[i] = Hide(Make("bugIcon" + (i + 1), hud, typeof(Image)));
            Make("glow", bugIcons[i], typeof(Image));
        }
        // countLabel is the Text under a new badge object. The GameObjects given for
        // component-typed fields are resolved by Set.
        Set(ui, "countLabel", Badge(hud), "missionsPanel", missions, "missionsPanelAnimator", missions.GetComponent<Animator>(), "bugIcons", bugIcons,
            "coinIcon", Make("coinIcon", hud, typeof(Animator)), "xpIcon", Make("xpIcon", hud, typeof(Animator)),
            "drinkButton", Hide(Make("drinkButton", hud)), "sleepButton", Hide(Make("sleepButton", hud)),
            "superAttackButton", Hide(Make("superAttackButton", hud)), "bugInfoPanel", Hide(Make("bugInfoPanel", hud)),
            "bugCollectedPopup", Hide(Make("bugCollectedPopup", hud, typeof(BugCollectPopupManager))));
        // Minimap is only tagged; nothing is wired to it.
        Make("Minimap", canvas).tag = "Minimap";

        GameObject pause = Hide(Make("Pause", canvas, typeof(PauseMenuUIManager)));
        // These buttons live under the HUD but are wired to the pause menu.
        Set(pause.GetComponent<PauseMenuUIManager>(), "pauseButton", Make("pauseButton", hud, typeof(RectTransform)),
            "homeButton", Make("homeButton", hud, typeof(RectTransform)), "storeButton", Make("storeButton", hud, typeof(RectTransform)));
        GameObject store = Hide(Make("Store", canvas, typeof(JBStoreUI)));
        // Store tabs come in the order the names are given, which is also the order of the toggles
        // array.
        Set(store.GetComponent<JBStoreUI>(), "scrollItemPrefab", Resources.Load<GameObject>("Prefabs/UI/StoreItem"),
            "toggles", Tabs(store, "CurrencyTab", "HerbTab", "EnergyTab", "MeatTab"));
        GameObject inventory = Hide(Make("Inventory", canvas, typeof(JBInventoryUI)));
        Set(inventory.GetComponent<JBInventoryUI>(), "itemPrefab", Resources.Load<GameObject>("Prefabs/UI/InventoryItem"),
            "toggles", Tabs(inventory, "EnergyTab", "HerbTab", "MeatTab"));
        GameObject achievements = Hide(Make("Achievements", canvas, typeof(JBAchievementsUI)));
        Set(achievements.GetComponent<JBAchievementsUI>(), "itemPrefab", Resources.Load<GameObject>("Prefabs/UI/AchievementItem"),
            "countLabel", Badge(achievements));
        GameObject levelUp = Hide(Make("LevelUp", canvas, typeof(Animator), typeof(LevelUpUiManager)));
        Set(levelUp.GetComponent<LevelUpUiManager>(), "animator", levelUp.GetComponent<Animator>(),
            "_joystick", Make("Joystick", hud, typeof(ETCJoystick)).GetComponent<ETCJoystick>());
        // A second Set on the same HUD manager, done once the menus it points to exist.
        Set(ui, "pauseMenu", pause, "storeMenu", store, "inventoryMenu", inventory, "achievementMenu", achievements, "levelUpMenu", levelUp);

        GameObject tutorial = Hide(Make("Tutorial", canvas, typeof(TutorialUi)));
        // Three tutorial pages, of which only the first is left visible.
        var pages = new GameObject[3];
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i] = Make("page" + (i + 1), tutorial);
            if (i > 0)
            {
                Hide(pages[i]);
            }
        }
        Set(tutorial.GetComponent<TutorialUi>(), "pages", pages);
        Set(ui, "tutorialUi", tutorial.GetComponent<TutorialUi>());
        Make("Completion", canvas, typeof(Animator), typeof(JBCompletionUI));
        var blood = new[] { Make("blood1", canvas, typeof(Image)).GetComponent<Image>(), Make("blood2", canvas, typeof(Image)).GetComponent<Image>() };
        foreach (Image b in blood)
        {
            // Both blood overlays start fully transparent (alpha 0) and are handed to the player
            // controller below.
            b.color = new Color(1, 1, 1, 0);
        }

        GameObject spawn = Make("SpawnPoint", null);
        spawn.tag = JBConstants.PLAYER_SPAWN_POINT_TAG;
        // The rotate camera below is placed relative to this point and orbits it.
        spawn.transform.position = new Vector3(5, 0, 5);
        GameObject ground = Make("Ground", null, typeof(BoxCollider));
        ground.layer = LayerMask.NameToLayer("Terrain");
        // A thin 500 by 500 box on the Terrain layer.
        ground.GetComponent<BoxCollider>().size = new Vector3(500, 0.1f, 500);
        Make("Camera", null, typeof(AutoCam), typeof(VignetteAndChromaticAberration), typeof(Twirl), typeof(SepiaTone));

        // All player components come from one Make, so they wake together at Finish with their
        // fields already set.
        GameObject player = Make("Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(PlayerCollisionDetection), typeof(PlayerController));
        player.tag = "Player";
        player.GetComponent<Rigidbody>().mass = 60;
        Animator animator = player.GetComponent<Animator>();
        foreach (Type t in new[] { typeof(PlayerAttackBehaviour), typeof(PlayerDrinkBehaviour), typeof(PlayerEatBehaviour), typeof(PlayerHurtBehaviour),
            typeof(PlayerJumpBehaviour), typeof(PlayerRandomIdleBehaviour), typeof(PlayerRoarBehaviour), typeof(PlayerSleepBehaviour), typeof(PickupItemBehaviour) })
        {
            // One behaviour instance per type; Host's state command finds them by class name.
            animator.AddBehaviour((StateMachineBehaviour)Activator.CreateInstance(t));
        }
        Set(player.GetComponent<PlayerController>(), "walkSpeed", 5f, "blood", blood, "energyRefillRate", 0.5f, "explosionRadius", 10f, "superPowerForce", 500f,
            "upwardModifier", 1f, "NUKE_POWER_ATTACK_FORCE", new Vector3(0, 10, 10));

        GameObject enemy = Make("Enemy", null, typeof(Rigidbody), typeof(BoxCollider), typeof(Animator), typeof(Enemy), typeof(EnemyController));
        enemy.tag = "Enemy";
        Set(enemy.GetComponent<EnemyController>(), "damage", 10f);
        // Three units from the spawn point on both the x and z axes.
        enemy.transform.position = new Vector3(8, 0, 8);
        foreach (Type t in new[] { typeof(EnemyAttackBehaviour), typeof(EnemyDeathBehaviour), typeof(EnemyHurtBehaviour), typeof(EnemyIdleBehaviour), typeof(EnemyIdleSubStateBehaviour) })
        {
            enemy.GetComponent<Animator>().AddBehaviour((StateMachineBehaviour)Activator.CreateInstance(t));
        }
        // JBPlayerMovement on a body of its own, resting on the ground away from the player.
        Make("Walker", null, typeof(Rigidbody), typeof(BoxCollider), typeof(JBPlayerMovement)).transform.position = new Vector3(-10, 0, -10);
        GameObject water = Make("Water", null, typeof(BoxCollider));
        water.tag = PlayerCollisionDetection.WATER_TAG;
        // Placed well away from the spawn at (-20,0,0).
        water.transform.position = new Vector3(-20, 0, 0);
        Pickup("Coin", JBItemTag.Coin, new Vector3(0, 0.5f, 8));
        Pickup("Gem", JBItemTag.Gem, new Vector3(0, 0.5f, -8));
        string[] bugs = { "Beetle", "Butterfly", "Dragonfly", "Firefly", "Ladybird" };
        // Bug ids run from 1 to 5 in list order; each bug gets its name as item name and display
        // name, and the category Insect.
        for (int i = 0; i < bugs.Length; i++)
        {
            Set(Make(bugs[i], null, typeof(BoxCollider), typeof(BugPickupItem)).GetComponent<BugPickupItem>(), "id", i + 1, "itemName", bugs[i],
                "nameValue", bugs[i], "categoryValue", "Insect", "bugPopupIcon", Resources.Load<Sprite>("Images/Default"));
        }
        GameObject rock = Make("Rock", null, typeof(Rigidbody), typeof(BoxCollider), typeof(DestructibleItem));
        // Placed near the enemy and the coin.
        rock.transform.position = new Vector3(2, 0, 8);

        Make("BillBoard", null, typeof(BillBoard)).transform.position = new Vector3(15, 0, 5);
        Set(Make("AutoRotate", null, typeof(CFX_AutoRotate)).GetComponent<CFX_AutoRotate>(), "rotation", new Vector3(0, 90, 0));
        GameObject rotateCamera = Make("RotateCamera", null, typeof(CFX_Demo_RotateCamera));
        // Three up and ten back from the spawn point, which gives (5,3,-5).
        rotateCamera.transform.position = spawn.transform.position + new Vector3(0, 3, -10);
        Set(rotateCamera.GetComponent<CFX_Demo_RotateCamera>(), "rotationCenter", spawn.transform);
        Make("Sparks", null, typeof(ParticleSystem), typeof(CFX_AutoDestructShuriken));
        Make("Smoke", null, typeof(ParticleSystem), typeof(CFX_ShurikenThreadFix));
        Make("Floater", null, typeof(ItweenMoveBy));
        Text typed = Make("TypeWriter", canvas, typeof(Text)).GetComponent<Text>();
        // The text is set before the typewriter component is added.
        typed.text = "Find Tiroth";
        typed.gameObject.AddComponent<UITextTypeWriter>();
        // Hidden scroll view holding three item children.
        GameObject scroll = Hide(Make("CircularScroll", canvas, typeof(RawImage), typeof(ScrollRect), typeof(CircularScrollView)));
        Set(scroll.GetComponent<CircularScrollView>(), "scrollSpeed", 0.1f, "items", new[] { Make("item1", scroll).transform, Make("item2", scroll).transform, Make("item3", scroll).transform });
        Make("ListBank", null, typeof(ListBank));
        Make("Analytics", null, typeof(UnityAnalyticsCustomTest));
        Finish();
    }

    // The mission manager sits with the data helper, so the helper stays with it when it is kept across a scene load.
    static void DataHelper()
    {
        // Both components share one root object.
        JBDataHelper helper = Make("DataHelper", null, typeof(JBDataHelper), typeof(JBMissionManager)).GetComponent<JBDataHelper>();
        // Every data file is a TextAsset loaded from Resources; a path that does not resolve
        // leaves null in its field.
        Set(helper, "usePlayerPrefs", true, "playerDataFile", Resources.Load<TextAsset>("Data/PlayerState"),
            "storeDataFile", Resources.Load<TextAsset>(JBConstants.STORE_DATA_FILE_PATH), "characterDataFile", Resources.Load<TextAsset>("Data/CharactersState"),
            "stageDataFile", Resources.Load<TextAsset>("Data/StagesState"), "achievementsDataFile", Resources.Load<TextAsset>(JBConstants.ACHIEVEMENTS_DATA_FILE_PATH),
            "missionsDataFile", Resources.Load<TextAsset>(JBConstants.MISSIONS_DATA_FILE_PATH));
        // Finished on its own, so the helper is awake before anything that follows in the scene.
        Finish();
    }

    // Each singleton on its own root object; placing one replaces the instance kept from the last scene.
    static void Manager<T>() where T : Component
    {
        // The root object is named after the type and has no parent.
        Make(typeof(T).Name, null, typeof(T));
        Finish();
    }

    static GameObject Canvas()
    {
        GameObject canvas = Make("Canvas", null);
        canvas.tag = "Canvas";
        return canvas;
    }

    // A badge: the count label's parent, shown only while the count is above zero.
    static Text Badge(GameObject parent)
    {
        // The inner Make runs first, so badge is added to made before its countLabel child.
        return Make("countLabel", Make("badge", parent), typeof(Text)).GetComponent<Text>();
    }

    static Toggle[] Tabs(GameObject parent, params string[] names)
    {
        var toggles = new Toggle[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            // Each toggle gets a child named label that holds a Text.
            toggles[i] = Make(names[i], parent, typeof(Toggle)).GetComponent<Toggle>();
            Make("label", toggles[i].gameObject, typeof(Text));
        }
        return toggles;
    }

    static void Pickup(string name, JBItemTag tag, Vector3 position)
    {
        GameObject go = Make(name, null, typeof(BoxCollider), typeof(JBEnvironmentObserver));
        go.transform.position = position;
        // The item name is lower-cased, so Coin gives coin.
        Set(go.GetComponent<JBEnvironmentObserver>(), "tag", tag, "itemName", name.ToLower(), "destroyAfterHit", true);
    }

    // Built inactive so that Awake sees its fields set; Finish fills the rest and wakes it.
    static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        var go = new GameObject(name);
        // Deactivated before any AddComponent, so no component wakes here. SetParent with false
        // keeps the object's local coordinates under the new parent.
        go.SetActive(false);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        foreach (Type t in components)
        {
            go.AddComponent(t);
        }
        // Recorded so that the next Finish fills and activates it.
        made.Add(go);
        return go;
    }

    static GameObject Hide(GameObject go)
    {
        // Returns the same object so it can be chained around Make.
        hidden.Add(go);
        return go;
    }

    static void Finish()
    {
        // The first pass fills every made object while all are still inactive, and only the second
        // pass activates them. Each object's fields are therefore complete before any of them
        // wakes.
        foreach (GameObject go in made)
        {
            Engine.FillSerializedFields(go);
            foreach (Component c in go.GetComponents<Component>())
            {
                // Walks the type chain up to, but not including, MonoBehaviour, so AudioClip
                // fields on base classes are filled too. Only null fields are touched, so clips
                // already set are kept; a field named hitSound would get Audio/hitSound.
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
                    {
                        if (f.FieldType == typeof(AudioClip) && f.GetValue(c) == null)
                        {
                            f.SetValue(c, Resources.Load<AudioClip>("Audio/" + f.Name));
                        }
                    }
                }
            }
        }
        foreach (GameObject go in made)
        {
            // Activated in made order. A hidden object stays off, and objects under it are on
            // themselves but inactive in the hierarchy.
            go.SetActive(!hidden.Contains(go));
        }
        // Both lists are emptied, so the next builder step starts fresh.
        made.Clear();
        hidden.Clear();
    }

    // Sets serialized fields, public or private, by name: Set(component, "name", value, "name", value, ...).
    static void Set(object target, params object[] pairs)
    {
        // Pairs are read two at a time, and with an odd count the last name has no value, so
        // pairs[i + 1] throws.
        for (int i = 0; i < pairs.Length; i += 2)
        {
            FieldInfo field = null;
            // Searches from the target's own type up through its bases, so a private field
            // declared on a base class is found.
            for (Type t = target.GetType(); field == null && t != null; t = t.BaseType)
            {
                field = t.GetField((string)pairs[i], All | BindingFlags.DeclaredOnly);
            }
            object value = pairs[i + 1];
            // A GameObject given for a component-typed field becomes its component of that type,
            // or null if it has none. A component given for a GameObject field becomes its object.
            // Other values are stored as given, so the value's type must fit the field: 3 fits an
            // int field and 0.5f a float one.
            if (value is GameObject && typeof(Component).IsAssignableFrom(field.FieldType))
            {
                value = ((GameObject)value).GetComponent(field.FieldType);
            }
            else if (value is Component && field.FieldType == typeof(GameObject))
            {
                value = ((Component)value).gameObject;
            }
            // The name must match a declared field; otherwise field stays null and reading
            // FieldType above throws.
            field.SetValue(target, value);
        }
    }
}
