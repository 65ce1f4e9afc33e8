using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A drop-down choice: the label shows the current value, a click opens the list of items, and
/// picking one shows it and reports it through itemChanged.
/// </summary>
public class PopupList : MonoBehaviour
{
    public delegate void ItemChanged(string curItem);

    /// <summary>
    /// Called with the item the user picks. Setting curValue from code does not call it.
    /// </summary>
    public ItemChanged itemChanged;

    /// <summary>
    /// Shows the current value.
    /// </summary>
    public UILabel label;

    /// <summary>
    /// Holds a row an item; shown while the list is open.
    /// </summary>
    public UIGrid list;

    private string m_CurValue = string.Empty;

    public string curValue
    {
        get { return m_CurValue; }
        set
        {
            m_CurValue = value;
            label.text = value;
        }
    }

    void Start()
    {
        list.gameObject.SetActive(false);
    }

    /// <summary>
    /// Replaces the rows of the list with one row an item, named and labelled with the item.
    /// </summary>
    public void FillList(List<string> items)
    {
        for (int i = list.transform.childCount - 1; i >= 0; i--)
        {
            Transform old = list.transform.GetChild(i);
            old.parent = null;
            Destroy(old.gameObject);
        }

        for (int i = 0; i < items.Count; i++)
        {
            GameObject row = new GameObject(items[i]);
            row.transform.parent = list.transform;
            row.transform.localScale = Vector3.one;
            row.AddComponent<UILabel>().text = items[i];
            EventDelegate.Add(row.AddComponent<UIButton>().onClick, OnItemClick);
        }

        list.Reposition();
    }

    /// <summary>
    /// A click on the popup opens or closes the list.
    /// </summary>
    void OnClick()
    {
        list.gameObject.SetActive(!list.gameObject.activeSelf);
        if (list.gameObject.activeSelf)
            list.Reposition();
    }

    private void OnItemClick()
    {
        curValue = UIButton.current.name;
        list.gameObject.SetActive(false);

        if (itemChanged != null)
            itemChanged(curValue);
    }
}
