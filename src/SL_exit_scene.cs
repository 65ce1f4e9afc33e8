/*
 * Leaves a fight for the main menu: it targets the main scene, exits the level controller and
 * loads the preloader scene, warning when no saved fight info exists.
 */
using UnityEngine;

public class SL_exit_scene : MonoBehaviour
{

    void OnClick()
    {
        if (ML_SavedInfoHelper.runtime != null)
        {
            SL_Preloader.SetMainScene();
        }
        else
        {
            Debug.LogWarning("Scene was loaded directly (not through main menu)!");
            SL_Preloader.SetMainScene();
        }

        LevelControllerNew.runtime.Exit();
        Application.LoadLevel("Preloader");
    }
}
