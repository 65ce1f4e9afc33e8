using UnityEngine;

/// <summary>
/// Base of the window controllers: the component on a window that makes its model and shows,
/// refreshes and closes it. Subclasses call the base ShowWindow first, after which Window, Model
/// and WindowView are set.
/// </summary>
public abstract class IWWindowController : MonoBehaviour
{
    public IWUIWindow Window { get; private set; }

    public IWWindowModel Model { get; private set; }

    public IWUIWindowView WindowView { get; private set; }

    /// <summary>
    /// Makes a new model for each show of the window.
    /// </summary>
    public abstract IWWindowModel CreateModel();

    /// <summary>
    /// Keeps the window and its model, switches the window on and refreshes its view once.
    /// </summary>
    public virtual void ShowWindow(IWUIWindow window, IWWindowModel windowModel)
    {
        Window = window;
        Model = windowModel;
        WindowView = window.View;

        window.gameObject.SetActive(true);

        UpdateWindow(window);
    }

    /// <summary>
    /// Shows the current model in the window's view.
    /// </summary>
    public virtual void UpdateWindow(IWUIWindow window)
    {
        window.View.UpdateView(Model);
    }

    /// <summary>
    /// Switches the window off. Window and Model stay set, so subclasses can still read them after
    /// the base close.
    /// </summary>
    public virtual void CloseWindow(IWUIWindow window)
    {
        window.gameObject.SetActive(false);
    }
}
