using UnityEngine;

/// <summary>
/// The item editor screen. isActive is true while the screen is enabled, so that other screens
/// (PlayAnimSet's animation check) can let the editor play any set.
/// </summary>
public class ItemEditor : MonoBehaviour
{
    public static bool isActive;

    private void OnEnable()
    {
        isActive = true;
    }

    private void OnDisable()
    {
        isActive = false;
    }
}
