using UnityEngine;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Manages main background story
    /// </summary>
    public class JBStoryManager : MonoBehaviour
    {
        /// <summary>
        /// The blocker
        /// </summary>
        [SerializeField]
        private GameObject blocker;

        /// <summary>
        /// The half story
        /// </summary>
        [SerializeField]
        private int halfStory;

        /// <summary>
        /// The full story
        /// </summary>
        [SerializeField]
        private GameObject fullStory;

        /// <summary>
        /// The music index
        /// </summary>
        [SerializeField]
        private int musicIndex;

        /// <summary>
        /// The animator
        /// </summary>
        private Animator animator;

        /// <summary>
        /// The animation counter
        /// </summary>
        private int animationCounter;

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Start()
        {
            //setting the first shot
            animationCounter = 1;

            //setting the animator
            animator = this.GetComponent<Animator>();
            // Shot numbering starts at 1, and index 0 is used by HalfComplete and FinishTutorial
            // as the reset state.
            animator.SetFloat("index", animationCounter);
        }

        /// <summary>
        /// Progresses to the next shot
        /// </summary>
        public void NextShot() {

            // The blocker is re-shown when the story advances past the first half.
            if (!blocker.activeSelf && animationCounter == halfStory + 1)
            {
                blocker.SetActive(true);
            }

            animationCounter++;

            MyDebug.Log("Shot : " + animationCounter);
            // This equality check fires once, when the counter reaches the configured shot.
            if (animationCounter == musicIndex)
            {
                SoundManager.Instance.PlayStoryBgPartA();
            }

            //half complete
            if (animationCounter == halfStory)
            {
                // Hiding the blocker on reaching halfStory lets the player interact at the
                // midpoint.
                blocker.SetActive(false);
            }

            animator.SetFloat("index", animationCounter);
        } 

        /// <summary>
        /// Resets the animator and plays the main menu music
        /// </summary>
        public void HalfComplete()
        {
            animator.SetFloat("index", 0);
            SoundManager.Instance.SetMusicVolume(1f);
            SoundManager.Instance.PlayMainMenuBg();
        }

        /// <summary>
        /// Finishes the story tutorial
        /// </summary>
        public void FinishTutorial()
        {
            animator.SetFloat("index", 0);
            this.fullStory.SetActive(false);
            this.blocker.SetActive(false);
            JBUtil.ChangeUserStatus(0);

            // isFormatted is true, so this literal description is shown as-is without a
            // localisation lookup.
            JBPopupManager.Instance.ShowOneButtonPopup(string.Empty, "Ruggar has Killed all Tigers To Find Tiroth. This is only Tiger left Alive. Help him find Tiroth.", true, "str_35");

            SoundManager.Instance.SetMusicVolume(1f);
            SoundManager.Instance.PlayMainMenuBg();
        }
    }
}
