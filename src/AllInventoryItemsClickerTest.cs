/*
 * Drives an automated walk through every combination of worn pack, shield and sword by clicking
 * the inventory UI for the player. StartTest counts the bought, non-hidden items of the three
 * types to get a target, records the currently worn items as loop markers, then opens the swords
 * category and clicks "next". Each character reload then lands in OnProfileCharacterLoaded, which
 * updates the label and picks the next click chain. A chain may step to the next sword, wear a
 * shield or pack and go back to swords, or, once a category has wrapped back to its marker, move
 * on to the next category. EventItemSelected keeps the last selected item for that decision.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class AllInventoryItemsClickerTest : MonoBehaviour {
    /// <summary>
    /// Seconds between scripted clicks; every step is chained through CoroutineRunner with this
    /// delay, so a wear-and-switch step takes three delays (0.75 s).
    /// </summary>
    private const float SwitchingDelay = 0.25f;

    [SerializeField]
    private UIInventoryController m_inventoryController;
    [SerializeField]
    private Animator m_inventoryPanelAnimator;
    [SerializeField]
    private GameObject m_startTestButton;
    [SerializeField]
    private GameObject m_stopTestButton;
    [SerializeField]
    private GameObject m_infoLabelDummy;
    [SerializeField]
    private Text m_infoLabel;

    /// <summary>
    /// Guards StartTest and StopTest so that the handlers are subscribed at most once and removed
    /// only while subscribed.
    /// </summary>
    private bool m_testActive;
    /// <summary>
    /// Set just before a category switch so that the next character load, whatever caused it, is
    /// skipped instead of being treated as an item step.
    /// </summary>
    private bool m_switchingLoopItem;

    /// <summary>
    /// Counts sword selections only: it is incremented on the first click and before each "next" in
    /// the swords category.
    /// </summary>
    private int m_combinationsTested;

    /// <summary>
    /// Stays int.MinValue until a test has started, then holds packs × shields × swords.
    /// </summary>
    private int m_targetCombinationsCount = int.MinValue;

    /// <summary>
    /// Items worn when the test starts act as loop markers: when the selection returns to one by
    /// reference, that category has been fully cycled.
    /// </summary>
    private BaseItem m_firstPackItem;
    private BaseItem m_firstShieldItem;
    private BaseItem m_firstSwordItem;

    private BaseItem m_lastSelectedItem;

    private void Update() {
        bool inventoryButtonVisible = !m_inventoryPanelAnimator.GetCurrentAnimatorStateInfo(0).IsName("ShopPanel Back") &&
            m_inventoryPanelAnimator.gameObject.activeInHierarchy;

        m_startTestButton.SetActive(inventoryButtonVisible && !m_testActive);
        m_stopTestButton.SetActive(inventoryButtonVisible && m_testActive);
        // m_firstPackItem is never cleared, so once a test has run the label stays visible after
        // it stops.
        m_infoLabelDummy.SetActive(inventoryButtonVisible && m_firstPackItem != null);

        // Hiding the panel, or playing its "ShopPanel Back" state, ends a running test.
        if(m_testActive && !inventoryButtonVisible) {
            StopTest();
        }
    }

    public void OnStartTestButtonClick() {
        StartTest();
    }

    public void OnStopTestButtonClick() {
        if(m_testActive) {
            m_infoLabel.text = string.Concat("Test has been stopped manually, total combinations tested: ", m_combinationsTested, ", target combinations = ", m_targetCombinationsCount);
            StopTest();
        }
    }

    private void StartTest() {
        if(m_testActive) {
            return;
        }

        // Both handlers are removed in StopTest, which the m_testActive checks keep paired with
        // this subscription.
        PlayerEditor.runtime.characterPrefab.EventCharacterLoaded += OnProfileCharacterLoaded;
        m_inventoryController.EventItemSelected += OnInventoryItemSelected;

        m_combinationsTested = 0;

        // The target and the loop markers must be set before the label text is built from them.
        CalculateTotalCombinationsCount();
        FillStartItems();
        m_infoLabel.text = GetCurrentInfoText();

        // The swords category switch will reload the character once, and that reload must not
        // count as a step.
        m_switchingLoopItem = true;
        m_inventoryController.OnSwordsCategoryButtonClick();
        CoroutineRunner.Instance.ExecuteAfterDelay(() => {
            m_combinationsTested++;
            m_inventoryController.OnNextItemButtonClick();
        }, SwitchingDelay);

        m_testActive = true;

        Debug.LogError("Test started");
    }

    private void StopTest() {
        if(!m_testActive) {
            return;
        }

        m_inventoryController.EventItemSelected -= OnInventoryItemSelected;
        PlayerEditor.runtime.characterPrefab.EventCharacterLoaded -= OnProfileCharacterLoaded;

        m_testActive = false;

        Debug.LogError("Test stopped");
    }

    private void FillStartItems() {
        // If several worn items share a type, the last one in the list becomes the marker.
        foreach(BaseItem item in GlobalDataKeeper.runtime.selectedProfile.itemsWeared) {
            switch(item.ItemType) {
                case ItemType.Pack:
                    m_firstPackItem = item;
                    break;
                case ItemType.Shield:
                    m_firstShieldItem = item;
                    break;
                case ItemType.Sword:
                    m_firstSwordItem = item;
                    break;
            }
        }
    }

    private void CalculateTotalCombinationsCount() {
        Dictionary<InventoryCategory, List<BaseItem>> itemsOfInterest = new Dictionary<InventoryCategory, List<BaseItem>>();
        itemsOfInterest.Add(InventoryCategory.Packs, new List<BaseItem>());
        itemsOfInterest.Add(InventoryCategory.Swords, new List<BaseItem>());
        itemsOfInterest.Add(InventoryCategory.Shields, new List<BaseItem>());

        // Example: 3 packs, 2 shields and 4 swords, none hidden, give a target of 3 × 2 × 4 = 24;
        // any other item type is ignored.
        foreach(BaseItem item in GlobalDataKeeper.runtime.selectedProfile.itemsBought) {
            if(item.isHidden) {
                continue;
            }

            switch(item.ItemType) {
                case ItemType.Pack:
                    itemsOfInterest[InventoryCategory.Packs].Add(item);
                    break;
                case ItemType.Sword:
                    itemsOfInterest[InventoryCategory.Swords].Add(item);
                    break;
                case ItemType.Shield:
                    itemsOfInterest[InventoryCategory.Shields].Add(item);
                    break;
            }
        }

        m_targetCombinationsCount = itemsOfInterest[InventoryCategory.Packs].Count * itemsOfInterest[InventoryCategory.Shields].Count * itemsOfInterest[InventoryCategory.Swords].Count;
    }

    private string GetCurrentInfoText() {
        StringBuilder result = new StringBuilder();

        // Requires exactly one worn item of each of the three types in the edited copy: a
        // duplicate type makes Add throw, and a missing one makes the indexer below throw.
        Dictionary<ItemType, BaseItem> currentItemsWeared = new Dictionary<ItemType, BaseItem>(3);
        foreach(BaseItem item in PlayerEditor.runtime.selectedCopy.itemsWeared) {
            if(item.ItemType == ItemType.Pack || item.ItemType == ItemType.Shield || item.ItemType == ItemType.Sword) {
                currentItemsWeared.Add(item.ItemType, item);
            }
        }

        result
            .Append("Current items: '")
            .Append(currentItemsWeared[ItemType.Pack].id)
            .Append("', '")
            .Append(currentItemsWeared[ItemType.Shield].id)
            .Append("', '")
            .Append(currentItemsWeared[ItemType.Sword].id)
            .Append("';")
            .Append(Environment.NewLine)
            .Append("\ncombinations tested: ")
            .Append(m_combinationsTested)
            .Append(", target combinations: ")
            .Append(m_targetCombinationsCount)
            .Append(" (")
            .Append(((float)m_combinationsTested / (float)m_targetCombinationsCount * 100.0f).ToString("F0"))
            .Append("%)");

        return result.ToString();
    }

    private void OnProfileCharacterLoaded(CharacterLoader profileLoader) {
        // Consumes the flag set before a category switch, so that reload is ignored.
        if(m_switchingLoopItem) {
            m_switchingLoopItem = false;
            return;
        }

        m_infoLabel.text = GetCurrentInfoText();

        // The selection wrapped back to the starting sword: switch to shields and advance one
        // shield, without counting a combination.
        if(m_lastSelectedItem == m_firstSwordItem) {
            Debug.LogError("All swords looped, selecting next shield");
            CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                m_switchingLoopItem = true;
                m_inventoryController.OnShieldsCategoryButtonClick();
                CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                    m_inventoryController.OnNextItemButtonClick();
                }, SwitchingDelay);
            }, SwitchingDelay);
            return;
        }

        // Shields wrapped: wear the current shield, then switch to the sets category and advance
        // one item there.
        if(m_lastSelectedItem == m_firstShieldItem) {
            Debug.LogError("All shields looped, selecting next body");
            CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                m_inventoryController.OnWearButtonClick();
                CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                    m_switchingLoopItem = true;
                    m_inventoryController.OnSetsCategoryButtonClick();
                    CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                        m_inventoryController.OnNextItemButtonClick();
                    }, SwitchingDelay);
                }, SwitchingDelay);
            }, SwitchingDelay);
            return;
        }

        // Returning to the starting pack means every pack has been visited, so the run ends.
        if(m_lastSelectedItem == m_firstPackItem) {
            Debug.LogError("All packs looped, stopping test");
            m_infoLabel.text = string.Concat("Test has been finished successfully, total combinations tested: ", m_combinationsTested, ", target combinations = ", m_targetCombinationsCount);
            StopTest();
            return;
        }

        // A new pack or shield was selected: wear it, return to swords and count the next sword as
        // a new combination.
        if(m_lastSelectedItem.ItemType == ItemType.Pack || m_lastSelectedItem.ItemType == ItemType.Shield) {
            CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                m_inventoryController.OnWearButtonClick();
                CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                    m_switchingLoopItem = true;
                    m_inventoryController.OnSwordsCategoryButtonClick();
                    CoroutineRunner.Instance.ExecuteAfterDelay(() => {
                        m_combinationsTested++;
                        m_inventoryController.OnNextItemButtonClick();
                    }, SwitchingDelay);
                }, SwitchingDelay);
            }, SwitchingDelay);
            return;
        }

        // Otherwise a sword was selected, so simply step to the next sword.
        CoroutineRunner.Instance.ExecuteAfterDelay(() => {
            m_combinationsTested++;
            m_inventoryController.OnNextItemButtonClick();
        }, SwitchingDelay);
    }

    private void OnInventoryItemSelected(BaseItem item) {
        m_lastSelectedItem = item;
    }
}
