using UnityEngine;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Manager class for popups
    /// </summary>
    public class JBPopupManager : Singleton<JBPopupManager> {

        /// <summary>
        /// The popup UI ref
        /// </summary>
        private JBPopupUI popupUIRef;

        /// <summary>
        /// The language manager ref
        /// </summary>
        private LanguageManager languageManager;

        /// <summary>
        /// Called when the MonoBehaviour starts; spawns the popup user interface.
        /// </summary>
        private void Start()
        {
            // The popup prefab is instantiated only once per manager and added to the canvas.
            if(popupUIRef == null)
            {
                // Need to load the Prefab
                GameObject popupPrefab = JBResourceHelper.InstantiateGameObject("Prefabs/UI/Popup");

                if (popupPrefab != null)
                {
                    popupUIRef = popupPrefab.GetComponent<JBPopupUI>();

                    // The prefab must be parented to a canvas for the UI to render.
                    popupPrefab.AddToCanvas();
                } 
            }

            if(popupUIRef == null)
            {
                MyDebug.LogError("Unable to find popup ui reference");
            }
            else
            {
                // Ensure the popup UI is hidden.
                popupUIRef.HidePopup();
            }
        }

        #region public methods

        /// <summary>
        /// Shows the one button popup when there is not alternative selection to make e.g. in the case of purchase fail
        /// </summary>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="isFormatted"></param>
        /// <param name="buttonText"></param>
        /// <param name="callBack"></param>
        public void ShowOneButtonPopup(string title, string description, bool isFormatted, string buttonText, System.Action callBack = null)
        {
            if (popupUIRef != null)
            {
                if (languageManager == null)
                {
                    languageManager = LanguageManager.Instance;
                }

                // The title and button text are always treated as localisation keys, while the
                // description is a key only when isFormatted is false.
                title = languageManager.GetTextValue(title);

                if (!isFormatted)
                {
                    description = languageManager.GetTextValue(description);
                }

                buttonText = languageManager.GetTextValue(buttonText);

                // When no callback is given, the button just hides the popup, which is also what
                // restores the time scale.
                popupUIRef.PopulateData(title, description, buttonText, callBack ?? new System.Action(this.HidePopup));
                popupUIRef.gameObject.SetActive(true);

                // The game is frozen while the popup is shown and resumes only when HidePopup sets
                // the time scale back to 1.
                Time.timeScale = 0;
            }
        }

        /// <summary>
        /// Shows the popup when there are multiple users choices
        /// </summary>
        /// <param name="title"></param>
        /// <param name="description"></param>
        /// <param name="isFormatted"></param>
        /// <param name="optionLeftText"></param>
        /// <param name="optionRightText"></param>
        /// <param name="optionLeftCallBack"></param>
        /// <param name="optionRightCallBack"></param>
        public void ShowPopup(string title, string description, bool isFormatted, string optionLeftText, string optionRightText, System.Action optionLeftCallBack = null, System.Action optionRightCallBack = null)
        {
            if (popupUIRef != null)
            {
                if (languageManager == null)
                {
                    languageManager = LanguageManager.Instance;
                }

                title = languageManager.GetTextValue(title);

                if (!isFormatted)
                {
                    description = languageManager.GetTextValue(description);
                }

                optionLeftText = languageManager.GetTextValue(optionLeftText);
                optionRightText = languageManager.GetTextValue(optionRightText);

                // Each button that has no callback falls back to HidePopup on its own.
                popupUIRef.PopulateData(title, description, optionLeftText, optionLeftCallBack ?? new System.Action(this.HidePopup), optionRightText, optionRightCallBack ?? new System.Action(this.HidePopup));
                popupUIRef.gameObject.SetActive(true);

                Time.timeScale = 0;
            }
        }

        /// <summary>
        /// Hides the popup.
        /// </summary>
        public void HidePopup()
        {
            if (popupUIRef != null)
            {
                popupUIRef.HidePopup();
                popupUIRef.gameObject.SetActive(false);
                // This undoes the pause set when the popup was shown.
                Time.timeScale = 1;
            }
        }
        #endregion
    }
}
