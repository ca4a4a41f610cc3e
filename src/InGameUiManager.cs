/*
 * Drives the in-game HUD. Awake first fills the coin, gem, XP, energy and level displays from the
 * player manager's stored state, then subscribes to the game events that keep them current, and
 * OnDestroy unsubscribes. Attribute events update texts and fill bars, blink icons, and switch two
 * camera image effects on while energy is below 18 percent. A bug pickup waits 5.5 seconds, then
 * freezes time and shows a popup; dismissing it restores time and blinks the matching bug icon.
 * Button handlers pause time before opening menus, and the mission details panel toggles with a
 * timed auto-hide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Events;
using FENRIREL.JB.Utils;
using UnityStandardAssets.ImageEffects;

public class InGameUiManager : MonoBehaviour {

    #region Member Variables
    public SoundManager _soundManager;

    #region UI
    [SerializeField]
    private Text countLabel;

    [SerializeField]
    private GameObject pauseMenu;

    [SerializeField]
    private GameObject levelUpMenu;

    [SerializeField]
    private GameObject inventoryMenu;

    [SerializeField]
    private GameObject storeMenu;

    [SerializeField]
    private GameObject achievementMenu;

    [SerializeField]
    private GameObject drinkButton;

    [SerializeField]
    private GameObject eatButton;

    [SerializeField]
    private GameObject sleepButton;

    [SerializeField]
    private GameObject superAttackButton;

    [SerializeField]
    private GameObject[] bugIcons;

    [SerializeField]
    private GameObject bugInfoPanel;

    [SerializeField]
    private TutorialUi tutorialUi;

    [SerializeField]
    private GameObject coinIcon;

    [SerializeField]
    private GameObject xpIcon;

    public Text coinsText;
    public Text gemsText;
    public Text xpText;
    public Text levelText;
    public Text energyText;
    public Text healthText;

    public Text currentMisionText;
    public Text currentMissionStats;
    public Text nextMisionText;

    public GameObject missionsPanel;
    public Animator missionsPanelAnimator;

    public Image missionBg;
    public Image currentMissionBar;
    public Image energyBar;
    public Image healthBar;
    public Image xpBar;

    #endregion
    /// <summary>
    /// Current speed for Mathf.SmoothDamp in BarFiller, passed by ref so it carries across frames.
    /// </summary>
    private float velocity;
    /// <summary>
    /// Set by OnMissionUpdate when the mission id is null or empty; while true,
    /// OnMissionDetailsClicked does nothing.
    /// </summary>
    private bool disableMissions;

    #endregion

    #region Unity Methods
    private UnityStandardAssets.ImageEffects.SepiaTone sepiaTone;

    /// <summary>
    /// Filled lazily on first use in ShowCameraEffect and reused after that.
    /// </summary>
    private VignetteAndChromaticAberration imageEffect1;
    private Twirl imageEffect2;

    [SerializeField]
    private GameObject bugCollectedPopup;
    /// <summary>
    /// Holds the id from OnBugColected until ShowBugGlow reads it, so a second pickup before the
    /// popup is dismissed overwrites the first.
    /// </summary>
    private int collectedBugId;


    /// <summary>
    /// UpdateUI runs before the subscriptions so the HUD starts from stored values, and later
    /// events keep it in sync; UpdateUI returns early when the player manager has no state yet.
    /// </summary>
    void Awake()
    {
        UpdateUI();

        JBEvent.AttributeChanged += OnAttributeChanged;
        JBEvent.PlayerAction += OnPlayerAction;
        JBEvent.SuperPowerReady += OnSuperPowerReady;
        JBEvent.BugCollected += OnBugColected;

        JBEvent.AchievementCountUpdated += OnAchievementCountUpdated;
        JBEvent.MissionUpdated += OnMissionUpdate;
    }


    void Start()
    {
        // The button handlers play their click sound through this reference, so they depend on
        // Start having run.
        _soundManager = Singleton<GameManager>.Instance._soundManager;
    }

    /// <summary>
    /// The events are reached through the type name, so they are static and would keep calling this
    /// component after it is destroyed unless every Awake subscription is removed here.
    /// </summary>
    void OnDestroy()
    {

        JBEvent.AttributeChanged -= OnAttributeChanged;
        JBEvent.PlayerAction -= OnPlayerAction;
        JBEvent.SuperPowerReady -= OnSuperPowerReady;
        JBEvent.AchievementCountUpdated -= OnAchievementCountUpdated;
        JBEvent.BugCollected -= OnBugColected;
        JBEvent.MissionUpdated -= OnMissionUpdate;
    }
    #endregion

    #region Event Methods
    void OnAttributeChanged(object sender, AttributeArgs args)
    {
        switch (args.AttributeType)
        {
            case JBAttributeType.COIN:
                // Appending string.Empty turns the numeric value into its text form.
                coinsText.text = args.AttributeValue + string.Empty;
                BlinkCoinUi();
                break;

            case JBAttributeType.GEM:
                gemsText.text = args.AttributeValue + string.Empty;
                break;

            case JBAttributeType.XP:
                // The current value is floored and the max is ceiled before formatting, so 12.6 of
                // 99.2 is shown from 12 and 100.
                xpText.text = JBUtil.GetProgress(Mathf.Floor(args.AttributeValue), Mathf.Ceil(args.AttributeMaxValue));
                // The bar's fill is the fraction of the max, so 25 of 100 gives 0.25.
                xpBar.fillAmount = args.AttributeValue / args.AttributeMaxValue;
                BlinkXpUi();
                break;

            case JBAttributeType.ENERGY:
                energyBar.fillAmount = (float)args.AttributeValue / (float)args.AttributeMaxValue;
                // The value is converted to a percentage: 17 of 100 gives 17, which is below 18
                // and turns the effects on; 18 of 100 turns them off.
                if (((float)args.AttributeValue/(float)args.AttributeMaxValue)*100 < 18)
                {
                    // PlayerPrefs.GetInt returns 0 for a missing key, so the warning popup appears
                    // only the first time energy runs low, and the flag set next suppresses it
                    // after that.
                    if (PlayerPrefs.GetInt("first_time_energy_low") == 0)
                    {
                        Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_44", "str_507", false, "str_36");
                        PlayerPrefs.SetInt("first_time_energy_low", 1);

                    }
                    ShowCameraEffect(true);
                }
                else
                {
                    ShowCameraEffect(false);
                }
                break;

            case JBAttributeType.LEVEL:
                levelText.text = args.AttributeValue + string.Empty;
                break;

            case JBAttributeType.MAX_XP:
                // The event carries only the new max, so the current XP is read from the player
                // manager to rebuild the text and the bar.
                xpText.text = JBUtil.GetProgress(Mathf.Floor(Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.XP)), Mathf.Ceil(args.AttributeMaxValue));
                xpBar.fillAmount = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.XP) / args.AttributeMaxValue;
                break;

            case JBAttributeType.MAX_ENERGY:
                // Only the max changed, so the bar is recomputed from the current energy read from
                // the player manager.
                energyBar.fillAmount = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY) / args.AttributeMaxValue;
                break;
        }
    }

    void BlinkCoinUi()
    {
        // Each call fires the "isActive" trigger on the icon's Animator to play its blink.
        coinIcon.GetComponent<Animator>().SetTrigger("isActive");
    }

    void BlinkXpUi()
    {
        xpIcon.GetComponent<Animator>().SetTrigger("isActive");
    }

    void ShowCameraEffect(bool state)
    {
        // FindObjectOfType returns the first matching component in the scene, and the result is
        // cached here so later calls skip the search.
        if (imageEffect1 == null)
            imageEffect1 = GameObject.FindObjectOfType<VignetteAndChromaticAberration>();
        if (imageEffect2 == null)
             imageEffect2 = GameObject.FindObjectOfType<Twirl>();

        imageEffect1.enabled = state;
        imageEffect2.enabled = state;
    }

    void OnBugColected(int id)
    {
        collectedBugId = id;
        // The method is invoked by name after 5.5 seconds, so renaming ShowBugCollectedPopup
        // breaks this call without a compile error.
        Invoke("ShowBugCollectedPopup", 5.5f);
    }

    void ShowBugCollectedPopup()
    {
        // The game stays frozen while the popup is open, and ShowBugGlow sets the time scale back
        // to 1.
        Time.timeScale = 0;
        bugCollectedPopup.SetActive(true);
    }

    public void ShowBugGlow()
    {
        bugCollectedPopup.SetActive(false);
        // The coroutine waits with WaitForSeconds, which follows scaled time, so it makes progress
        // once the next line restores the time scale.
        StartCoroutine(ShowBugGlowCoRoutine(collectedBugId));
        Time.timeScale = 1;
    }
    /// <summary>
    /// Bug ids are 1-based, so id 1 uses bugIcons[0]. The loop runs six cycles, each fading the
    /// icon's second child Image to 0.1 alpha over 0.8 seconds and snapping it back to 1, for about
    /// 4.8 seconds in all. CrossFadeAlpha's true argument makes each fade ignore the time scale.
    /// </summary>
    public IEnumerator ShowBugGlowCoRoutine(int id)
    {
        float fadeDuration = .8f;
        Debug.LogError("id:" + id);
        bugIcons[id - 1].SetActive(true);

        bugIcons[id - 1].GetComponentsInChildren<Image>()[1].canvasRenderer.SetAlpha(1);
        for (int i = 0; i < 6; i++)
        {
            bugIcons[id - 1].GetComponentsInChildren<Image>()[1].CrossFadeAlpha(.1f, fadeDuration, true);
            yield return new WaitForSeconds(fadeDuration);

            bugIcons[id - 1].GetComponentsInChildren<Image>()[1].canvasRenderer.SetAlpha(1);
        }
        yield return null;
    }

    void OnSuperPowerReady(int id)
    {
        // The id is ignored, and any ready event shows the button.
        superAttackButton.SetActive(true);
    }
    #endregion

    #region Ui Update Methods
    private void UpdateUI()
    {
        if (Singleton<JBPlayerManager>.Instance == null || !Singleton<JBPlayerManager>.Instance.HasState) { return; }

        coinsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.COIN) + string.Empty;
        gemsText.text = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.GEM) + string.Empty;

        float tempCurrent = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.XP);
        float tempMax = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_XP);
        xpText.text = JBUtil.GetProgress(Mathf.Floor(tempCurrent), Mathf.Ceil(tempMax));
        // The XP bar's fill is current over max, the same ratio OnAttributeChanged uses.
        xpBar.fillAmount = tempCurrent / tempMax;

        tempCurrent = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.ENERGY);
        tempMax = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_ENERGY);
        energyBar.fillAmount = tempCurrent / tempMax;

        tempCurrent = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.HEALTH);
        tempMax = Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_HEALTH);

        levelText.text = Singleton<JBPlayerManager>.Instance.GetPlayerLevel() + string.Empty;
    }

    public void ShowLevelUpUi()
    {
        levelUpMenu.SetActive(true);
    }

    /// <summary>
    /// Hides every bug icon, and OnPlayerAction calls it when the nuke is used.
    /// </summary>
    private void ResetNukePowerUi()
    {
        for (int i = 0; i < bugIcons.Length; i++)
        {
            bugIcons[i].SetActive(false);
        }
      
    }

    void OnAchievementCountUpdated(int count)
    {
        countLabel.text = count + string.Empty;
        // The badge's parent object is shown only while the count is positive, so a count of zero
        // hides the badge.
        countLabel.transform.parent.gameObject.SetActive(count > 0);
    }

    void OnMissionUpdate(object sender, MissionArgs args)
    {
        // An empty mission id still updates the texts below, but it blocks the details panel from
        // opening.
        if (string.IsNullOrEmpty(args.MissionID)) { disableMissions = true; } else { disableMissions = false; }

        currentMisionText.text = args.CurrentDescription;
        currentMissionStats.text = JBUtil.GetProgress(args.CurrentProgress, args.TargetProgress);
        currentMissionBar.fillAmount = args.CurrentProgress / args.TargetProgress;
        nextMisionText.text = args.NextDescription;
    }

    void OnPlayerAction(object sender, PlayerActionArgs args)
    {
        switch (args.Action)
        {
            case PlayerAction.SLEEP_BUTTON:
                sleepButton.SetActive(args.IsActive);
                if (args.IsActive)
                {
                    // Moving the button to the start of its parent's child order sets its place in
                    // any layout group and draws it beneath later siblings.
                    sleepButton.transform.SetAsFirstSibling();
                }
                break;
            case PlayerAction.DRINK_BUTTON:
                drinkButton.SetActive(args.IsActive);
                if (args.IsActive)
                {
                    drinkButton.transform.SetAsFirstSibling();
                }
                break;
            // SLEEP and AWAKE fall through to no HUD change.
            case PlayerAction.SLEEP:
                break;
            case PlayerAction.AWAKE:
                break;
            case PlayerAction.POWER_NUKE_USED:
                // Using the nuke sets the button to the event's IsActive flag and clears the
                // collected bug icons.
                superAttackButton.SetActive(args.IsActive);
                ResetNukePowerUi();
                break;
        }
    }
    #endregion

    #region Animation Related
    /// <summary>
    /// The two values are swapped when needed so the bar always animates upward: (0.8, 0.3)
    /// animates from 0.3 to 0.8. Every call shares the velocity field.
    /// </summary>
    private IEnumerator BarFiller(float fromValue, float toValue, Image bar)
    {
        float temp = fromValue;
        if (fromValue > toValue)
        {
            fromValue = toValue;
            toValue = temp;
        }

        float duration = 0.1f;
        while (fromValue < toValue)
        {
            fromValue = Mathf.SmoothDamp(fromValue, toValue, ref velocity, duration);
            bar.fillAmount = fromValue;
            yield return null;
        }
    }
    #endregion

    #region Scene Related
    /// <summary>
    /// The home popup receives this method as its confirm callback.
    /// </summary>
    void LoadHomeScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Singleton<JBPopupManager>.Instance.HidePopup();
    }
    #endregion

    #region Mission Details
    /// <summary>
    /// Invoked by name 3 seconds after the panel opens, firing the "Hide" trigger half a second
    /// before HideMissionDetails turns the panel off.
    /// </summary>
    void HideMissionDetailsAnim()
    {
        missionsPanelAnimator.SetTrigger("Hide");
    }
    void HideMissionDetails()
    {
        missionsPanel.SetActive(false);
        // Re-enabling missionBg marks the details panel as closed for OnMissionDetailsClicked.
        missionBg.enabled = true;
    }
    #endregion

    #region Button Events
    public void OnBugInfoButtonClicked()
    {
        // The game stays paused while the bug info panel is open, and OnBugInfoCloseButtonClicked
        // restores the time scale to 1.
        Time.timeScale = 0;
        bugInfoPanel.SetActive(true);
        _soundManager.PlayButtonClickSFX();
    }

    public void OnBugInfoCloseButtonClicked()
    {
        Time.timeScale = 1;
        bugInfoPanel.SetActive(false);
        _soundManager.PlayButtonClickSFX();
    }
    public void OnPauseButtonClicked()
    {
        Singleton<AdManager>.Instance.ShowInterstitial();
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        _soundManager.PlayButtonClickSFX();

        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Misc", "Pause Click", "Pause Clicked", -1);
    }


    public void OnMissionDetailsClicked()
    {
        if (disableMissions) { return; }
        // missionBg being enabled means the panel is closed, so this branch opens the panel and
        // schedules its hide.
        if (missionBg.enabled)
        {
            missionsPanel.SetActive(true);
            missionBg.enabled = false;

            Invoke("HideMissionDetailsAnim", 3f);
            Invoke("HideMissionDetails", 3.5f);
        }
        else
        {
            // Pending timed hides are cancelled so they can't close the panel again after a manual
            // close and a quick reopen.
            CancelInvoke("HideMissionDetailsAnim");
            CancelInvoke("HideMissionDetails");
            HideMissionDetails();
        }
        _soundManager.PlayButtonClickSFX();
    }

    public void OnSkipMissionClicked()
    {
        MyDebug.Log("Coins to deduct: " + Singleton<JBMissionManager>.Instance.GetSkipMissionCost());
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Missions", "When Mission Is Skipped", "Mission Skipped", -1);
        // The mission is skipped only if the player can afford the skip cost in coins; otherwise a
        // popup is shown whose message is the "str_45" text formatted with the "str_38" text.
        if (Singleton<JBPlayerManager>.Instance.CanPurchaseViaCoins(Singleton<JBMissionManager>.Instance.GetSkipMissionCost()))
        {
            Singleton<JBMissionManager>.Instance.SkipMission();
        }
      
        else
        {
            string message = string.Format( Singleton<LanguageManager>.Instance.GetTextValue( "str_45"), Singleton<LanguageManager>.Instance.GetTextValue("str_38"));
            Singleton<JBPopupManager>.Instance.ShowOneButtonPopup("str_44", message, true,"str_35");
            MyDebug.LogError("No enought coins");
        }
    }

    public void OnInventoryButtonClicked()
    {
        Singleton<AdManager>.Instance.ShowInterstitial();
        // The game is paused before the inventory opens.
        Time.timeScale = 0;
        inventoryMenu.SetActive(true);
        _soundManager.PlayButtonClickSFX();
    }

    public void OnStoreButtonClicked()
    {
        // The game is paused before the store opens, and no interstitial is shown here.
        Time.timeScale = 0;
        storeMenu.SetActive(true);
        _soundManager.PlayButtonClickSFX();

        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Store", "Store Is Clicked", "Store Clicked", -1);
    }

    public void OnLeaderboadButtonClicked()
    {
        Singleton<AdManager>.Instance.ShowInterstitial();
        // The game is paused before the leaderboard opens, and this handler does not resume it.
        Time.timeScale = 0;
        _soundManager.PlayButtonClickSFX();
        Singleton<JBSocialManager>.Instance.ShowLeaderboard();
    }

    public void OnAchievementsButtonClicked()
    {
        Singleton<AdManager>.Instance.ShowInterstitial();
        Singleton<JBSocialManager>.Instance.ShowAchievements();
        _soundManager.PlayButtonClickSFX();
    }
    public void OnHomeButtonClicked()
    {
        // The scene change runs only through the LoadHomeScene callback, so nothing happens if the
        // player declines.
        Singleton<JBPopupManager>.Instance.ShowPopup("str_50", "str_51", false, "str_36", "str_37", LoadHomeScene);
        _soundManager.PlayButtonClickSFX();
        Singleton<AdManager>.Instance.ShowInterstitial();
    }

    public void OnTutorialButtonClicked()
    {
        Singleton<AdManager>.Instance.ShowInterstitial();
        tutorialUi.ShowTutorial();
    }
 
    #endregion
}
