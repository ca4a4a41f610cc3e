/*
 * Language picker that shows the flags before, at and after a browsed index, and commits a change
 * only through a confirmation popup. currentFlagIndex is the flag the player has browsed to;
 * previousIndex is the language last committed. The previous and next buttons wrap around the
 * flags array, and the select button is enabled only while the two indices differ. Confirming
 * raises the language-changed event with the browsed index cast to GameLanguage, so the flags must
 * be ordered like that enum.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Events;



namespace FENRIREL.JB.UI
{
    public class JBLanguageUI : MonoBehaviour
    {
        #region PRIVATE_VARIABLES
        [SerializeField]
        Button languageSelectButton;
        [SerializeField]
        Image[] displayFlags;
        [SerializeField]
        Sprite[] flags;
		#endregion PRIVATE_VARIABLES

		#region PUBLIC_VARIABLES
		public SoundManager _soundManager;
		#endregion PUBLIC_VARIABLES

		/// <summary>
		/// Disabling the screen copies previousIndex back into currentFlagIndex, which drops any
		/// browsing that was not confirmed.
		/// </summary>
		int currentFlagIndex, previousIndex;

		#region UNITY_CALLBACKS
		void Start()
		{
			_soundManager = FindObjectOfType<SoundManager>();
            currentFlagIndex = (byte)LanguageManager.Instance.CurrentLanguage;
			// Unity calls OnEnable before Start, so the first OnEnable ran with index 0. Calling
			// it again after reading the current language records that language as committed and
			// redraws the flags.
			OnEnable();
		}

		void OnEnable()
        {
            this.previousIndex = currentFlagIndex;
            this.UpdateFlags();
        }

        void OnDisable()
        {
            currentFlagIndex = this.previousIndex;
        }

        #endregion UNITY_CALLBACKS

        #region PUBLIC_METHODS

        public void OnPreviousLanguageClicked()
        {
			_soundManager.PlayButtonClickSFX();			
			MyDebug.Log ("OnPreviousLanguageClicked");
			// Decrements, then wraps. From 0 the value becomes -1 and is replaced by flags.Length
			// - 1, e.g. 2 with three flags.
			currentFlagIndex = ((currentFlagIndex -= 1) >= 0) ? currentFlagIndex : flags.Length - 1;
            this.UpdateFlags();
        }

        public void OnLanguageSelectClicked()
        {
			_soundManager.PlayButtonClickSFX();
			MyDebug.Log ("OnLanguageSelectClicked");
            JBPopupManager.Instance.ShowPopup("str_48", "str_49", false, "str_36", "str_37",ChangeLanguage);
        }

        public void OnNextLanguageClicked()
        {
			_soundManager.PlayButtonClickSFX();
			MyDebug.Log ("OnNextLanguageClicked");
            // Increments, then wraps. With three flags, index 2 becomes 3 % 3 = 0.
            currentFlagIndex = (currentFlagIndex += 1) % flags.Length;
            this.UpdateFlags();
        }

        #endregion PUBLIC_METHODS

        #region PRIVATE_METHODS

        /// <summary>
        /// Updates the flags sprites in the UI.
        /// </summary>
        private void UpdateFlags()
        {
            // The neighbours wrap the same way as the buttons. With three flags and index 0, the
            // left flag is 2 and the right flag is 1.
            int _previous = ((currentFlagIndex - 1) >= 0) ? currentFlagIndex - 1 : flags.Length-1;
            int _next = (currentFlagIndex + 1) % flags.Length;

            displayFlags[0].sprite = flags[_previous];
            displayFlags[1].sprite = flags[currentFlagIndex];
            displayFlags[2].sprite = flags[_next];

            // The select button is disabled while the committed language is displayed, so the
            // popup only opens for an actual change.
            if(currentFlagIndex == previousIndex)
            {
                languageSelectButton.interactable=false;
            }
            else
            {
                languageSelectButton.interactable = true;
            }
        }

       
        /// <summary>
        /// Runs as the popup callback.
        /// </summary>
        void ChangeLanguage()
        {
            Time.timeScale = 1;
            // Commits the index before raising the event, so a later OnDisable keeps the new
            // choice instead of reverting it.
            previousIndex = currentFlagIndex;
            JBPopupManager.Instance.HidePopup();
            JBEvent.OnLanguageChanged((GameLanguage)currentFlagIndex);
        }
		#endregion PRIVATE_METHODS

	}
}
