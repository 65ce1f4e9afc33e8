using UnityEngine;

public interface KGFICustomGUI
{
    /// <summary>
    /// Name of the window
    /// </summary>
	string              GetName();
    /// <summary>
    /// Name that will be in the left vertical tab
    /// </summary>
	string              GetHeaderName();
    /// <summary>
    /// Icon that will be showed near windows name
    /// </summary>
	Texture2D           GetIcon();
    /// <summary>
    /// Render takes no arguments, so it draws from the implementer's own state.
    /// </summary>
    void                Render();
}
