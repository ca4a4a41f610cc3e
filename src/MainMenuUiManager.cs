/*
 * Runs the main menu scene. Awake restores normal time and subscribes to attribute changes. Start
 * logs a first-play analytics event for new users or shows a banner for returning ones, then
 * starts menu music and spins the camera. Button handlers play a click sound and forward to store
 * links, ads, social screens or SoundManager volume setters. The play button shows the loading
 * panel and loads the gameplay scene in the background, holding back its activation for three
 * extra seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

public class MainMenuUiManager : MonoBehaviour
{
    public SoundManager _soundManager;


    public GameObject characterSelectionPanel;


    private void Awake()
    {
        // Resets to 1 because the pause menu and tutorial set it to 0; the three-second wait in
        // ASynchronousLoad runs on scaled time and would never end at 0.
        Time.timeScale = 1;

      


        UpdateUI();
        // Paired with the unsubscribe in OnDestroy so the static event does not keep calling a
        // destroyed menu.
        JBEvent.AttributeChanged += OnAttributeChanged;
    }

    // Use this for initialization
    void Start()
    {
        if (JBUtil.IsNewUser())
        {
            Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Level Progression", "Level Stats", "First Time Played", -1);
        }
        else
        {
            Singleton<AdManager>.Instance.ShowBanner();
        }

        // Overwrites any Inspector value; handlers that use _soundManager rely on Start having run
        // first.
        _soundManager = FindObjectOfType<SoundManager>();
        _soundManager.PlayMainMenuBg();

        // Turns the camera a full 360 degrees around y every 40 seconds at constant speed,
        // repeating forever.
        iTween.RotateAdd(PlayerCamera, iTween.Hash("y",360,"time",40,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
    }

    private void OnDestroy()
    {
        JBEvent.AttributeChanged -= OnAttributeChanged;
    }
    public GameObject PlayerCamera;
    public void OnPlayButtonClicked()
    {
        // Mirrors Start: only returning users were shown a banner, so only they need it hidden.
        if (!JBUtil.IsNewUser())
        {
            Singleton<AdManager>.Instance.HideBanner();
        }

        StartCoroutine(ASynchronousLoad("GamePlayScene"));
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("CharacterSelection", "Click Button", "Play Button Clicks", -1);
        MyDebug.Log("OnPlayButtonClicked");
        loadingPanel.SetActive(true);
    }

    public void OnRateUsButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        JBUtil.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.deersimulator");
        Singleton<GoogleAnalyticsHelper>.Instance.LogEvent("Feedback", "Click Feedback Button", "Rate Us Clicks", -1);
        MyDebug.Log("OnRateUsButtonClicked");
    }

    public void OnLikeUsButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        JBUtil.OpenURL("https://www.facebook.com/ExampleStudio");
        MyDebug.Log("OnLikeUsButtonClicked");
    }

    public void OnFaceBookLoginButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();
        MyDebug.Log("OnFaceBookLoginButtonClicked");
    }
    public void OnFbShareButtonClicked()
    {
    }

    public void OnMoreGameButtonClicked()
    {

        _soundManager.PlayButtonClickSFX();
        Singleton<AdManager>.Instance.ShowMoreApps();
        MyDebug.Log("OnMoreGameButtonClickeds");
    }

    public void OnLeaderBoardButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();

        MyDebug.Log("OnLeaderBoardButtonClicked");
        Singleton<FENRIREL.JB.Managers.JBSocialManager>.Instance.ShowLeaderboard();
    }

    public void OnAchievementsButtonClicked()
    {
        _soundManager.PlayButtonClickSFX();

        MyDebug.Log("OnAchievementsButtonClicked");
        Singleton<FENRIREL.JB.Managers.JBSocialManager>.Instance.ShowAchievements();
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

    private void OnAttributeChanged(object sender, AttributeArgs args)
    {
    }

    private void UpdateUI()
    {
    }

    public GameObject loadingPanel;
    IEnumerator ASynchronousLoad(string sceneName)
    {


        // Holding activation lets the load finish in the background while the loading panel stays
        // up.
        AsyncOperation sceneLoadSynchronizer = SceneManager.LoadSceneAsync(sceneName);
        sceneLoadSynchronizer.allowSceneActivation = false;


        // With activation held, Unity stops reporting progress at 0.9, so this loop waits for that
        // value rather than 1.
        while (sceneLoadSynchronizer.progress < 0.9f)
        {
            yield return null;
        }
        yield return new WaitForSeconds(3);
        sceneLoadSynchronizer.allowSceneActivation = true;

    }
}
