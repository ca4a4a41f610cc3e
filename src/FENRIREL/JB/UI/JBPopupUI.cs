/*
 * Popup view showing either one middle button or a left and right pair, each button bound to an
 * optional callback. The three-argument PopulateData shows the middle button; the other overload
 * shows the left and right buttons. Neither overload hides the other layout's buttons. HidePopup
 * deactivates all three buttons and clears every callback, which resets the view between uses.
 * Each click handler runs its stored callback and does nothing when that callback is null.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Utils;

namespace FENRIREL.JB.UI
{
    public class JBPopupUI : MonoBehaviour
    {
        #region VARIABLES
        [SerializeField]
        Text titleLabel;
        [SerializeField]
        Text descriptionLabel;
        [SerializeField]
        Text optionMidLabel;
        [SerializeField]
        GameObject optionMidButton;
        [SerializeField]
        Text optionLeftLabel;
        [SerializeField]
        GameObject optionLeftButton;
        [SerializeField]
        Text optionRightLabel;
        [SerializeField]
        GameObject optionRightButton;

        /// <summary>
        /// Each callback is kept until HidePopup clears it or the same layout is populated again.
        /// </summary>
        System.Action optionMidCallback=null;
        System.Action optionLeftCallback=null;
        System.Action optionRightCallback=null;
        #endregion

        #region PUBLIC_METHODS
        public void PopulateData(string title, string description, string optionText, System.Action callback)
        {
            titleLabel.text = title;
            descriptionLabel.text = description;

            optionMidButton.SetActive(true);
            optionMidLabel.text = optionText;
            this.optionMidCallback = callback;
        }

        public void PopulateData(string title, string description, string optionLeft, System.Action callbackLeft,string optionRight, System.Action callbackRight)
        {
            titleLabel.text = title;
            descriptionLabel.text = description;

            optionLeftButton.SetActive(true);
            optionLeftLabel.text = optionLeft;
            this.optionLeftCallback = callbackLeft;

            optionRightButton.SetActive(true);
            optionRightLabel.text = optionRight;
            this.optionRightCallback = callbackRight;
        }

        public void HidePopup()
        {
            this.optionMidButton.SetActive(false);
            this.optionLeftButton.SetActive(false);
            this.optionRightButton.SetActive(false);

            // Clearing the callbacks stops a late click from re-running the previous popup's
            // action.
            this.optionMidCallback = null;
            this.optionLeftCallback = null;
            this.optionRightCallback = null;
        }

        public void OnLeftOptionClicked()
        {
            if (this.optionLeftCallback != null)
            {
                this.optionLeftCallback();
            }
        }

        public void OnRightOptionClicked()
        {
            if (this.optionRightCallback != null)
            {
                this.optionRightCallback();
            }
        }

        public void OnMidOptionClicked()
        {
            if (this.optionMidCallback != null)
            {
                this.optionMidCallback();
            }
        }

        #endregion PUBLIC_METHODS

    }
}
