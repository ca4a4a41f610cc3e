/*
 * Holds the program's shared fixed values in one static class: asset and resource paths, save and
 * JSON key strings, localisation ids of the form str_ plus a number (including the 17 animal fact
 * ids str_402 to str_418), achievement and mission ids, scene tags, scene names and tuning
 * numbers. Nothing here runs or holds state. Other code reads these members by name and compares
 * the values as exact strings, so a changed value no longer finds data stored under the old one.
 */
using UnityEngine;

namespace FENRIREL.JB.Utils{
	/// <summary>
	/// JB constants. this file contains tags, keys, text (for localize), paths
	/// </summary>
	public static class JBConstants{
		//Paths
		public const string DEFAULT_STATE_PATH = "Assets/JB/Data/DefaultState.asset";
		//Files keys
		public const string STORE_DATA_FILE_PATH = "Data/StoreState";	
		/// <summary>
		/// Unlike DEFAULT_STATE_PATH, which starts with Assets/ and ends in .asset, these four are
		/// relative paths under Data/ with no extension.
		/// </summary>
		public const string MISSIONS_DATA_FILE_PATH = "Data/MissionsState";
		public const string ACHIEVEMENTS_DATA_FILE_PATH = "Data/AchievementsState";
		public const string LEVELS_DATA_FILE_PATH = "Data/LevelsState";	
		//Json Keys
		public const string PLAYER_STATE_KEY = "playerstate";
		/// <summary>
		/// Values do not always echo the constant names: STAGE_STATE_KEY is stored as worldstate,
		/// and several keys end in key. Search by value when tracing saved data.
		/// </summary>
		public const string STORE_STATE_KEY = "storestate";	
		public const string CHARACTER_STATE_KEY = "characterstate";	
		public const string STAGE_STATE_KEY = "worldstate";
		public const string ACHIEVEMENTS_STATE_KEY = "achievementkey";
		public const string MISSIONS_STATE_KEY = "missionkey";
		public const string MISSIONS_INDEX_KEY = "missionindexkey";
		public const string LEVELS_STATE_KEY = "levelkey";
		/// <summary>
		/// These keys and lastPlayedTime use camel case while the rest are lower case. Keep the
		/// exact case when reusing them, since matching is by exact string.
		/// </summary>
		public const string PLAYER_SLEEPING_KEY = "isSleeping";
		public const string SLEEP_TIME_KEY = "sleepTime";
		public const string LANGUAGE_KEY = "languagekey";
		public const string LAST_PLAYED_TIME_KEY = "lastPlayedTime";
		public const string NEW_USER_KEY = "newuserkey";
		//button params
		public const string PLAY_PARAM = "play";
		//Currency values
		public const int HERB_INAPP_MULTIPLIER = 20;
		/// <summary>
		/// Two separate constants that share the value 20, so editing one leaves the other
		/// unchanged.
		/// </summary>
		public const int ENERGY_INAPP_MULTIPLIER = 20;
		/// <summary>
		/// Unlike the int constants around it, this is a float, so expressions using it are
		/// computed in floating point: 18 / 100 gives 0.18 rather than the 0 that int division
		/// would give.
		/// </summary>
		public const float LOW_ENERGY_PERCENTAGE = 18;
		//Text keys
		public const string ENERGY_COMPLETE_NOTIFICATION_TEXT = "str_54";
		//Achievement keys
		public const string ACHIEVEMENT_PREY_KEY = "ach_prey";
		/// <summary>
		/// Every achievement id starts with ach_. Keep the values distinct so that no two constants
		/// name the same id.
		/// </summary>
		public const string ACHIEVEMENT_XP_KEY = "ach_xp";
		public const string ACHIEVEMENT_LEVEL_KEY = "ach_level";
		public const string ACHIEVEMENT_BUY_KEY = "ach_buy";
		public const string AHCIEVEMENT_SPEND_GEM_KEY = "ach_spend_gem";
		public const string AHCIEVEMENT_SPEND_COIN_KEY = "ach_spend_coin";
		public const string ACHIEVEMENT_SINGLE_ATTACK_KEY = "ach_prey_attack_single";
		public const string ACHIEVEMENT_MISSION_KEY = "ach_complete_mission";
		public const string ACHIEVEMENT_WALK_KEY = "ach_complete_walk";
		public const string ACHIEVEMENT_RUN_KEY = "ach_complete_run";
		public const string ACHIEVEMENT_HERB_HEAL_KEY = "ach_complete_heal_herb";
		public const string ACHIEVEMENT_DRINK_KEY = "ach_complete_drink";
		public const string ACHIEVEMENT_SLEEP_KEY = "ach_complete_sleep";
		public const string ACHIEVEMENT_TREASURE_MEAL_KEY = "ach_complete_treasuremeal";
		public const string ACHIEVEMENT_SPEED_SLEEP_KEY = "ach_complete_speedsleep";
		public const string ACHIEVEMENT_COLLECT_COIN_KEY = "ach_complete_coin";
		public const string ACHIEVEMENT_FIND_KEY = "ach_find";

