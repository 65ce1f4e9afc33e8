/*
 * Runs in the preloader scene: it saves the player database and its backup, then loads the chosen
 * target scene additively while showing progress. Once loading is done, it makes that scene active
 * and raises the finished event. Static setters pick the target before the preloader scene loads.
 * Start reads that target and raises EventLevelLoadingStarted, and Update polls the async
 * operation every frame.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SL_Preloader : MonoBehaviour
{
    public static Action<string, Level> EventLevelLoadingStarted;
    public static Action<string, Level> EventLevelLoadingFinished;

    public const string MainMenuLevelName = "MainScene";
    public const string DeveloperLevelName = "Developer";

    /// <summary>
    /// Statics persist across scene loads, so the setters must run before the preloader scene
    /// starts; at the first start the preloader goes on to the main menu.
    /// </summary>
    static bool s_finishLoadingEventInvoked = false;
    static string s_sceneToLoadName = MainMenuLevelName;
    /// <summary>
    /// Null for the main menu and developer scenes; it is set only through SetLevel.
    /// </summary>
    static Level s_levelToLoad = null;

    public static SL_Preloader runtime;

    public UILabel lbl_progress;

    AsyncOperation m_loadLevelAO;

    public GameObject[] sceneObjects;

    void Start()
    {
        runtime = this;

        if (GlobalDataKeeper.runtime != null)
        {
            GlobalDataKeeper.runtime.SaveDB2Light();
            // The profile base with the battle's result saved is kept as the backup a damaged base is replaced with.
            SQLSaver.copyDBToBackup(SQLSaver.DBPath_player);
        }

        if (s_sceneToLoadName == MainMenuLevelName)
        {
            // The main menu is loaded by build index 1 rather than by name, and
            // SetLoadedSceneAsActive finds it again by that same index.
            m_loadLevelAO = SceneManager.LoadSceneAsync(1, LoadSceneMode.Additive);
        }
        else
        {
            m_loadLevelAO = SceneManager.LoadSceneAsync(s_sceneToLoadName, LoadSceneMode.Additive);
        }

        m_loadLevelAO.allowSceneActivation = true;

        // Reset because the static flag keeps its true value from the previous preloader run;
        // without this the finished event would not fire on later loads.
        s_finishLoadingEventInvoked = false;
        SL_Preloader.EventLevelLoadingStarted.SafeInvoke(s_sceneToLoadName, s_levelToLoad);
    }

    void Update()
    {
        if (lbl_progress != null)
        {
            lbl_progress.text = (m_loadLevelAO.progress * 100).ToString("F0") + "%";
        }

        // The flag makes activation and the finished event happen once per load even though Update
        // keeps running.
        if (!s_finishLoadingEventInvoked && m_loadLevelAO.isDone)
        {
            SetLoadedSceneAsActive();

            s_finishLoadingEventInvoked = true;
            SL_Preloader.EventLevelLoadingFinished.SafeInvoke(s_sceneToLoadName, s_levelToLoad);
        }
    }

    public static void SetMainScene()
    {
        s_levelToLoad = null;
        s_sceneToLoadName = MainMenuLevelName;
    }

    public static void SetDeveloperScene()
    {
        s_levelToLoad = null;
        s_sceneToLoadName = DeveloperLevelName;
    }

    public static void SetLevel(Level level)
    {
        s_levelToLoad = level;
        // The scene name is read from the level, so level must be non-null.
        s_sceneToLoadName = level.GetFightSceneName();
    }

    public void DestroyScene()
    {
        for (int i = 0; i < sceneObjects.Length; i++)
        {
            UnityEngine.Object.Destroy(sceneObjects[i]);
        }
        // The listed objects go first, then this preloader's own object.
        UnityEngine.Object.Destroy(gameObject);
    }

    void SetLoadedSceneAsActive()
    {
        if (s_sceneToLoadName == MainMenuLevelName)
        {
            for (int i = 0; i < SceneManager.sceneCount; i++)
            {
                Scene scene = SceneManager.GetSceneAt(i);
                if (scene.buildIndex == 1)
                {
                    SceneManager.SetActiveScene(scene);
                    return;
                }
            }
        }
        else
        {
            Scene scene = SceneManager.GetSceneByName(s_sceneToLoadName);
            SceneManager.SetActiveScene(scene);
        }
    }
}
