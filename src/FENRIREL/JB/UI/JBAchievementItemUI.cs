/*
 * Shows one achievement row and lets the player claim it. PopulateItem fills the row from an
 * achievement and remembers its ID, which ClaimAchievement later passes to the achievement
 * manager.
 */
using FENRIREL.JB.Events;
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.UI
{
    public class JBAchievementItemUI : MonoBehaviour
    {
        [SerializeField]
        private Text itemName;

        [SerializeField]
        private Text itemCount;

        [SerializeField]
        private Text itemDescription;

        [SerializeField]
        private Image achievementBg;

        [SerializeField]
        private Text completeText;

        [SerializeField]
        private Sprite completeBg;

        [SerializeField]
        private GameObject blocker;

        [SerializeField]
        private Image itemImage;

        [SerializeField]
        private Image itemProgress;

        [SerializeField]
        private Button claimButton;

        private string achievementID;

        public void PopulateItem(JBAchievement item)
        {
            achievementID = item.ID;
            itemName.text = JBUtil.GetLocalizedName(item, null);
            itemDescription.text = JBUtil.GetLocalizedDescription(item, null);
            // The sprite is looked up under the achievements folder by the achievement's ID.
            JBUtil.LoadAndAsignSprite(itemImage, "Sprites/Achievements", item.ID);

            // Nothing here switches elements off, so a row expects a fresh prefab instance;
            // completed shows the claim button, claimed shows the finished background, and any
            // other state shows the blocker.
            if (item.State == JBAchievementState.COMPLETED)
            {
                claimButton.gameObject.SetActive(true);
            }
            else if (item.State == JBAchievementState.CLAIMED)
            {
                achievementBg.sprite = completeBg;
            }
            else
            {
                blocker.SetActive(true);
            }
        }

        public void ClaimAchievement()
        {
            if(Singleton<JBAchievementManager>.Instance.ClaimAchievement(achievementID))
            {
                // The row updates only when the manager reports that the claim succeeded.
                claimButton.gameObject.SetActive(false);
                achievementBg.sprite = completeBg;
            }
        }
    }
}
