/*
 * Runs the stage selection panel. Each time it is enabled it refreshes the player's coins, gems,
 * XP and level, reloads stage data from DataProvider and redraws the stage at currentStage. Next
 * and previous wrap around the stage array, and each redraw loads that stage's sprites from
 * Resources and shows either its name or an unlock button with its price. Play refuses locked
 * stages with a popup; otherwise it loads the stage's scene asynchronously behind a loading panel
 * and records the index in GameManager.selectedStage. Unlock checks the player's coins and asks
 * for confirmation before UnlockStage runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

public class StageSelectionUiManager : MonoBehaviour
{

    /// <summary>
    /// Zero-based index into stages; it is not reset on disable, so reopening the panel shows the
    /// last stage viewed.
    /// </summary>
    private int currentStage;

    [SerializeField] private Text descriptionText;
    [SerializeField] private Text stageName;
    [SerializeField] private Image stageThumbnail;
    [SerializeField] private StageItem[] stages;
    [SerializeField] private GameObject coinsIcon;
   [SerializeField] private Text coinsText;
    [SerializeField] private Text gemsText;
    [SerializeField] private Text xpText;
    [SerializeField] private Text levelText;
    [SerializeField] private Image xpBar;
    [SerializeField] private GameObject unlockButton;
    [SerializeField] private GameObject nameTile;
    [SerializeField] private GameObject mainMenuPanel;
    [SerializeField] private GameObject lockIcon;
    [SerializeField] private Text amountText;
    [SerializeField]
    private GameObject loadingPanel;
    [SerializeField]
    private GameObject stageSelectionPanel;

    private void OnEnable()
    {
        UpdateUI();
        // Replaces the stages array, including any Inspector value, before SetCurrentStage reads
        // it.
        stages = Singleton<DataProvider>.Instance.GetStageData();
        SetCurrentStage(currentStage);

        Time.timeScale = 1;
    }
    // Use this for initialization
    void Start()
    {

    }

    private void SetCurrentStage(int stageIndex)
    {
        descriptionText.text = stages[stageIndex].descriptionText;
        stageName.text = stages[stageIndex].name;

        // Sprites come from Resources folders named by the stage path, e.g. path Forest loads
        // Forest/Thumbnail and Forest/Lock.
        stageThumbnail.sprite = Resources.Load<Sprite>(stages[stageIndex].path+"/Thumbnail");
        lockIcon.GetComponent<Image>().sprite = Resources.Load<Sprite>(stages[stageIndex].path + "/Lock");

        if (stages[currentStage].isLocked)
        {
            unlockButton.SetActive(true);
            nameTile.SetActive(false);
            lockIcon.SetActive(true);

            // Coin-priced stages show e.g. "Buy for 500" with the coin icon; in-app stages show
            // e.g. "Buy for $1.99" without it.
            if (!stages[stageIndex].isInApp)
            {
                amountText.text = "Buy for " + stages[stageIndex].coinsRequiredToUnlock;
                coinsIcon.SetActive(true);
            }
            else if (stages[stageIndex].isInApp)
            {
                amountText.text = "Buy for $" + stages[stageIndex].moneyRequiredToUnlock;
                coinsIcon.SetActive(false);
            }
        }
        else
        {
            unlockButton.SetActive(false);
            nameTile.SetActive(true);
            lockIcon.SetActive(false);
        }
    }

    public void OnNextCharacterClicked()
    {
        // Wraps forward: with 4 stages, index 3 becomes (3 + 1) % 4 = 0; stages must not be empty,
        // or the modulo divides by zero.
        currentStage = (currentStage + 1) % stages.Length;
        SetCurrentStage(currentStage);
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
    }

    public void OnPreviousCharacterClicked()
    {
        // Wraps backward: index 0 jumps to the last stage, e.g. 3 when there are 4.
        if (currentStage == 0)
        {
            currentStage = stages.Length - 1;
        }
        else
        {
            currentStage--;
        }
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
        SetCurrentStage(currentStage);
    }

    public void OnPlayButtonClicked()
    {

        Singleton<SoundManager>.Instance.PlayButtonClickSFX();

        // Locked stages only get the popup; the return skips loading and leaves selectedStage
        // unchanged.
        if (stages[currentStage].isLocked)
        {

            string message = string.Format(Singleton<LanguageManager>.Instance.GetTextValue("str_506"), Singleton<LanguageManager>.Instance.GetTextValue("str_38"));

            Singleton<FENRIREL.JB.Managers.JBPopupManager>.Instance.ShowOneButtonPopup("str_44",
                    message , true, "str_35");
            MyDebug.Log("Character is Locked. Select unlocked Character");
            return;
        }

        if (!JBUtil.IsNewUser())
        {
            Singleton<AdManager>.Instance.HideBanner();
        }

      
        Debug.LogError("name:"+ stages[currentStage].path + "/GamePlayScene");

        // Loads by path, e.g. stage path Forest gives Resources/Forest/GamePlayScene, which must
        // be a scene included in the build.
        StartCoroutine(ASynchronousLoad("Resources/" +stages[currentStage].path + "/GamePlayScene"));

        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("CharacterSelection", "Click Button", "Play Button Clicks", -1);
        MyDebug.Log("OnPlayButtonClicked");
        loadingPanel.SetActive(true);

        // Set after the load starts; the new scene cannot activate before this line because
        // ASynchronousLoad holds activation for at least three more seconds.
        Singleton<GameManager>.Instance.selectedStage = currentStage;
    }

    public void OnUnlockButtonClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();
        if (!stages[currentStage].isInApp)
        {
            // With enough coins, a two-button popup is shown with UnlockStage as its callback;
            // with too few, a one-button popup built from str_45 is shown.
            if (Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.COIN) >= stages[currentStage].coinsRequiredToUnlock)
            {
                Singleton<FENRIREL.JB.Managers.JBPopupManager>.Instance.ShowPopup("str_504",
                        "str_505", false, "str_37", "str_36", null, (UnlockStage));
            }
            else
            {
                string message = string.Format(Singleton<LanguageManager>.Instance.GetTextValue("str_45"), Singleton<LanguageManager>.Instance.GetTextValue("str_38"));

                Singleton<FENRIREL.JB.Managers.JBPopupManager>.Instance.ShowOneButtonPopup("str_44",
                    message, true, "str_35");
            }
        }
        else if(stages[currentStage].isInApp)
        {
        }
    }

    void UnlockStage()
    {
        // Passes the stage's coin price with false to the wallet update, marks this entry
        // unlocked, redraws so the unlock button gives way to the name tile, then hides the popup.
        Singleton<JBPlayerManager>.Instance.UpdateWalletCoins(stages[currentStage].coinsRequiredToUnlock, false);
        stages[currentStage].isLocked = false;

        SetCurrentStage(currentStage);
        Singleton<FENRIREL.JB.Managers.JBPopupManager>.Instance.HidePopup();
    }

    public void OnBackButtonClicked()
    {
        Singleton<SoundManager>.Instance.PlayButtonClickSFX();

        mainMenuPanel.SetActive(true);
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("CharacterSelection", "Click Button", "Home Button Clicks", -1);
        // Hidden explicitly because the lock icon is a separate object that SetCurrentStage may
        // have left active.
        lockIcon.SetActive(false);
        gameObject.SetActive(false);
    }

    private void UpdateUI()
    {
        // Skips the refresh when the player manager or its state is not ready, leaving the texts
        // as they were.
        if (Singleton<JBPlayerManager>.Instance == null || !Singleton<JBPlayerManager>.Instance.HasState)
        {
            return;
        }

        coinsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.COIN) + string.Empty;
        gemsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.GEM) + string.Empty;


        float currentValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.XP);
        float maxValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_XP);


        xpText.text = JBUtil.GetProgress(
            currentValue,
            maxValue);

        // Fill is the XP ratio, e.g. 30 of 120 XP gives 0.25 of the bar.
        xpBar.fillAmount =currentValue / maxValue;

        currentValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY);
        maxValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_ENERGY);

        currentValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.HEALTH);
        maxValue = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_HEALTH);


        levelText.text = Singleton<JBPlayerManager>.Instance.GetPlayerLevel() + string.Empty;
    }



    IEnumerator ASynchronousLoad(string sceneName)
    {


        AsyncOperation sceneLoadSynchronizer = SceneManager.LoadSceneAsync(sceneName);
        // Activation is held, the loop waits for progress 0.9, where Unity stops while activation
        // is held, and then three scaled seconds pass before the scene switches.
        sceneLoadSynchronizer.allowSceneActivation = false;


        while (sceneLoadSynchronizer.progress < 0.9f)
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);

        sceneLoadSynchronizer.allowSceneActivation = true;

    }
}
