using UnityEngine;

/// <summary>
/// The enemies editor's equipment panel: a toggle for every character element of every category,
/// one toggle group per category, so each category shows the one element the enemy wears. Choosing
/// another element hands it to EnemiesEditorController.ChangeElement.
/// </summary>
public class ClothEditorController : MonoBehaviour
{
    public static ClothEditorController runtime;

    /// <summary>
    /// The categories EnemiesEditorController.ChangeElement knows.
    /// </summary>
    private static readonly string[] Categories = { "head", "helmet", "body", "glove", "boot", "necklace", "cloak", "shield", "sword" };
    private const int FirstToggleGroup = 0x4C00;

    public Transform elementsGrid;
    /// <summary>
    /// A row with a UIToggle and a ListItem (lbl: element name, value_lbl: category).
    /// </summary>
    public Transform elementPrefab;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Makes the rows on first use and shows the current enemy's equipment on them.
    /// </summary>
    public void Enable()
    {
        if (elementsGrid.childCount == 0)
        {
            for (int i = 0; i < Categories.Length; i++)
            {
                foreach (CharacterElement element in CharacterGenerator.sortedElements["character"][Categories[i]])
                {
                    Transform row = Instantiate(elementPrefab) as Transform;
                    row.parent = elementsGrid;
                    row.localScale = Vector3.one;
                    row.localPosition = Vector3.zero;
                    row.name = Categories[i] + "." + element.name;
                    row.GetComponent<ListItem>().lbl.text = element.name;
                    row.GetComponent<ListItem>().value_lbl.text = Categories[i];
                    UIToggle toggle = row.GetComponent<UIToggle>();
                    toggle.startsActive = false;
                    toggle.group = FirstToggleGroup + i;
                    EventDelegate.Add(toggle.onChange, OnElementChosen);
                }
            }
            ListUtility.Reposition(elementsGrid, true);
        }
        SetToggles();
    }

    /// <summary>
    /// Turns on, in each category, the toggle of the element the current enemy wears.
    /// </summary>
    public void SetToggles()
    {
        BaseEnemy enemy = EnemiesEditorController.runtime.curEnemy;
        if (enemy == null)
        {
            return;
        }
        foreach (Transform row in elementsGrid)
        {
            ListItem item = row.GetComponent<ListItem>();
            CharacterElement worn = GetWornElement(enemy, item.value_lbl.text);
            if (worn != null && worn.name == item.lbl.text)
            {
                row.GetComponent<UIToggle>().value = true;
            }
        }
    }

    /// <summary>
    /// Only the toggle turned on is handled.
    /// </summary>
    public void OnElementChosen()
    {
        if (!UIToggle.current.value)
        {
            return;
        }
        ListItem item = UIToggle.current.GetComponent<ListItem>();
        EnemiesEditorController.runtime.ChangeElement(item.value_lbl.text, item.lbl.text);
    }

    private static CharacterElement GetWornElement(BaseEnemy enemy, string category)
    {
        switch (category)
        {
        case "head": return enemy.head;
        case "helmet": return enemy.helmet;
        case "body": return enemy.body;
        case "glove": return enemy.gloves;
        case "boot": return enemy.boots;
        case "necklace": return enemy.chain;
        case "cloak": return enemy.cloak;
        case "shield": return enemy.shield;
        case "sword": return enemy.sword;
        }
        return null;
    }
}
