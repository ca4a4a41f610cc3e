/*
 * Shows the level-up reward panel. Enabling it freezes game time, disables the joystick, and fills
 * the gem, coin and herb counts and the new level from the GameManager.LevelItems entry for the
 * level reached. Closing it grants the coins and gems, refills energy to its max, re-enables
 * input, hides the panel, restores time and shows an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils.Enums;

public class LevelUpUiManager : MonoBehaviour {

    #region Member Variables

    public Text gemsCountText;
    public Text coinsCountText;
    public Text herbCountText;
    public Text currentLevelText;
    public Image animalUnlockedIcon;
    public GameObject animalUnlockedSection;
    public GameObject rewardSection;
 
    private Sprite icon;

    [SerializeField]
    private ETCJoystick _joystick;

    [SerializeField]
    private Animator animator;
    #endregion

    #region Methods
    void OnEnable () {
        // Unscaled time lets the panel's animation keep playing after the next line sets the time
        // scale to 0.
        animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        Time.timeScale = 0;
        _joystick.activated = false;
        // The table index is the level minus 2, so reaching level 2 reads LevelItems[0]; the level
        // must be at least 2, and the table must have an entry for it.
        gemsCountText.text = "x "+Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel()-2].GemCount.ToString();
        coinsCountText.text = "x " + Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 2].CoinCount.ToString();
        herbCountText.text = "x " + Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 2].HerbCount.ToString();
        currentLevelText.text = Singleton<JBPlayerManager>.Instance.GetPlayerLevel().ToString();

        Debug.LogError(Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 2].ItemUnlocked);
    }


    #endregion

    #region Button Events
    public void OnFbShareButtonClicked()
    {
    }
    public void OnCloseButtonClicked()
    {
        // Rewards are granted before the panel closes. The level is read again, so the entry
        // matches the one displayed as long as the level has not changed in between.
        GiveRewards();
        _joystick.activated = true;
        gameObject.SetActive(false);
        Time.timeScale = 1;
        Singleton<AdManager>.Instance.ShowInterstitial();
    }

    void GiveRewards()
    {
        Singleton<JBPlayerManager>.Instance.UpdateWalletCoins(Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 2].CoinCount, true);
        Singleton<JBPlayerManager>.Instance.UpdateWalletGems(Singleton<GameManager>.Instance.LevelItems[Singleton<JBPlayerManager>.Instance.GetPlayerLevel() - 2].GemCount, true);
        // Energy is set to the current MAX_ENERGY value, which fully refills it.
        Singleton<JBPlayerManager>.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, Singleton<JBPlayerManager>.Instance.GetPlayerStat(JBAttributeType.MAX_ENERGY), true, true);
    }
    #endregion
}
