using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Utils;

namespace FENRIREL.JB.UI
{
    /// <summary>
    /// Popup that shows a title and description, then plays its animation.
    /// </summary>
    public class JBCompletionUI : MonoBehaviour
    {
        [SerializeField]
        private Text titleLabel;

        [SerializeField]
        private Text descriptionLabel;

        private Animator uiAnimator;

        void Awake()
        {
            uiAnimator = GetComponent<Animator>();

            if (uiAnimator == null)
            {
                MyDebug.Log("Animation won't play, no Animator component found.");
            }
        }

        public void SetData(string title, string description)
        {
            titleLabel.text = title;
            descriptionLabel.text = description;

            // Activated before the trigger, since the animator must be active to receive it; a first
            // activation runs Awake, which finds the Animator. If it found none, SetTrigger throws.
            gameObject.SetActive(true);
            uiAnimator.SetTrigger("play");
        }

        public void HideCompletion()
        {
            gameObject.SetActive(false);
        }
    }
}
