using UnityEngine;

/// <summary>
/// Goes back to the main menu: the preloader is set to load the main scene, and it is loaded once
/// the loading panel is shown.
/// </summary>
public class LoadMainMenu : MonoBehaviour
{
    public void Load()
    {
        SL_Preloader.SetMainScene();

        GlobalDataKeeper.runtime.isFromGame = true;
        GlobalDataKeeper.runtime.SetLoading(true, LoadPreloader, LoadingPanelController.LoadingPanelType.Global, false);
    }

    void LoadPreloader()
    {
        Application.LoadLevel("Preloader");
    }
}
