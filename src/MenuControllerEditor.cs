using UnityEngine;

/// <summary>
/// The main menu's hub: the character loaders of the menu's fighters (the player's and the enemy's,
/// both under the fighters root), the developer editors' characters, the menu's section toggles,
/// the mode flags and the build label.
/// </summary>
public class MenuControllerEditor : MonoBehaviour
{
    public static MenuControllerEditor runtime;

    /// <summary>
    /// Set once the intro video has played; the map panel then opens at the root menu.
    /// </summary>
    public static bool wasVideoPlayed;

    /// <summary>
    /// The developer menu (the editors of profiles, enemies and fights) rather than the player's.
    /// </summary>
    public bool isDeveloper;

    /// <summary>
    /// The menu runs the map of levels; cleared when a fight scene is loaded from it.
    /// </summary>
    public bool isML;

    /// <summary>The player's and the enemy's character in the menu, each with its CharacterLoader.</summary>
    public Transform playProfile_CL;
    public Transform playEnemy_CL;

    /// <summary>The developer editors' characters: the profile's and the enemy's, each with its CharacterLoader.</summary>
    public Transform profiles_CL;
    public Transform enemies_CL;

    /// <summary>The menu's sections, one toggle each.</summary>
    public UIToggle rootToggle;
    public UIToggle playToggle;
    public UIToggle levelsToggle;
    public UIToggle fightToggle;
    public UIToggle shopToggle;
    public UIToggle inventoryToggle;

    /// <summary>The inventory's opening animation.</summary>
    public UIPlayAnimation invAnim;

    public UILabel buildInfo;

    /// <summary>The menu's UI camera; GestureInterface casts touches through it onto its button.</summary>
    public GameObject cam;

    /// <summary>
    /// The menu scene comes in under the loading panel that its loading showed.
    /// </summary>
    private bool m_isLoading = true;

    /// <summary>
    /// One second after the menu starts, the preloader scene it was loaded from is cleared and
    /// the menu's loading ends, as LevelControllerNew does for a fight scene.
    /// </summary>
    private float m_timeToClear = 1f;
    private float m_curTime = 0f;

    void Awake()
    {
        runtime = this;
        // Fights are now started from the menu, not from a level scene opened on its own.
        GlobalDataKeeper.runtime.gameStartedFromMenu = true;
    }

    void Update()
    {
        if (m_curTime < m_timeToClear)
        {
            m_curTime += Time.deltaTime;
            if (m_curTime >= m_timeToClear)
            {
                if (SL_Preloader.runtime != null)
                {
                    SL_Preloader.runtime.DestroyScene();
                }
                EndLoading();
            }
        }
    }

    /// <summary>
    /// Hides the loading panel the menu came in under, once: the editors call this as each of
    /// them is ready (some every frame), and later calls do nothing.
    /// </summary>
    public void EndLoading()
    {
        if (!m_isLoading)
        {
            return;
        }

        m_isLoading = false;
        GlobalDataKeeper.runtime.SetLoading(false, null, LoadingPanelController.LoadingPanelType.Global);
    }

    /// <summary>
    /// Shows the map of levels from its root point, as the level list's camera.
    /// </summary>
    public void SetSLCamera()
    {
        CamerasController.runtime.ActivatePoint(GlobalDataKeeper.runtime.buildConfig.rootPointName);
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