		//mission Keys
		public const string COIN_KEY = "coin";
		/// <summary>
		/// Mission ids have no shared prefix: the earlier ones are bare words and the later ones
		/// start with mission_. COIN_KEY also sits in this group.
		/// </summary>
		public const string MISSION_WALKTHROUGH_KEY = "walkthrough";
		public const string MISSION_SLEEP_KEY = "sleep";
		public const string MISSION_DRINK_KEY = "drink";
		public const string MISSION_SAVE_KEY = "save";
		public const string MISSION_SKIP_KEY = "skip";
		public const string MISSION_SOCIAL_KEY = "social";
		public const string MISSION_STORE_KEY = "store";
		public const string MISSION_TASK_KEY = "task";
		public const string MISSION_TIROTH_KEY = "tiroth";
		public const string MISSION_TIROTH_TWICE_KEY = "tirothtwice";
		public const string MISSION_COMPLETE_KEY = "mission_complete";
		public const string MISSION_KILL_KEY = "mission_kill";
		public const string MISSION_FIND_KEY = "mission_find";
		public const string MISSION_EAT_KEY = "mission_eat";
        //Resource keys
        public const string POPUP_OK_TEXT = "str_35";
        /// <summary>
        /// These are localisation ids rather than shown text, and their numbers do not follow
        /// declaration order. Check the values already taken before adding one.
        /// </summary>
        public const string POPUP_YES_TEXT = "str_36";
        public const string POPUP_NO_TEXT = "str_37";
        public const string COIN_TEXT = "str_38";
        public const string GEM_TEXT = "str_39";
        public const string ENERGY_TEXT = "str_40";
        public const string HEALTH_TEXT = "str_41";
        public const string ROAR_TEXT = "str_33";
        public const string ATTACK_TEXT = "str_34";
        public const string ACHIEVEMENT_TEXT = "str_42";
        public const string MISSION_TEXT = "str_43";
        public const string NOT_ENOUGH_TITLE = "str_44";
        public const string NOT_ENOUGH_DETAIL = "str_45";
        public const string STAT_FULL_TITLE = "str_46";
        public const string STAT_FULL_DETAIL = "str_47";
        public const string LANGUAGE_CONFIRMATION_TITLE = "str_48";
        public const string LANGUAGE_CONFIRMATION_DETAIL = "str_49";
        public const string HOME_CONFIRMATION_TITLE = "str_50";
        public const string HOME_CONFIRMATION_DETAIL = "str_51";
        public const string SLEEP_TITLE = "str_52";
        public const string FORCE_SLEEP_DETAIL = "str_53";
        public const string USE_GEM = "str_24";
        public const string RESTART_LEVEL_TITLE = "str_500";
        public const string RESTART_LEVEL_DESCRIPTION = "str_501";
        public const string PURCHASE_TITLE = "str_55";
        public const string PURCHASE_DETAIL = "str_56";
        public const string MAP_ON = "str_17";
        public const string MAP_OFF = "str_16";
        public const string VIBRATION_ON = "str_19";
        public const string VIBRATION_OFF = "str_18";
        public const string STORY_COMPLETE_HEADER = "";
        /// <summary>
        /// Unlike its neighbours, this value is literal English text rather than a str_ id.
        /// </summary>
        public const string STORY_COMPLETE_DESCRIPTION = "Ruggar has Killed all Tigers To Find Tiroth. This is only Tiger left Alive. Help him find Tiroth.";
        public const string MISSIONS_COMPLETE = "str_58";
        public const string LOW_ENERGY_TITLE = "str_32";
        public const string LOW_ENERGY_DESCRIPTION = "str_31";
        public const string LOW_ENERGY_DETAILS = "str_507";
        public const string RESTART_LEVEL = "str_59";
        public const string ITEM_BOUGHT_DESCRIPTION = "str_502";
        public const string ITEM_BOUGHT_SUCCESS = "str_503";
        public const string CHARACTER_UNLOCK_CONFIRMATION_TITLE = "str_504";
        public const string CHARACTER_UNLOCK_CONFIRMATION_DETAIL = "str_505";
        public const string CHARACTER_LOCKED_DESCRIPTION = "str_506";
		//Animal facts resource
		public static readonly string[] ANIMAL_FACTS = new string[]{"str_402",
		    "str_403","str_404","str_405","str_406","str_407","str_408","str_409","str_410","str_411","str_412","str_413","str_414",
		    "str_415","str_416","str_417","str_418"};
        //location tags
        public const string WILD_HOG_SPAWN_POINT_TAG = "WildHogSpawnPoint";
        /// <summary>
        /// Every spawn tag value ends in SpawnPoint, and each must match the tag name given to
        /// scene objects, including case.
        /// </summary>
        public const string ZEBRA_SPAWN_POINT_TAG = "ZebraSpawnPoint";
        public const string RABBIT_SPAWN_POINT_TAG = "RabbitSpawnPoint";
        public const string DEER_SPAWN_POINT_TAG = "DeerSpawnPoint";
        public const string BUFFALO_SPAWN_POINT_TAG = "BuffaloSpawnPoint";
        public const string HERRB_SPAWN_POINT_TAG = "HerbSpawnPoint";
		public const string TREASURE_MEAL_SPAWN_POINT_TAG = "TreasureMealSpawnPoint";
		public const string GEM_SPAWN_POINT_TAG = "GemSpawnPoint";
		public const string KEY_SPAWN_POINT_TAG = "KeySpawnPoint";
		public const string BUG_SPAWN_POINT_TAG = "BugSpawnPoint";
		public const string PLAYER_SPAWN_POINT_TAG = "PlayerSpawnPoint";
        /// <summary>
        /// This is grouped with the tags, but its camel-case value follows the style of the JSON
        /// keys above.
        /// </summary>
        public const string PLAYER_SLEEP_POSITION_KEY = "sleepPosition";
        
