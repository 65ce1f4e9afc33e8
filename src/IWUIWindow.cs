using UnityEngine;

/// <summary>
/// Marks a window object that IWUIManager opens by the object's name. The window's controller
/// and view are components on this object or its children.
/// </summary>
public class IWUIWindow : MonoBehaviour
{
    public IWWindowController Controller
    {
        get { return GetComponentInChildren<IWWindowController>(true); }
    }

    public IWUIWindowView View
    {
        get { return GetComponentInChildren<IWUIWindowView>(true); }
    }

    public bool IsOpened { get; private set; }

    /// <summary>
    /// The controller makes a new model, the view gets it, and then the controller shows the
    /// window. The window counts as open before the controller's show runs, so a close made from
    /// within that show takes effect.
    /// </summary>
    public void Show()
    {
        IWWindowController controller = Controller;
        IWWindowModel model = controller.CreateModel();
        View.OnModelCreated(model);

        IsOpened = true;
        controller.ShowWindow(this, model);
    }

    public void Close()
    {
        IsOpened = false;
        Controller.CloseWindow(this);
    }
}
