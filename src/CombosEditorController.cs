using System.Globalization;
using UnityEngine;

/// <summary>
/// The enemies editor's combos panel: a row for each animation set of the current enemy, with its
/// frequency (a text field) and whether the enemy has it (a toggle); changes are written to the
/// enemy's setFrequency and setHave.
/// </summary>
public class CombosEditorController : MonoBehaviour
{
    public static CombosEditorController runtime;

    public Transform combosGrid;
    /// <summary>
    /// A row with a ListItem (lbl: the set's name), a UIToggle and a UIInput below it.
    /// </summary>
    public Transform comboPrefab;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Rebuilds the rows for the current enemy's animation sets.
    /// </summary>
    public void Enable()
    {
        for (int i = combosGrid.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(combosGrid.GetChild(i).gameObject);
        }
        BaseEnemy enemy = EnemiesEditorController.runtime.curEnemy;
        if (enemy == null)
        {
            return;
        }
        for (int i = 0; i < enemy.animSet.Length; i++)
        {
            Transform row = Instantiate(comboPrefab) as Transform;
            row.parent = combosGrid;
            row.localScale = Vector3.one;
            row.localPosition = Vector3.zero;
            row.name = i.ToString();
            row.GetComponent<ListItem>().lbl.text = enemy.animSet[i];
            UIToggle have = row.GetComponentInChildren<UIToggle>();
            have.value = enemy.setHave[i];
            EventDelegate.Add(have.onChange, OnHaveChanged);
            UIInput frequency = row.GetComponentInChildren<UIInput>();
            frequency.value = enemy.setFrequency[i].ToString(CultureInfo.InvariantCulture);
            EventDelegate.Add(frequency.onChange, OnFrequencyChanged);
        }
        ListUtility.Reposition(combosGrid, true);
    }

    public void OnHaveChanged()
    {
        EnemiesEditorController.runtime.curEnemy.setHave[RowIndex(UIToggle.current.transform)] = UIToggle.current.value;
    }

    /// <summary>
    /// Text that is not a whole number leaves the frequency as it was.
    /// </summary>
    public void OnFrequencyChanged()
    {
        int frequency;
        if (!int.TryParse(UIInput.current.value, NumberStyles.Integer, CultureInfo.InvariantCulture, out frequency))
        {
            return;
        }
        EnemiesEditorController.runtime.curEnemy.setFrequency[RowIndex(UIInput.current.transform)] = frequency;
    }

    /// <summary>
    /// The index of the set whose row holds the widget (rows are named by index).
    /// </summary>
    private int RowIndex(Transform widget)
    {
        while (widget.parent != combosGrid)
        {
            widget = widget.parent;
        }
        return int.Parse(widget.name);
    }
}
