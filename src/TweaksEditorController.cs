using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The enemies editor's tweaks panel: a row with a text field for every number of BaseEnemy
/// (health, armour, ratios, frequencies and the like), showing the current enemy's values; a typed
/// number is written to that enemy.
/// </summary>
public class TweaksEditorController : MonoBehaviour
{
    public static TweaksEditorController runtime;

    public Transform tweaksGrid;
    /// <summary>
    /// A row with a ListItem (lbl: the number's name) and a UIInput below it.
    /// </summary>
    public Transform tweakPrefab;

    private FieldInfo[] m_tweakFields;
    private bool m_isFilling;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Makes the rows on first use and fills them with the current enemy's values.
    /// </summary>
    public void Enable()
    {
        if (m_tweakFields == null)
        {
            m_tweakFields = typeof(BaseEnemy).GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(int) || f.FieldType == typeof(float))
                .ToArray();
            foreach (FieldInfo field in m_tweakFields)
            {
                Transform row = Instantiate(tweakPrefab) as Transform;
                row.parent = tweaksGrid;
                row.localScale = Vector3.one;
                row.localPosition = Vector3.zero;
                row.name = field.Name;
                row.GetComponent<ListItem>().lbl.text = field.Name;
                EventDelegate.Add(row.GetComponentInChildren<UIInput>().onChange, OnTweakChanged);
            }
            ListUtility.Reposition(tweaksGrid, true);
        }

        BaseEnemy enemy = EnemiesEditorController.runtime.curEnemy;
        if (enemy == null)
        {
            return;
        }
        m_isFilling = true;
        foreach (FieldInfo field in m_tweakFields)
        {
            tweaksGrid.Find(field.Name).GetComponentInChildren<UIInput>().value = Convert.ToString(field.GetValue(enemy), CultureInfo.InvariantCulture);
        }
        m_isFilling = false;
    }

    /// <summary>
    /// Text that is not a number leaves the value as it was.
    /// </summary>
    public void OnTweakChanged()
    {
        BaseEnemy enemy = EnemiesEditorController.runtime.curEnemy;
        if (m_isFilling || enemy == null)
        {
            return;
        }
        Transform row = UIInput.current.transform;
        while (row.parent != tweaksGrid)
        {
            row = row.parent;
        }
        FieldInfo field = m_tweakFields.First(f => f.Name == row.name);
        float number;
        if (!float.TryParse(UIInput.current.value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return;
        }
        field.SetValue(enemy, field.FieldType == typeof(int) ? (object)Mathf.RoundToInt(number) : number);
    }
}
