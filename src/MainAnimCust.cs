using UnityEngine;

/// <summary>
/// The animation customization panel. While it is open, sets play without the stance check
/// (PlayAnimSet, CharacterLoader.CanPlaySet).
/// </summary>
public class MainAnimCust : MonoBehaviour
{
    public static bool isAnimCustActive = false;

    void OnEnable()
    {
        isAnimCustActive = true;
    }

    void OnDisable()
    {
        isAnimCustActive = false;
    }
}
