using UnityEngine;

/// <summary>
/// The play menu's buttons: the "new" markers on the inventory and shop buttons, shown while the
/// profile has items it has not looked at yet.
/// </summary>
public class MenuPlayController : MonoBehaviour
{
    public static MenuPlayController runtime;

    public GameObject inventoryNew;
    public GameObject shopNew;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Sets both markers from the selected profile's lists of new items.
    /// </summary>
    public void CheckInterface()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        inventoryNew.SetActive(profile.newInventoryItems != null && profile.newInventoryItems.Count > 0);
        shopNew.SetActive(profile.newShopItems != null && profile.newShopItems.Count > 0);
    }
}
