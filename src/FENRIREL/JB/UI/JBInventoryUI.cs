/*
 * Inventory screen that lists the player's items of one type at a time, as rows built from a
 * prefab. Each enable shows the selection panel and a random animal fact, registers the tab
 * toggles, turns the first toggle on and loads energy items. Each disable destroys the rows. Tab
 * handlers fetch one item type from the player manager and rebuild the list. Every row receives
 * CheckStatusLabel as its callback, so the empty-state label follows rows that remove themselves.
 */
using UnityEngine;
using UnityEngine.UI;

using FENRIREL.JB.Managers;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Models.Common;

namespace FENRIREL.JB.UI
{
    public class JBInventoryUI : MonoBehaviour
    {
        #region PRIVATE_VARIABLES
        [SerializeField]
        GameObject selectionPanel;
        [SerializeField]
        Text statusLabel;
        [SerializeField]
        Text animalFactText;
        [SerializeField]
        Toggle[] toggles;
        [SerializeField]
        ToggleGroup tabsToggle;
        [SerializeField]
        Transform scrollParent;
        [SerializeField]
        ScrollRect scrollRect;
        [SerializeField]
        GameObject itemPrefab;

        #endregion PRIVATE_VARIABLES


        #region UNITY_CALLBACKS

        private void OnEnable()
        {
            selectionPanel.SetActive(true);
            animalFactText.text = GameManager.Instance._animalFactsManager.GetRandomFact();
           


            for (int i = 0; i < toggles.Length; i++)
                tabsToggle.RegisterToggle(toggles[i]);

            // The first toggle is forced on and the energy list is loaded, so the screen always
            // opens on energy items whatever tab was last shown.
            tabsToggle.NotifyToggleOn(toggles[0]);
            toggles[0].isOn = true;
            this.OnEnergyTabClicked();
        }

        private void OnDisable()
        {
            this.RemovePreviousItems();
        }

        #endregion UNITY_CALLBACKS

        #region PUBLIC_METAHODS

        public void OnCloseButtonClicked()
        {
            GameManager.Instance._soundManager.PlayButtonClickSFX();

            MyDebug.Log("OnCloseButtonClicked");
            // Restores the time scale to 1 before hiding the screen.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }

        public void OnEnergyTabClicked()
        {
            PopulateItems(JBPlayerManager.Instance.FetchInventoryItem(JBItemType.ENERGY));
        }

        public void OnHerbTabClicked()
        {
            PopulateItems(JBPlayerManager.Instance.FetchInventoryItem(JBItemType.HERB));
        }
        public void OnMeatTabClicked()
        {
            PopulateItems(JBPlayerManager.Instance.FetchInventoryItem(JBItemType.MEAT));
        }
        #endregion PUBLIC_METAHODS

        #region PRIVATE_METHODS

        /// <summary>
        /// Checks the status label and update.
        /// </summary>
        public void CheckStatusLabel()
        {
            // The label is visible only when there are no rows. For example, once the last row
            // destroys itself, childCount is 0 and the label turns on.
            statusLabel.enabled = scrollParent.childCount < 1;
        }

        /// <summary>
        /// Populates the items in Inventory UI
        /// </summary>
        /// <param name="items">Items.</param>
        private void PopulateItems(JBInventoryItem[] items)
        {
            #region OPTIMIZED
           
            // Clearing first means switching tabs replaces the list instead of appending to it.
            RemovePreviousItems();

            foreach(JBInventoryItem item in items)
            {
                GameObject _itemView = GameObject.Instantiate(itemPrefab) as GameObject;
                _itemView.transform.SetParent(scrollParent);
                // SetParent without a second argument keeps the world transform, which can alter
                // the local scale under a scaled canvas. Resetting it to one shows the row at the
                // prefab's own size.
                _itemView.transform.localScale = Vector3.one;

                JBInventoryItemUI _ItemUI = _itemView.GetComponent<JBInventoryItemUI>();

                if (_ItemUI != null)
                {
                    _ItemUI.PopulateItem(item,CheckStatusLabel);
                }

            }
          

            #endregion OPTIMIZED

            // Scrolls back to the start of the horizontal list after a rebuild.
            scrollRect.horizontalNormalizedPosition = 0;
            // Called after the loop so an empty item array shows the status label.
            this.CheckStatusLabel();

        }

        /// <summary>
        /// Removes the previous items.
        /// </summary>
        private void RemovePreviousItems()
        {
            // Iterates backwards because DestroyImmediate removes each child at once. Going
            // forward with 3 children, destroying index 0 shifts the next row to 0 while the loop
            // moves on to 1, so that row would be skipped.
            for (int i = scrollParent.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(scrollParent.GetChild(i).gameObject);
            }

        }

        #endregion PRIVATE_METHODS

    }
}
