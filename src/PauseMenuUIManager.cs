/*
 * Runs the in-game pause panel: enabling it freezes time, and the close button restores time and
 * hides the panel. Start takes the SoundManager from GameManager, copies its volumes onto the
 * sliders, finds the minimap by tag and sets the initial labels. The map button toggles the
 * minimap and moves the pause and home buttons between two fixed layouts. The vibration button
 * flips a local flag and copies it to GameManager.ShouldVibrate. Both write a localized label into
 * the Text the button passes in and log an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Managers;

public class PauseMenuUIManager : MonoBehaviour
{
    [SerializeField] private Text animalFactText;
    [SerializeField] private Slider sfxSlider;
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Text mapStateText;
    [SerializeField] private Text vibrationStateText;
    public SoundManager _soundManager;

    private GameObject minimap;
    /// <summary>
    /// Starts false, so the first vibration click turns vibration on.
    /// </summary>
    private bool vibrationState;

    private bool mapState;

    [SerializeField] private GameObject pauseButton;
    [SerializeField] private GameObject homeButton;
    [SerializeField] private GameObject storeButton;

    private void Start()
    {
        // Taken from GameManager, so every handler here depends on Start having run before a
        // button is pressed.
        _soundManager = Singleton<GameManager>.Instance._soundManager;
        musicSlider.value = _soundManager.musicvolume;
        sfxSlider.value = _soundManager.sfxvolume;
        // Unity's tag search finds only active objects, so the minimap must be active when Start
        // runs.
        minimap = GameObject.FindGameObjectWithTag("Minimap");
        mapStateText.text = Singleton<LanguageManager>.Instance.GetTextValue("str_16");
        vibrationStateText.text = Singleton<LanguageManager>.Instance.GetTextValue("str_18");
    }

    private void OnEnable()
    {
        // Stops scaled time while the panel is open; OnCloseButtonClicked sets it back to 1.
        Time.timeScale = 0;

        
    }

   

    public void OnMusicVolumeChanged(float value)
    {
        _soundManager.SetMusicVolume(value);
        MyDebug.Log("OnMusicVolumeChanged");
    }

    public void OnSfxVolumeChanged(float value)
    {
        _soundManager.SetSfxVolume(value);
        MyDebug.Log("OnSfxVolumeChanged:" + value);
    }
    public void OnMapButtonClicked(Text buttonStateText)
    {
        _soundManager.PlayButtonClickSFX();
        // The new active state is read back below, so the layout and label always match what was
        // just toggled.
        minimap.SetActive(!minimap.activeSelf);
        string mapStateTS = null;

        if (minimap.activeSelf)
        {
            mapStateTS = Singleton<LanguageManager>.Instance.GetTextValue("str_16");
            // With the map shown, the pause and home buttons take the lower positions; the else
            // branch moves them back up.
            pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-77.79999f, -102.15f);
            homeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-77.69998f, -163.7f);
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Misc", "Map is On", "Map On", -1);
        }
        else
        {
            mapStateTS = Singleton<LanguageManager>.Instance.GetTextValue("str_17");

            pauseButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-77.79999f, -60.1f);
            homeButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-77.69998f, 3.6f);
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Misc", "Map is Off", "Map Off", -1);
        }

        buttonStateText.text = mapStateTS;
    }

    public void OnVibrationButtonClicked(Text buttonStateText)
    {
        _soundManager.PlayButtonClickSFX();
        string vibrationStateTS = null;

        // The label follows the new state: str_18 when turning off and str_19 when turning on,
        // matching the str_18 set in Start for the initial off state.
        if (vibrationState)
        {
            vibrationStateTS = Singleton<LanguageManager>.Instance.GetTextValue("str_18");
            vibrationState = !vibrationState;
            Singleton<GameManager>.Instance.ShouldVibrate = false;
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Misc", "Vibration is Off", "Vibration Off ", -1);
        }
        else
        {
            vibrationStateTS = Singleton<LanguageManager>.Instance.GetTextValue("str_19");
            vibrationState = !vibrationState;
            Singleton<GameManager>.Instance.ShouldVibrate = true;
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Misc", "Vibration is On", "Vibration On ", -1);
        }

        buttonStateText.text = vibrationStateTS;
    }
    public void OnRateUsButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        FENRIREL.JB.Utils.JBUtil.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.deersimulator");
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Feedback", "Click Feedback Button", "Rate Us Clicks", -1);
        MyDebug.Log("OnRateUsButtonClicked");
    }

    public void OnLikeUsButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        FENRIREL.JB.Utils.JBUtil.OpenURL("https://www.facebook.com/ExampleStudio");
        MyDebug.Log("OnLikeUsButtonClicked");
    }
    public void OnMoreGameButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        Singleton<AdManager>.Instance.ShowMoreApps();
        MyDebug.Log("OnMoreGameButtonClickeds");
    }
    public void OnCloseButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        MyDebug.Log("OnCloseButtonClicked");
        // Restored before deactivating, since nothing else on this panel undoes the freeze from
        // OnEnable.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
