/*
 * Makes a scene object collectible: coins spin and bob from Start. When the player's collider
 * enters the trigger, a gem or coin is credited to the wallet, the pickup sound plays, and the
 * object is destroyed if destroyAfterHit is set. A coin pickup also raises the item-removed event
 * with its name, tag and position, and spawns a firework particle at that spot.
 */
using UnityEngine;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Utils
{
    public class JBEnvironmentObserver : MonoBehaviour
    {
        /// <summary>
        /// This field hides Component.tag inside the class, so Tag returns the item kind, while
        /// other.tag below is still the Unity tag string.
        /// </summary>
        [SerializeField] private JBItemTag tag;
        
        [SerializeField] private string itemName;
        
        [SerializeField] private bool destroyAfterHit;

        [SerializeField] private AudioClip pickupSfx;

        public JBItemTag Tag
        {
            get { return tag; }
        }

        private void Start()
        {
            if (tag == JBItemTag.Coin)
            {
                iTween.RotateBy(gameObject, iTween.Hash("y", 1, "speed", 100f ,"easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
                    
                iTween.MoveBy(gameObject, iTween.Hash("y", 0.1f, "time", 1, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // Colliders with any other tag are ignored. Items that are neither gem nor coin still
            // play the sound and may be destroyed, but credit nothing.
            if (other.tag == "Player")
            {
                if (Tag == JBItemTag.Gem)
                {
                    Singleton<JBPlayerManager>.Instance.UpdateWalletGems(1, true, false);
                }
                else if (Tag == JBItemTag.Coin)
                {
                    Singleton<JBPlayerManager>.Instance.UpdateWalletCoins(1, true, false);
                    JBEvent.OnItemRemoved(this, new ItemRemovedArgs(itemName, Tag, transform.position));
                    JBResourceHelper.InstantiateGameObject("Prefabs/Particles/Firework", transform.position, Quaternion.identity);
                }
                
                
                Singleton<SoundManager>.Instance.PlaySFX(pickupSfx);
                if (destroyAfterHit)
                {
                    Destroy(gameObject);
                }
            }
        }
    }
}
