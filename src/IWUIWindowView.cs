using UnityEngine;

/// <summary>
/// Base of the window views: the component on a window that shows its model. The view gets the
/// model first through OnModelCreated, where it can subscribe to the model's events, and is then
/// refreshed by the controller through UpdateView.
/// </summary>
public class IWUIWindowView : MonoBehaviour
{
    public IWWindowModel Model { get; private set; }

    public virtual void OnModelCreated(IWWindowModel model)
    {
        Model = model;
    }

    public virtual void UpdateView(IWWindowModel model)
    {
        Model = model;
    }
}
