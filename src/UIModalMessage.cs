using UnityEngine;

/// <summary>
/// A message window shown over the menus until the player closes it. Each Show makes a new
/// instance from its prefab; closing it destroys that instance.
/// </summary>
public class UIModalMessage : UIPanelBase
{
    /// <summary>
    /// Loads the message prefab by name from Resources, instantiates it and shows it. Callers cast
    /// the result to the message class that the prefab carries.
    /// </summary>
    public static UIModalMessage Show(string messagePrefabName)
    {
        UIModalMessage message = Object.Instantiate(
            Resources.Load<UIModalMessage>("Prefabs/UI/ModalMessages/" + messagePrefabName)) as UIModalMessage;
        message.Show();
        return message;
    }

    public virtual void OnCloseButtonClick()
    {
        Hide();
        Destroy(gameObject);
    }
}
