using UnityEngine;

/// <summary>
/// The main menu's hub: the character loaders of the menu's fighters (the player's and the enemy's,
/// both under the fighters root) and the build label.
/// </summary>
public class MenuControllerEditor : MonoBehaviour
{
    public static MenuControllerEditor runtime;

    /// <summary>The player's and the enemy's character in the menu, each with its CharacterLoader.</summary>
    public Transform playProfile_CL;
    public Transform playEnemy_CL;

    public UILabel buildInfo;

    void Awake()
    {
        runtime = this;
    }

    /// <summary>
    /// Shows the version and which edition the selected profile plays: full once bought, otherwise
    /// lite, marked finished once the lite campaign is won through.
    /// </summary>
    public void SetBuildInfo()
    {
        BaseProfile profile = GlobalDataKeeper.runtime.selectedProfile;
        string edition;
        if (profile.fullVersionBought)
        {
            edition = "Full";
        }
        else if (profile.liteVersionFinished)
        {
            edition = "Lite (finished)";
        }
        else
        {
            edition = "Lite";
        }
        buildInfo.text = "v" + Application.version + (GlobalDataKeeper.runtime.buildConfig.beta ? " beta " : " ") + edition;
    }
}
