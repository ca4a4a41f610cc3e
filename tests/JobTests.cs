/*
 * Walks through the game's screens and systems with commands sent through Do, and reads UI text,
 * stats, managers and prefs to confirm each job. The constructor starts the host before every test
 * and keeps what it printed in started. Restart quits and starts again with the same prefs, which
 * is how tests check what survives: unlocks, language, missions, claimed achievements and the
 * wallet. Play leaves the menu for the gameplay scene, and static hooks such as
 * JBIAPManager.AnswerPaid and JBEvent.AchievementUpdated are set back after use.
 */
using System;
using System.IO;
using System.Linq;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
using RenleRa.Json.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test per job of JOBS.md (those not in GameplayTests), each run from the start through the host's commands.
public class JobTests : SceneTest
{
    /// <summary>
    /// Output of the latest Start, read by the start-up checks for the first-play and ad messages.
    /// </summary>
    private string started;

    public JobTests()
    {
        Start();
    }

    private void Start()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Host.Start(null, prefs);
        Console.SetOut(console);
        started = output.ToString();
    }

    /// <summary>
    /// Quitting first ends the running session, so the new start loads only what was saved.
    /// </summary>
    private void Restart()
    {
        Engine.Quit();
        Start();
    }

    private static void Play()
    {
        Do("click MainMenu OnPlayButtonClicked", "wait 4");
    }

    private static string Text(string name)
    {
        return Obj(name).GetComponent<Text>().text;
    }

    [Fact]
    public void Job01_StartLoadsStateAndMenu()
    {
        // A fresh start reports a first play, plays the menu music and has stage, store and
        // mission data loaded.
        Assert.Contains("First Time Played", started);
        Assert.Equal("mainMenuBg", Audio(true).clip.name);
        Assert.NotEmpty(DataProvider.Instance.GetStageData());
        Assert.NotEmpty(JBStoreManager.Instance.FetchStoreItem(JBItemType.COIN));
        Assert.True(JBMissionManager.Instance.GetSkipMissionCost() >= 0);
        Do("click MainMenu SetActive false", "click CharacterSelection SetActive true");
        Assert.Equal(Stat(JBAttributeType.COIN) + "", Text("coinsText"));
        Assert.Equal("1", Text("levelText"));
        // After the tutorial is finished, the next start shows the banner ad.
        Do("click Story FinishTutorial");
        Restart();
        Assert.Contains("Ads: banner shown", started);
    }

    [Fact]
    public void Job02_IntroAndStory()
    {
        // Two NextShot clicks leave the intro animator's index at 3; the second story shot hides
        // the blocker after the part A music starts.
        Do("click Intro NextShot", "click Intro NextShot");
        Assert.Equal(3f, Obj("Intro").GetComponent<Animator>().GetFloat("index"));
        Do("click Intro FinishIntro", "click Story NextShot");
        Assert.Equal("storyBgPartA", Audio(true).clip.name);
        Do("click Story NextShot");
        Assert.False(Obj("blocker").activeSelf);
        // Finishing the tutorial hides the story, shows a popup naming Tiroth and switches back to
        // the menu music.
        Do("click Story FinishTutorial");
        Assert.False(Obj("Story").activeSelf);
        Assert.Contains("Tiroth", Popup());
        Assert.Equal("mainMenuBg", Audio(true).clip.name);
    }

    [Fact]
    public void Job03_MainMenuButtons()
    {
        // Rate and like open a URL, more games goes to the ads service, and the music volume
        // callback stores its argument.
        Assert.Contains("Application.OpenURL", Do("click MainMenu OnRateUsButtonClicked", "click MainMenu OnLikeUsButtonClicked"));
        Assert.Contains("Ads: more apps shown", Do("click MainMenu OnMoreGameButtonClicked"));
        Assert.Contains("OnFaceBookLoginButtonClicked", Do("click MainMenu OnFaceBookLoginButtonClicked"));
        Do("click MainMenu OnLeaderBoardButtonClicked", "click MainMenu OnAchievementsButtonClicked", "click MainMenu OnMusicVolumeChanged 0.5");
        Assert.Equal(0.5f, SoundManager.Instance.musicvolume);
        // Loading takes more than two seconds: the loading panel is still up at 2, and the
        // gameplay UI exists by 4.
        Do("click MainMenu OnPlayButtonClicked", "wait 2");
        Assert.True(Obj("LoadingPanel").activeInHierarchy);
        Do("wait 2");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<InGameUiManager>());
    }

    [Fact]
    public void Job04_CharacterSelection()
    {
        CharacterItem[] characters = DataProvider.Instance.GetCharacterData();
        // Index of the first locked character; the loops below press Next that many times,
        // starting from the first character.
        int locked = Array.FindIndex(characters, c => c.isLocked);
        // Previous from the first character wraps to the last one, and one Next brings the view
        // back to index 0.
        Do("click MainMenu SetActive false", "click CharacterSelection SetActive true", "click CharacterSelection OnPreviousCharacterClicked");
        Assert.Equal(characters[characters.Length - 1].name, Text("characterName"));
        Do("click CharacterSelection OnNextCharacterClicked");
        for (int i = 0; i < locked; i++)
        {
            Do("click CharacterSelection OnNextCharacterClicked");
        }
        Assert.Equal("Buy for " + characters[locked].coinsRequiredToUnlock, Text("amountText"));
        // Playing a locked character opens a popup instead. With 0 coins the unlock fails and the
        // wallet stays at 0; with the price plus 5 added, confirming with the right option leaves
        // 5 coins.
        Do("click CharacterSelection OnPlayButtonClicked");
        Assert.NotNull(Popup());
        Do("click Popup OnMidOptionClicked");
        JBPlayerManager.Instance.UpdateWalletCoins(0, false, true);
        Do("click CharacterSelection OnUnlockButtonClicked");
        Assert.Equal(0f, Stat(JBAttributeType.COIN));
        Do("click Popup OnMidOptionClicked");
        JBPlayerManager.Instance.UpdateWalletCoins(characters[locked].coinsRequiredToUnlock + 5, true);
        Do("click CharacterSelection OnUnlockButtonClicked", "click Popup OnRightOptionClicked");
        Assert.Equal(5f, Stat(JBAttributeType.COIN));
        // After a restart the unlock is still saved, so the character can be played: it becomes
        // selectedCharacter and the stage screen opens, whose back button returns to the main
        // menu.
        Restart();
        Assert.False(DataProvider.Instance.GetCharacterData()[locked].isLocked);
        Do("click MainMenu SetActive false", "click CharacterSelection SetActive true");
        for (int i = 0; i < locked; i++)
        {
            Do("click CharacterSelection OnNextCharacterClicked");
        }
        Do("click CharacterSelection OnPlayButtonClicked");
        Assert.True(Obj("StageSelection").activeSelf);
        Assert.Equal(locked, GameManager.Instance.selectedCharacter);
        Do("click StageSelection OnBackButtonClicked");
        Assert.True(Obj("MainMenu").activeSelf);
    }

    [Fact]
    public void Job05_StageSelection()
    {
        StageItem[] stages = DataProvider.Instance.GetStageData();
        // Next on the stage screen shows stage 1. Given exactly its price, unlocking leaves 0
        // coins, and playing loads the scene named from the stage's path,
        // Resources/<path>/GamePlayScene.
        Do("click StageSelection SetActive true", "click StageSelection OnNextCharacterClicked");
        Assert.Equal(stages[1].name, Text("stageName"));
        Do("click StageSelection OnPlayButtonClicked");
        Assert.NotNull(Popup());
        Do("click Popup OnMidOptionClicked");
        JBPlayerManager.Instance.UpdateWalletCoins(stages[1].coinsRequiredToUnlock, false, true);
        Do("click StageSelection OnUnlockButtonClicked", "click Popup OnRightOptionClicked");
        Assert.False(stages[1].isLocked);
        Assert.Equal(0f, Stat(JBAttributeType.COIN));
        Do("click StageSelection OnPlayButtonClicked", "wait 4");
        Assert.Equal(1, GameManager.Instance.selectedStage);
        Assert.Equal("Resources/" + stages[1].path + "/GamePlayScene", SceneManager.GetActiveScene().name);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<InGameUiManager>());
    }

    [Fact]
    public void Job06_CharacterShowcase()
    {
        Do("click MainMenu SetActive false", "click CharacterSelection SetActive true", "click Showcase OnBegin");
        CameraPan pan = UnityEngine.Object.FindObjectOfType<CameraPan>();
        // The model shown is the panel child at the pan's current index.
        Transform model = Obj("characterViewPanel").transform.GetChild(pan.GetCurrentItemID());
        float before = model.eulerAngles.y;
        Do("wait 1");
        Assert.Equal(before, model.eulerAngles.y, 3);
        // A drag of −20 horizontally turns the model by +10 degrees, half the distance with the
        // sign flipped; % 360 matches eulerAngles, which stay within 0 to 360, so 355 + 10
        // compares as 5.
        Do("click Showcase OnDrag -20,0");
        Assert.Equal((before + 10) % 360, model.eulerAngles.y, 3);
        // Once the drag ends, the model turns by itself within a second.
        Do("click Showcase OnDragEnd", "wait 1");
        Assert.NotEqual((before + 10) % 360, model.eulerAngles.y, 3);
    }

    [Fact]
    public void Job07_Language()
    {
        // The English text of str_35 is kept to compare with after the switch.
        string ok = LanguageManager.Instance.GetTextValue("str_35");
        // Browsing to another language and closing the panel without confirming leaves English in
        // place.
        Do("click Language SetActive true", "wait 0.1", "click Language OnNextLanguageClicked", "click Language SetActive false",
            "click Language SetActive true", "wait 0.1");
        Assert.Equal(GameLanguage.English, LanguageManager.Instance.CurrentLanguage);
        // Confirming with the popup's left option switches to Spanish: str_35 changes, while
        // asking for it in English still gives the old text.
        Do("click Language OnPreviousLanguageClicked", "click Language OnLanguageSelectClicked", "click Popup OnLeftOptionClicked");
        Assert.Equal(GameLanguage.Spanish, LanguageManager.Instance.CurrentLanguage);
        Assert.NotEqual(ok, LanguageManager.Instance.GetTextValue("str_35"));
        Assert.Equal(ok, LanguageManager.Instance.GetTextValue("str_35", GameLanguage.English.ToString()));
        JBAchievement first = JBAchievementManager.Instance.GetAchievements()[0];
        Assert.Equal(first.Name, first.GetLocalizedName());
        Restart();
        Assert.Equal(GameLanguage.Spanish, LanguageManager.Instance.CurrentLanguage);
    }

    [Fact]
    public void Job08_DailyBonus()
    {
        Assert.Null(Obj("DailyBonus(Clone)"));
        // lastPlayedTime is stored as DateTime.ToBinary text; moving it 30 hours back makes the
        // next start open the daily bonus and report the banner ad hidden.
        PlayerPrefs.SetString("lastPlayedTime", DateTime.Now.AddHours(-30).ToBinary().ToString());
        Restart();
        Assert.NotNull(Obj("DailyBonus(Clone)"));
        Assert.Contains("Ads: banner hidden", started);
    }

    [Fact]
    public void Job09_SpawnAndHud()
    {
        Play();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The player starts at the spawn point's x and z and runs at the first character's speed,
        // and the HUD shows coins, level 1 and a mission.
        Assert.Equal(Obj("SpawnPoint").transform.position.x, player.transform.position.x);
        Assert.Equal(Obj("SpawnPoint").transform.position.z, player.transform.position.z);
        Assert.Equal(DataProvider.Instance.GetCharacterData()[0].speed, player.GetComponent<PlayerController>().runSpeed);
        Assert.Equal(Stat(JBAttributeType.COIN) + "", Text("coinsText"));
        Assert.Equal("1", Text("levelText"));
        Assert.NotEmpty(Text("currentMisionText"));
        // The energy bar's fill is energy divided by max energy, so 80 of 100 shows 0.8.
        Assert.Equal(Stat(JBAttributeType.ENERGY) / Stat(JBAttributeType.MAX_ENERGY), Obj("energyBar").GetComponent<Image>().fillAmount);
        Assert.Equal("gameplayBg1", Audio(true).clip.name);
    }

    [Fact]
    public void Job15_Missions()
    {
        Play();
        string next = Text("nextMisionText");
        float xp = Stat(JBAttributeType.XP);
        // Given exactly the skip price, a skip makes the next mission current, raises XP and shows
        // the completion panel.
        JBPlayerManager.Instance.UpdateWalletCoins(JBMissionManager.Instance.GetSkipMissionCost(), true);
        Do("click HUD OnSkipMissionClicked");
        Assert.Equal(next, Text("currentMisionText"));
        Assert.True(Stat(JBAttributeType.XP) > xp);
        Assert.True(Obj("Completion").activeSelf);
        // With a price above 0 and an empty wallet, the skip is refused with a popup.
        if (JBMissionManager.Instance.GetSkipMissionCost() > 0)
        {
            JBPlayerManager.Instance.UpdateWalletCoins(0, false, true);
            Do("click HUD OnSkipMissionClicked");
            Assert.NotNull(Popup());
        }
        JBPlayerManager.Instance.UpdateWalletCoins(5000, true);
        string done = LanguageManager.Instance.GetTextValue("str_58");
        float completed = 0;
        // Keeps the last value sent for the mission achievement; once skipping brings up str_58,
        // it must equal the number of missions, and the 30-try limit ends the loop if that text
        // never shows.
        EventHandler<AchievementArgs> count = (sender, args) => completed = args.AchievementKey == JBConstants.ACHIEVEMENT_MISSION_KEY ? args.AchievementValue : completed;
        JBEvent.AchievementUpdated += count;
        for (int i = 0; i < 30 && Text("currentMisionText") != done; i++)
        {
            Do("click HUD OnSkipMissionClicked");
        }
        JBEvent.AchievementUpdated -= count;
        Assert.Equal(UnityEngine.Object.FindObjectOfType<JBDataHelper>().MissionsToData().Length, completed);
        // After a restart the missions stay done, and a skip then gives no XP.
        Restart();
        Play();
        Assert.Equal(done, Text("currentMisionText"));
        xp = Stat(JBAttributeType.XP);
        Do("click HUD OnSkipMissionClicked");
        Assert.Equal(xp, Stat(JBAttributeType.XP));
    }

    [Fact]
    public void Job16_LevelUp()
    {
        Play();
        float coins = Stat(JBAttributeType.COIN);
        float maxXP = Stat(JBAttributeType.MAX_XP);
        // Energy is lowered first so that the refill on closing the level-up panel can be seen.
        JBPlayerManager.Instance.DecreaseEnergy(30);
        JBPlayerManager.Instance.UpdateXP(maxXP - 10);
        Assert.Equal(1, JBPlayerManager.Instance.GetPlayerLevel());
        // The check expects XP to carry over: with maxXP 100 and 90 XP before, 90 + 200 − 100 =
        // 190, which is 2 × maxXP − 10.
        Assert.Contains("Level 2 Completed", Do("click JBPlayerManager UpdateXP " + maxXP * 2));
        Assert.Equal(2, JBPlayerManager.Instance.GetPlayerLevel());
        Assert.Equal(maxXP * 2 - 10, Stat(JBAttributeType.XP));
        Assert.True(Obj("LevelUp").activeSelf);
        Assert.Equal("x " + GameManager.Instance.LevelItems[0].CoinCount, Text("coinsCountText"));
        // Closing the panel pays the first level item's coins and fills energy.
        Do("click LevelUp OnCloseButtonClicked");
        Assert.Equal(coins + GameManager.Instance.LevelItems[0].CoinCount, Stat(JBAttributeType.COIN));
        Assert.True(JBPlayerManager.Instance.IsEnergyFull());
    }

    [Fact]
    public void Job17_Store()
    {
        Play();
        Do("click HUD OnStoreButtonClicked");
        // The store pauses time while open and lists one row for each gem and coin item.
        Assert.Equal(0f, Time.timeScale);
        JBStoreItemUI[] rows = UnityEngine.Object.FindObjectsOfType<JBStoreItemUI>();
        Assert.Equal(JBStoreManager.Instance.FetchStoreItem(JBItemType.GEM).Length + JBStoreManager.Instance.FetchStoreItem(JBItemType.COIN).Length, rows.Length);
        float gems = Stat(JBAttributeType.GEM);
        JBStoreItem coinPack = JBStoreManager.Instance.FetchStoreItem(JBItemType.COIN)[0];
        JBStoreItem gemPack = JBStoreManager.Instance.FetchStoreItem(JBItemType.GEM)[0];
        string failed = LanguageManager.Instance.GetTextValue("str_55");
        // Coin packs are paid in gems, in whole units of ItemCost. Gem packs go through in-app
        // purchase and fail until JBIAPManager.AnswerPaid is set, which is undone at once because
        // the flag is static.
        Do("click \"" + coinPack.Name + "\" BuyItem");
        Assert.Equal(gems - (int)coinPack.ItemCost, Stat(JBAttributeType.GEM));
        Do("click Popup OnMidOptionClicked", "click \"" + gemPack.Name + "\" BuyItem");
        Assert.Contains(failed, Popup());
        JBIAPManager.AnswerPaid = true;
        Do("click Popup OnMidOptionClicked", "click \"" + gemPack.Name + "\" BuyItem");
        JBIAPManager.AnswerPaid = false;
        Assert.Equal(gems - (int)coinPack.ItemCost + gemPack.ItemCount, Stat(JBAttributeType.GEM));
        JBPlayerManager.Instance.UpdateWalletGems(0, false, true);
        Do("click Popup OnMidOptionClicked", "click \"" + coinPack.Name + "\" BuyItem");
        Assert.Contains(failed, Popup());
        Do("click Popup OnMidOptionClicked", "click Store OnMeatTabClicked");
        JBStoreItem meat = JBStoreManager.Instance.FetchStoreItem(JBItemType.MEAT)[0];
        // The meat price turns red when the wallet cannot pay and white again when it can; a paid
        // meat costs exactly ItemCost coins.
        JBPlayerManager.Instance.UpdateWalletCoins(0, false, true);
        Assert.Equal(Color.red, Obj("itemCost").GetComponent<Text>().color);
        Do("click \"" + meat.Name + "\" BuyItem");
        Assert.Contains(failed, Popup());
        JBPlayerManager.Instance.UpdateWalletCoins(10000, true);
        Assert.Equal(Color.white, Obj("itemCost").GetComponent<Text>().color);
        Do("click Popup OnMidOptionClicked", "click \"" + meat.Name + "\" BuyItem");
        Assert.Equal(10000 - meat.ItemCost, Stat(JBAttributeType.COIN));
        // Buying through the energy tab's itemName object opens a popup, and closing the store
        // resumes time.
        Do("click Store OnEnergyTabClicked", "click itemName BuyItem");
        Assert.NotNull(Popup());
        Do("click Popup OnMidOptionClicked", "click Store OnCloseButtonClicked");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Job18_Inventory()
    {
        Play();
        // Hurting the player first leaves room for the energy item; using one raises energy and
        // takes one off the row's count.
        Do("click Player Hurt 50", "click HUD OnInventoryButtonClicked");
        Assert.NotEmpty(Text("animalFactText"));
        JBInventoryItemUI row = UnityEngine.Object.FindObjectOfType<JBInventoryItemUI>();
        string count = row.GetComponentsInChildren<Text>().First(t => t.name == "itemCount").text;
        float energy = Stat(JBAttributeType.ENERGY);
        Do("click itemCount UseItem");
        Assert.True(Stat(JBAttributeType.ENERGY) > energy);
        Assert.Equal((int.Parse(count) - 1) + "", row.GetComponentsInChildren<Text>().First(t => t.name == "itemCount").text);
        // At full energy, using an energy item is refused with a popup.
        JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, Stat(JBAttributeType.MAX_ENERGY));
        Do("click Inventory OnEnergyTabClicked", "click itemCount UseItem");
        Assert.NotNull(Popup());
    }

    [Fact]
    public void Job19_Achievements()
    {
        Play();
        // Missions are skipped, paid from 5000 coins, until the coin achievement completes, at
        // most 30 times.
        JBAchievement achievement = JBAchievementManager.Instance.GetAchievements().First(a => a.AchievementKey == "ach_complete_coin");
        JBPlayerManager.Instance.UpdateWalletCoins(5000, true);
        for (int i = 0; i < 30 && achievement.State != JBAchievementState.COMPLETED; i++)
        {
            Do("click HUD OnSkipMissionClicked");
        }
        Assert.Equal(JBAchievementState.COMPLETED, achievement.State);
        Do("click HUD SetActive true", "click Achievements SetActive true");
        Assert.NotEqual("0", Text("countLabel"));
        float coins = Stat(JBAttributeType.COIN);
        JBAchievement open = JBAchievementManager.Instance.GetAchievements().First(a => a.State < JBAchievementState.COMPLETED);
        // Claiming an unfinished achievement does nothing; claiming the completed one twice pays
        // its reward once and marks it claimed, which survives a restart.
        Do("click \"" + open.Name + "\" ClaimAchievement", "click \"" + achievement.Name + "\" ClaimAchievement", "click \"" + achievement.Name + "\" ClaimAchievement");
        Assert.NotEqual(JBAchievementState.CLAIMED, open.State);
        Assert.Equal(JBAchievementState.CLAIMED, achievement.State);
        Assert.Equal(coins + achievement.RewardPoints, Stat(JBAttributeType.COIN));
        Restart();
        Play();
        Assert.Equal(JBAchievementState.CLAIMED, JBAchievementManager.Instance.GetAchievements().First(a => a.ID == achievement.ID).State);
    }

    [Fact]
    public void Job20_PauseAndHudButtons()
    {
        Play();
        // Pause freezes time. The map button hides the minimap and moves the home button to y =
        // 3.6; vibration turns on and the effects volume is stored.
        Do("click HUD OnPauseButtonClicked");
        Assert.Equal(0f, Time.timeScale);
        Do("click Pause OnMapButtonClicked mapStateText");
        Assert.False(Obj("Minimap").activeSelf);
        Assert.Equal(3.6f, Obj("homeButton").GetComponent<RectTransform>().anchoredPosition.y, 3);
        Do("click Pause OnVibrationButtonClicked vibrationStateText", "click Pause OnSfxVolumeChanged 0.3");
        Assert.True(GameManager.Instance.ShouldVibrate);
        Assert.Equal(0.3f, SoundManager.Instance.sfxvolume);
        Do("click Pause OnCloseButtonClicked");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("Ads: more apps shown", Do("click Pause SetActive true", "click Pause OnMoreGameButtonClicked", "click Pause OnCloseButtonClicked"));
        Do("click HUD OnMissionDetailsClicked");
        Assert.True(Obj("missionsPanel").activeSelf);
        Do("wait 4");
        Assert.False(Obj("missionsPanel").activeSelf);
        Do("click HUD OnTutorialButtonClicked");
        Assert.True(Obj("Tutorial").activeSelf);
        Do("click Tutorial OnNextButtonClicked", "click Tutorial HideTutorial", "click HUD OnBugInfoButtonClicked");
        Assert.True(Obj("bugInfoPanel").activeSelf);
        // Going home, confirmed with the left option, loads the main menu with exactly one looping
        // sound playing, so the gameplay music is not left running.
        Do("click HUD OnBugInfoCloseButtonClicked", "click HUD OnHomeButtonClicked", "click Popup OnLeftOptionClicked", "wait 0.1");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<MainMenuUiManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && a.loop));
    }

    [Fact]
    public void Job21_SaveAndLoad()
    {
        Play();
        // Going to the background saves, so the player JSON read from the prefs file holds the
        // coin just picked up.
        Do("touch Player Coin", "background 1");
        float coins = Stat(JBAttributeType.COIN);
        // The prefs file as the app left it in the background, where it may be killed without quitting.
        Engine.PrefsPath = prefs;
        Assert.Equal(coins, UnityEngine.Object.FindObjectOfType<JBDataHelper>().PlayerJsonToData().Wallet.Coins);
        // A fractional energy loss and a skipped mission must come back after the restart,
        // together with the coins, mission index 1 and the first mission's full progress.
        JBPlayerManager.Instance.DecreaseEnergy(10.5f);
        Do("click HUD OnSkipMissionClicked");
        float energy = Stat(JBAttributeType.ENERGY);
        coins = Stat(JBAttributeType.COIN);
        Restart();
        Assert.Equal(coins, Stat(JBAttributeType.COIN));
        Assert.Equal(energy, Stat(JBAttributeType.ENERGY));
        Assert.Equal(1, PlayerPrefs.GetInt("missionindexkey"));
        JBMission first = UnityEngine.Object.FindObjectOfType<JBDataHelper>().MissionsToData()[0];
        Assert.Equal(first.TargetProgress, first.CurrentProgress);
    }

    [Fact]
    public void Job23_SmallComponents()
    {
        Play();
        Transform billboard = Obj("BillBoard").transform;
        Vector3 toPlayer = GameObject.FindGameObjectWithTag("Player").transform.position - billboard.position;
        // The billboard faces the player to within 0.01 of the unit direction.
        Assert.True((billboard.forward - toPlayer.normalized).magnitude < 0.01f);
        Assert.NotNull(Obj("Sparks"));
        // At first the typewriter has typed only part of "Find Tiroth", and Sparks still exists.
        Assert.StartsWith("Find", Text("TypeWriter"));
        Assert.NotEqual("Find Tiroth", Text("TypeWriter"));
        ParticleSystem smoke = Obj("Smoke").GetComponent<ParticleSystem>();
        // playOnAwake is turned off first, so particles playing after the object is re-enabled are
        // started by the game, not by the particle system's setting.
        smoke.playOnAwake = false;
        Do("click Smoke SetActive false", "click Smoke SetActive true");
        Assert.True(smoke.isPlaying && smoke.enableEmission);
        float x = Obj("Floater").transform.position.x;
        float turn = Obj("AutoRotate").transform.eulerAngles.y;
        Transform orbit = Obj("RotateCamera").transform, centre = Obj("SpawnPoint").transform;
        Vector3 at = orbit.position;
        Do("wait 1.5");
        Assert.NotEqual(at, orbit.position);
        // After 1.5 seconds the camera has moved along its orbit at the same distance from the
        // spawn point, the floater has risen, the rotator has turned, the text is complete and
        // Sparks is gone.
        Assert.Equal(Vector3.Distance(at, centre.position), Vector3.Distance(orbit.position, centre.position), 3);
        float top = Obj("Floater").transform.position.x;
        Assert.True(top > x);
        Assert.NotEqual(turn, Obj("AutoRotate").transform.eulerAngles.y);
        Assert.Equal("Find Tiroth", Text("TypeWriter"));
        Assert.Null(Obj("Sparks"));
        Do("wait 1");
        Assert.True(Obj("Floater").transform.position.x < top);
        // The list bank's last entry is "10", and the tutorial's next button swaps page1 for
        // page2.
        Assert.Equal("10", ListBank.Instance.getListContent(ListBank.Instance.getListLength() - 1));
        Do("click HUD OnTutorialButtonClicked", "click Tutorial OnNextButtonClicked");
        Assert.True(Obj("page2").activeSelf);
        Assert.False(Obj("page1").activeSelf);
        // Scrolled into the lower half, each change brings the last item to the top.
        Transform scroll = Obj("CircularScroll").transform;
        // If the children start as item1, item2, item3, the first change gives item3, item1, item2
        // and the second gives item2, item3, item1.
        Do("click CircularScroll SetActive true", "click CircularScroll ValueChanged 0,0", "click CircularScroll ValueChanged 0,0");
        Assert.Equal(new[] { "item2", "item3", "item1" }, Enumerable.Range(0, 3).Select(i => scroll.GetChild(i).name));
    }

    [Fact]
    public void Job24_Samples()
    {
        // Playing sends the sample user's gender and birth year to analytics, and the JSON sample
        // prints 4.
        string sent = Do("click MainMenu OnPlayButtonClicked", "wait 4");
        Assert.Contains("Analytics.SetUserGender: Female", sent);
        Assert.Contains("Analytics.SetUserBirthYear: 2014", sent);
        Assert.Equal("4", Do("click JNSimpleObjectSample Sample").Trim());
    }
}
