using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Opens and closes the scene's windows by name. The manager sits on the windows' root object in
/// the scene, and each window is an object under it, named as it is opened (such as
/// "DuelWindow"), with an IWUIWindow, a controller and a view.
/// </summary>
public class IWUIManager : MonoBehaviour
{
    private static IWUIManager m_instance;

    private readonly Dictionary<string, IWUIWindow> m_windows = new Dictionary<string, IWUIWindow>();

    /// <summary>
    /// The manager of the loaded scene.
    /// </summary>
    public static IWUIManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<IWUIManager>();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Registers the windows under this object that carry the given names, and closes them all.
    /// </summary>
    public void Init(string[] windowNames)
    {
        m_windows.Clear();

        IWUIWindow[] sceneWindows = GetComponentsInChildren<IWUIWindow>(true);
        foreach (string windowName in windowNames)
        {
            foreach (IWUIWindow window in sceneWindows)
            {
                if (window.name == windowName)
                {
                    window.gameObject.SetActive(false);
                    m_windows[windowName] = window;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Opens the named window; one that is already open stays as it is.
    /// </summary>
    public void ShowWindow(string windowName)
    {
        IWUIWindow window;
        if (!m_windows.TryGetValue(windowName, out window))
        {
            Debug.LogError("IWUIManager: no window named " + windowName);
            return;
        }

        if (!window.IsOpened)
        {
            window.Show();
        }
    }

    public void CloseWindow(string windowName)
    {
        IWUIWindow window;
        if (m_windows.TryGetValue(windowName, out window))
        {
            CloseWindow(window);
        }
    }

    /// <summary>
    /// Closes the window if it is open; closing a closed window does nothing.
    /// </summary>
    public void CloseWindow(IWUIWindow window)
    {
        if (window.IsOpened)
        {
            window.Close();
        }
    }
}
