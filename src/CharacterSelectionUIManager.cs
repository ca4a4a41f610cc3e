/*
 * Drives a character-selection screen: it shows player currency, XP and level, spawns one preview
 * model per character under a view panel, and lets the player cycle through them, buy locked ones
 * with coins, or go on to stage selection. The first time the panel is enabled it loads the
 * character data from the data provider, instantiates every model once and hands them to the
 * camera pan. After that, each selection change goes through SetCurrentCharacter, which swaps the
 * visible model, the texts and sprites, and the lock widgets. The index of the selected character
 * is kept between enables, so reopening the screen shows the same character.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils;
using Enums = FENRIREL.JB.Utils.Enums;

/// <summary>
/// This class is used to handle the character selection UI
/// </summary>
public class CharacterSelectionUiManager : MonoBehaviour
{
    /// <summary>
    /// Index shared by characters and charactersPrefabs; the wrap-around in the next and previous
    /// handlers keeps it between 0 and characters.Length - 1.
    /// </summary>
    private int currentCharacter;
    private GameObject[] charactersPrefabs;

    [SerializeField]
    private Text descriptionTitle;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Text characterName;
    [SerializeField]
    private Image characterThumbnail;
    [SerializeField]
    private Image characterStats;

    [SerializeField]
    private CharacterItem[] characters;

    [SerializeField]
    private GameObject characterViewPanel;

    [SerializeField]
    private CameraPan _cameraPan;

    [SerializeField]
    private Text coinsText;
    [SerializeField]
    private Text gemsText;
    [SerializeField]
    private Text xpText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Image xpBar;

    [SerializeField]
    private GameObject unlockButton;
    [SerializeField]
    private GameObject nameTile;
    [SerializeField]
    private GameObject mainMenuPanel;

    [SerializeField]
    private GameObject lockIcon;

    [SerializeField]
    private Text amountText;

    /// <summary>
    /// Indexed in step with characters, so it needs at least as many entries as there are
    /// characters, or PopulateCharacters goes out of range.
    /// </summary>
    [SerializeField]
    private Vector3[] characterLocalPositions;

    /// <summary>
    /// Guards the one-time load and instantiation in OnEnable, so later enables reuse the models
    /// already spawned.
    /// </summary>
    private bool isFirstTime = true;

    [SerializeField]
    private GameObject stageSelectionPanel;
    [SerializeField]
    private GameObject characterSelectionPanel;

    //Enables
    private void OnEnable()
    {
        // Runs on every enable, so the coin, gem, XP and level readouts are refreshed each time
        // the screen is reopened.
        UpdateUI();
        if (isFirstTime)
        {
            _cameraPan = FindObjectOfType<CameraPan>();
            // Replaces whatever was assigned to characters in the Inspector, and sizes the prefab
            // array to match it.
            characters = Singleton<DataProvider>.Instance.GetCharacterData();
            charactersPrefabs = new GameObject[characters.Length];
            PopulateCharacters();
            isFirstTime = false;
            // Called only after PopulateCharacters, so the camera pan receives an array that is
            // already filled with spawned models.
            _cameraPan.PopulateItems(charactersPrefabs);
        }
        characterViewPanel.SetActive(true);
        // The lookups in SetCurrentCharacter need charactersPrefabs to be filled, which the
        // first-time block above ensures.
        SetCurrentCharacter(currentCharacter);
    }

    // Use this for initialization
    void Start()
    {

    }

    //Loads all characters Prefabs as game objects.
    private void PopulateCharacters()
    {
        for (int i = 0; i < characters.Length; i++)
        {
            // Each model is loaded from the resource folder named in the character's path, with
            // "/Model" appended, and is spawned at the origin.
            charactersPrefabs[i] = Instantiate(Resources.Load(characters[i].path + "/Model"), Vector3.zero, Quaternion.identity) as GameObject;
            // World position is kept while parenting, but the next two lines then overwrite the
            // local scale and local position.
            charactersPrefabs[i].transform.SetParent(characterViewPanel.transform, true);
            charactersPrefabs[i].transform.localScale = Vector3.one;
            charactersPrefabs[i].transform.localPosition = characterLocalPositions[i];
            charactersPrefabs[i].SetActive(false);
        }
    }

    private void SetCurrentCharacter(int characterIndex)
    {
        // Hides every model first, so exactly one model is visible after the switch.
        DisableAllCharacters();
        charactersPrefabs[characterIndex].SetActive(true);
        descriptionTitle.text = characters[characterIndex].descriptionTitle;
        descriptionText.text = characters[characterIndex].descriptionText;
        characterName.text = characters[characterIndex].name;
        // The thumbnail and stats sprites come from the same resource folder as the model, under
        // "Thumbnail" and "Stats".
        characterThumbnail.sprite = Resources.Load<Sprite>(characters[characterIndex].path + "/Thumbnail");
        characterStats.sprite = Resources.Load<Sprite>(characters[characterIndex].path + "/Stats");
        //Code to handle user has purchased or not
        if (characters[currentCharacter].isLocked)
        {
            unlockButton.SetActive(true);
            nameTile.SetActive(false);
            lockIcon.SetActive(true);
            // For a locked character, the unlock button and lock icon replace the name tile, and
            // the price text shows the coin cost.
            amountText.text = "Buy for " + characters[characterIndex].coinsRequiredToUnlock;
        }
        else
        {
            unlockButton.SetActive(false);
            nameTile.SetActive(true);
            lockIcon.SetActive(false);
        }

        // Keeps the camera pan focused on the same index as the model that is now visible.
        _cameraPan.SetCurrentItem(characterIndex);
    }
    //Disable all the characters Prefabs as game objects.
    private void DisableAllCharacters()
    {
        for (int i = 0; i < charactersPrefabs.Length; i++)
        {
            charactersPrefabs[i].SetActive(false);
        }
    }

    //Invoked when next character button has been clicked.
    public void OnNextCharacterClicked()
    {
        // Wraps forward; for example, with 4 characters, index 3 becomes (3 + 1) % 4 = 0.
        currentCharacter = (currentCharacter + 1) % characters.Length;
        SetCurrentCharacter(currentCharacter);
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
    }

    //Invoked when previous character button has been clicked.
    public void OnPreviousCharacterClicked()
    {
        if (currentCharacter == 0)
        {
            // Wraps backward; with 4 characters, going back from index 0 selects index 3.
            currentCharacter = characters.Length - 1;
        }
        else
        {
            currentCharacter--;
        }

        SetCurrentCharacter(currentCharacter);
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
    }

    //Invoked when play button has been clicked, proceeds to stage selection if the character is unlocked.
    public void OnPlayButtonClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();

        // A locked character only gets a one-button popup, and the screen stays open.
        if (characters[currentCharacter].isLocked)
        { 
            var description = string.Format(Singleton<LanguageManager>.Instance.GetTextValue("str_506"), Singleton<LanguageManager>.Instance.GetTextValue("str_38"));
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_44", description, true, "str_35", null);
            MyDebug.Log("Character is Locked. Select unlocked Character");
        }
        else
        {
            // The banner is hidden only when JBUtil.IsNewUser returns false.
            if (!JBUtil.IsNewUser())
            {
                Singleton<AdManager>.Instance.HideBanner();
            }

            stageSelectionPanel.SetActive(true);
            // Stores the index, not the character data, so other code has to read it against the
            // same character list order.
            Singleton<GameManager>.Instance.selectedCharacter = currentCharacter;
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("CharacterSelection", "Click Button", "Play Button Clicks", -1);
            MyDebug.Log("OnPlayButtonClicked");
            characterViewPanel.SetActive(false);
            characterSelectionPanel.SetActive(false);
        }
    }

    //Invoked when user wants to unlock a locked character.
    public void OnUnlockButtonClicked()
    {

        //Checks if user has enough coins to perform the purchase.
        if (Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.COIN) >= characters[currentCharacter].coinsRequiredToUnlock)
        {
            // The confirmation popup receives UnlockCharacter as its callback; the purchase itself
            // happens in that callback, not here.
            Singleton<JBPopupManager>.Instance.ShowPopup("str_504", "str_505", false, "str_37","str_36", null, UnlockCharacter);
        }
        else
        {
            // Shown when the coin balance is below the unlock cost; nothing is bought in this
            // case.
            var description = string.Format(Singleton<LanguageManager>.Instance.GetTextValue("str_45"), Singleton<LanguageManager>.Instance.GetTextValue("str_38"));
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_44", description, true, "str_35", null);
        }
        // The click sound plays in both branches.
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
    }

    //If user has sufficient amount perform the purchase by reducing necessary amount from player coins.
    private void UnlockCharacter()
    {
        // Calls the wallet update with the unlock cost before the character's lock flag is
        // cleared.
        Singleton<JBPlayerManager>.Instance.UpdateWalletCoins(characters[currentCharacter].coinsRequiredToUnlock, false, false);
        characters[currentCharacter].isLocked = false;
        // Refreshes the view so the unlock button and lock icon disappear and the name tile shows
        // again.
        SetCurrentCharacter(currentCharacter);
        Singleton<JBPopupManager>.Instance.HidePopup();
    }

    //Invoked when back button has been clicked.
    public void OnBackButtonClicked()
    {
        mainMenuPanel.SetActive(true);
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("CharacterSelection", "Click Button", "Home Button Clicks", -1);
        // Deactivating this object means OnEnable runs again the next time the screen is opened,
        // which refreshes the stats and reselects the stored character.
        gameObject.SetActive(false);
        lockIcon.SetActive(false);
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
    }

    // Updates the Menu UI.
    void UpdateUI()
    {
        // Returns without changing any text while the player manager is missing or has no state.
        if (Singleton<JBPlayerManager>.Instance == null || !Singleton<JBPlayerManager>.Instance.HasState)
            return;

        coinsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.COIN) + "";
        gemsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.GEM) + "";

        float currentXp = (float)Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.XP);
        float maxXp = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.MAX_XP);
        xpText.text = JBUtil.GetProgress(currentXp, maxXp);
        // The bar fill is the current XP as a share of the maximum; for example, 50 of 200 XP
        // gives 0.25.
        xpBar.fillAmount = (float)currentXp / maxXp;

        currentXp = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.ENERGY);
        maxXp = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.MAX_ENERGY);

        currentXp = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.HEALTH);
        maxXp = Singleton<JBPlayerManager>.Instance.GetPlayerStat(Enums.JBAttributeType.MAX_HEALTH);

        levelText.text = Singleton<JBPlayerManager>.Instance.GetPlayerLevel() + "";

    }

    /// <summary>
    /// Asynchrounously loads the scene.
    /// </summary>
    /// <returns>The scene to load.</returns>
    /// <param name="sceneName">Scene name.</param>
    IEnumerator ASynchronousLoad(string sceneName)
    {
        AsyncOperation sceneLoadSynchronizer = SceneManager.LoadSceneAsync(sceneName);
        // With activation turned off, Unity holds the load at 0.9 progress until activation is
        // allowed again.
        sceneLoadSynchronizer.allowSceneActivation = false;
        while (sceneLoadSynchronizer.progress < 0.9f)
        {
            yield return null;
        }
        // Once loading reaches that point, the coroutine waits another 3 seconds before letting
        // the new scene activate.
        yield return new WaitForSeconds(3);
        sceneLoadSynchronizer.allowSceneActivation = true;
    }
}
