/*
 * Shows the achievements list with a badge counting achievements ready to claim. Each time the
 * panel is enabled it rebuilds one row per achievement from the manager, and disabling destroys
 * the rows. The badge also follows the achievement count event, which stays subscribed for the
 * object's whole life, not only while the panel is visible.
 */
using FENRIREL.JB.Events;
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.UI
{
    public class JBAchievementsUI : MonoBehaviour
    {
        [SerializeField]
        private Text countLabel;

        [SerializeField]
        private Text achievementsCount;

        [SerializeField]
        private Transform scrollParent;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private GameObject itemPrefab;

        private void Awake()
        {
            JBEvent.AchievementCountUpdated += OnAchievementCountUpdated;
        }

        private void OnDestroy()
        {
            JBEvent.AchievementCountUpdated -= OnAchievementCountUpdated;
        }

        private void OnEnable()
        {
            PopulateAchievements(Singleton<JBAchievementManager>.Instance.GetAchievements());
        }

        private void OnDisable()
        {
            RemovePreviousItems();
        }

        public void OnCloseButtonClicked()
        {
            Singleton<GameManager>.Instance._soundManager.PlayButtonClickSFX();

            // Restores normal time flow before hiding the panel.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }

        private void PopulateAchievements(JBAchievement[] achievements)
        {
            RemovePreviousItems();

            int count = 0;

            foreach (JBAchievement j in achievements)
            {
                GameObject item = Instantiate(itemPrefab) as GameObject;
                item.transform.SetParent(scrollParent);
                // SetParent keeps world position and scale by default, so the scale is reset to
                // fit the parent's layout.
                item.transform.localScale = Vector3.one;

                JBAchievementItemUI jbItem = item.GetComponent<JBAchievementItemUI>();
                if (jbItem != null)
                {
                    jbItem.PopulateItem(j);
                    // Only COMPLETED counts, so claimed achievements leave the badge, e.g. 2
                    // completed and 5 claimed show 2.
                    if (j.State == JBAchievementState.COMPLETED)
                    {
                        count++;
                    }
                }
            }

            // Scrolls back to the top of the rebuilt list.
            scrollRect.verticalNormalizedPosition = 1;

            OnAchievementCountUpdated(count);
        }

        private void RemovePreviousItems()
        {
            for (int i = scrollParent.childCount - 1; i >= 0; i--)
            {
                // Reverse order with immediate destruction keeps each remaining index valid while
                // children are removed.
                DestroyImmediate(scrollParent.GetChild(i).gameObject);
            }
        }

        private void OnAchievementCountUpdated(int count)
        {
            countLabel.text = count + string.Empty;
            // Hides the badge container when nothing is waiting to be claimed.
            countLabel.transform.parent.gameObject.SetActive(count > 0);
        }
    }
}
