/*
 * Steps an intro animation through numbered shots and starts menu music at a chosen shot. Each
 * NextShot call advances a counter, which starts at 1, and feeds it to the animator.
 */
using FENRIREL.JB.Events;
using UnityEngine;
using FENRIREL.JB.Utils;

namespace FENRIREL.JB.UI
{
    public class JBIntroUI : MonoBehaviour
    {
        [SerializeField]
        private int musicIndex;

        private Animator uiAnimator;
        private int animationCounter;

        // Use this for initialization
        void Start()
        {
            uiAnimator = GetComponent<Animator>();

            if(uiAnimator == null)
            {
                MyDebug.Log("Animation won't play, no Animator component found.");
            }

            animationCounter = 1;
        }

        public void NextShot()
        {
            animationCounter++;

            // With musicIndex 3, music starts on the second NextShot call; it never fires if the
            // value is 1 or less.
            if(animationCounter == musicIndex)
                Singleton<SoundManager>.Instance.PlayMainMenuBg();

            uiAnimator.SetFloat("index", animationCounter);
        }

        public void FinishIntro()
        {
            gameObject.SetActive(false);
        }
    }
}
