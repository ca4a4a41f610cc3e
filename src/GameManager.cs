using UnityEngine;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Utils.Helper;

/// <summary>
/// Keeps the choices made in the menu (character, stage, vibration) for the gameplay scene and
/// opens the level-up panel when the player's level rises.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public int selectedCharacter;
    public int selectedStage;
    public bool ShouldVibrate;

    private JBLevelItem[] levelItems;

    /// <summary>
    /// The last level reported. JBPlayerManager subscribes only after loading the player state, so
    /// the loaded level is never reported; every game starts at level 1.
    /// </summary>
    private int knownLevel = 1;

    /// <summary>
    /// The live sound manager: a scene that brings its own replaces the one from before.
    /// </summary>
    public SoundManager _soundManager
    {
        get { return Singleton<SoundManager>.Instance; }
    }

    public AnimalFactsManager _animalFactsManager
    {
        get { return Singleton<AnimalFactsManager>.Instance; }
    }

    /// <summary>
    /// Level-up rewards, read from the scene's data helper on first use; entry 0 belongs to level 2.
    /// </summary>
    public JBLevelItem[] LevelItems
    {
        get
        {
            if (levelItems == null)
            {
                levelItems = FindObjectOfType<JBDataHelper>().LevelsToData();
            }
            return levelItems;
        }
    }

    /// <summary>
    /// Called with the player's level on every change. Only a rise above the level already known
    /// opens the level-up panel.
    /// </summary>
    public void UpdateLevel(int level)
    {
        // The HUD, and so the panel, is only in the gameplay scene.
        InGameUiManager hud = FindObjectOfType<InGameUiManager>();
        if (level > knownLevel && hud != null)
        {
            hud.ShowLevelUpUi();
        }
        knownLevel = level;
    }
}
