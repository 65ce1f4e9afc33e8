/*
 * Component exposing a single public UILabel for other code to fill.
 */
using UnityEngine;

public class ListItemAbilities : MonoBehaviour 
{
	public UILabel name_lbl;
}
