using UnityEngine;

/// <summary>
/// One row of an editor list: a name label and a value label.
/// </summary>
public class ListItem : MonoBehaviour
{
    public UILabel lbl;
    public UILabel value_lbl;
}