        /// <summary>
        /// COIN_SPAWN_DELAY, at 300, is thirty times SPAWN_DELAY, at 10.
        /// </summary>
        public const int SPAWN_DELAY = 10;
        public const int COIN_SPAWN_DELAY = 300;
        /// <summary>
        /// Like the Data/ paths, these are relative with no extension and no Assets/ prefix. Store
        /// and default images sit under Images/, while achievement sprites sit under Sprites/.
        /// </summary>
        public const string POPUP_PATH = "Prefabs/UI/Popup";
        public const string TUTORIAL_POPUP_PATH = "Prefabs/UI/Tutorial";
		public const string DAILY_BONUS_PATH = "Prefabs/DailyBonus";
        public const string DEFAULT_SPRITE_PATH = "Images/Default";
        public const string STORE_SPRITES_PATH = "Images/Store";
        public const string ACHIEVEMENTS_SPRITES_PATH = "Sprites/Achievements";
        public const string CANVAS_TAG = "Canvas";

        //Scene names
        public const string SCENE_MAINMENU = "MainMenu";
        /// <summary>
        /// Each scene name must equal the scene's asset name exactly, case included.
        /// </summary>
        public const string SCENE_GAMEPLAY = "GamePlayScene";
        //AD Network data
        public const int TOTAL_AD_LOCATIONS = 3;
        public const int TOTAL_AD_NETWORKS = 3;
        //Other constants
        public const int NUKE_POWER_DAMAGE = 1000;
        public const int BUGS_TYPE_COUNT = 5;
        /// <summary>
        /// These parameter values differ in case, with Hide capitalised unlike play and index. C#
        /// string equality is case sensitive by default.
        /// </summary>
        public const string INDEX_PARAM = "index";
        public const string HIDE_PARAM = "Hide";
        /// <summary>
        /// Both are int constants, so dividing an int by them truncates: 130 / 65 is 2, and 100 /
        /// 65 is 1.
        /// </summary>
        public const int ENERGY_REDUCTION_DIVIDER = 65;
        public const int HEALTH_REDUCTION_DIVIDER = 100;
        /// <summary>
        /// These are plain ints with no unit in their type. Check the code that reads them before
        /// changing either.
        /// </summary>
        public const int ENERGY_COMPLETE_TIME = 30;
        public const int DAILY_BONUS_TIME = 24;
        /// <summary>
        /// These two stored flag keys sit outside the JSON keys group. As with those keys, changing
        /// a value loses whatever was stored under the old one.
        /// </summary>
        public const string REMOVE_ADD_KEY = "removead";
        public const string FIRST_TIME_LOW_ENERGY_KEY = "first_time_energy_low";
	}
}
