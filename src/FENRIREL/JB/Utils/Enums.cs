/*
 * Shared enumerations for items, player attributes, achievement states, item tags, player actions
 * and languages.
 */
namespace FENRIREL.JB.Utils.Enums
{
    public enum JBItemType
    {
        COIN = 0,
        GEM = 1,
        HERB = 2,
        MEAT = 3,
        ENERGY = 4
    }

    public enum JBAttributeType
    {
        COIN = 0,
        GEM = 1,
        XP = 2,
        ENERGY = 3,
        MAX_ENERGY = 4,
        HEALTH = 5,
        MAX_HEALTH = 6,
        LEVEL = 7,
        MAX_XP = 8,
        SHIELD = 9,
        MAX_SHIELD = 10
    }

    /// <summary>
    /// Only a COMPLETED achievement can be claimed, which moves it to CLAIMED; the claimable count
    /// includes COMPLETED ones alone.
    /// </summary>
    public enum JBAchievementState
    {
        LOCKED,
        INPROGRESS,
        COMPLETED,
        CLAIMED
    }

    public enum JBItemTag
    {
        Coin,
        Gem
    }

    public enum PlayerAction
    {
        SLEEP_BUTTON,
        DRINK_BUTTON,
        EAT_BUTTON,
        SLEEP,
        AWAKE,
        POWER_NUKE_USED
    }

    /// <summary>
    /// The values follow the order of the language flags, English first.
    /// </summary>
    public enum GameLanguage : byte
    {
        /// <summary>
        /// LanguageManager stores the number in PlayerPrefs and keys its string tables by the
        /// member's name.
        /// </summary>
        English = 0,
        Spanish = 1
    }
}
