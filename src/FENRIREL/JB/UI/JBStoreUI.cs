/*
 * Store screen that lists purchasable items by tab, as rows built from a prefab. Each enable
 * registers the tab toggles, turns the first one on and loads the currency tab. Each disable
 * destroys the rows. Tab handlers fetch one item type from the store manager, rebuild the list and
 * recolor the tab labels. Every row receives CheckStatusLabel as its callback, so the empty-state
 * label follows rows that remove themselves after a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using FENRIREL.JB.Managers;
using System.Linq;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Utils.Enums;


namespace FENRIREL.JB.UI
{
    public class JBStoreUI : MonoBehaviour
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
        GameObject scrollItemPrefab;
        #endregion PRIVATE_VARIABLES

        #region UNITY_CALLBACKS

        private void OnEnable()
        {
            selectionPanel.SetActive(true);
            for (int i = 0; i < toggles.Length; i++)
                tabsToggle.RegisterToggle(toggles[i]);

            // Forcing the first toggle on and loading currency means the store always opens on the
            // currency tab.
            tabsToggle.NotifyToggleOn(toggles[0]);
            toggles[0].isOn = true;
            this.OnCurrencyTabClicked();
        }

        private void OnDisable()
        {
            this.RemovePreviousItems();
        }

        #endregion UNITY_CALLBACKS

        #region PUBLIC_METHODS

        public void OnCloseButtonClicked()
        {
            GameManager.Instance._soundManager.PlayButtonClickSFX();
            MyDebug.Log("OnCloseButtonClicked");
            // Restores the time scale to 1 before hiding the store.
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }

        public void OnCurrencyTabClicked()
        {
            JBStoreItem[] gems, coins;
            coins = JBStoreManager.Instance.FetchStoreItem(JBItemType.COIN);
            gems = JBStoreManager.Instance.FetchStoreItem(JBItemType.GEM);
            // Gem packs come first, then coin packs. For example, 2 gem packs and 3 coin packs
            // give 5 rows, gems at the start. Toggle 0's label then turns cyan; the herb and
            // energy handlers give cyan to toggles 1 and 2, so the toggles array needs at least
            // three entries.
            PopulateItems(gems.Concat(coins).ToArray());
            ((Text)toggles[0].GetComponentInChildren(typeof(Text))).color = Color.cyan;
            ((Text)toggles[1].GetComponentInChildren(typeof(Text))).color = Color.white;
            ((Text)toggles[2].GetComponentInChildren(typeof(Text))).color = Color.white;

        }

        public void OnEnergyTabClicked()
        {
            PopulateItems(JBStoreManager.Instance.FetchStoreItem(JBItemType.ENERGY));
            ((Text)toggles[0].GetComponentInChildren(typeof(Text))).color = Color.white;
            ((Text)toggles[1].GetComponentInChildren(typeof(Text))).color = Color.white;
            ((Text)toggles[2].GetComponentInChildren(typeof(Text))).color = Color.cyan;
           
        }

        public void OnHerbTabClicked()
        {
            PopulateItems(JBStoreManager.Instance.FetchStoreItem(JBItemType.HERB));
            ((Text)toggles[0].GetComponentInChildren(typeof(Text))).color = Color.white;
            ((Text)toggles[1].GetComponentInChildren(typeof(Text))).color = Color.cyan;
            ((Text)toggles[2].GetComponentInChildren(typeof(Text))).color = Color.white;
           

        }
        public void OnMeatTabClicked()
        {
            PopulateItems(JBStoreManager.Instance.FetchStoreItem(JBItemType.MEAT));
        }

        #endregion PUBLIC_METAHODS

        #region PRIVATE_METHODS

        /// <summary>
        /// Checks the status label and update.
        /// </summary>
        public void CheckStatusLabel()
        {
            // Shows the status label only when no rows remain, e.g. after the last row destroys
            // itself following a purchase.
            statusLabel.enabled = scrollParent.childCount < 1;
        }

        /// <summary>
        /// Populates the items in Store UI
        /// </summary>
        /// <param name="items">Items.</param>
        private void PopulateItems(JBStoreItem[] items)
        {
            #region OPTIMIZED
           
            // Clearing first means a tab switch replaces the rows instead of adding to them.
            RemovePreviousItems();

            foreach(JBStoreItem item in items)
            {
                GameObject _itemView = GameObject.Instantiate(scrollItemPrefab) as GameObject;
                _itemView.transform.SetParent(scrollParent);
                // SetParent keeps the world transform by default, which can change the scale under
                // a scaled canvas. Resetting the local scale shows the row at the prefab's own
                // size.
                _itemView.transform.localScale = Vector3.one;

                JBStoreItemUI _ItemUI = _itemView.GetComponent<JBStoreItemUI>();

                if (_ItemUI != null)
                {
                    _ItemUI.PopulateItem(item,CheckStatusLabel);
                }

            }
          

            #endregion OPTIMIZED

            // Scrolls back to the start of the horizontal list after every rebuild.
            scrollRect.horizontalNormalizedPosition = 0;
            // Runs after the loop, so a tab with no items shows the status label.
            this.CheckStatusLabel();

        }

        /// <summary>
        /// Removes the previous items.
        /// </summary>
        private void RemovePreviousItems()
        {
            // Walks from the last child down. DestroyImmediate removes each child at once, which
            // would shift the indices of the later children on a forward pass and leave some of
            // them behind.
            for (int i = scrollParent.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(scrollParent.GetChild(i).gameObject);
            }

        }

        #endregion PRIVATE_METHODS

    }
}
