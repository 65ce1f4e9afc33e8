/*
 * Instantiates a special-offer panel prefab loaded by name from Resources, calls its Show, and
 * returns it.
 */
using UnityEngine;

public class UISpecialOfferBase : UIPanelBase 
{
	public static UISpecialOfferBase Show(string messagePrefabName)
	{
		UISpecialOfferBase message = Object.Instantiate(
			Resources.Load<UISpecialOfferBase>("Prefabs/UI/SpecialOffers/" + messagePrefabName)) as UISpecialOfferBase;
		message.Show();
		return message;
	}
}
