/*
 * Prepares and launches a fight. In PvP the level comes from the network; otherwise it is the
 * given or selected training level. SetScene copies the level's multipliers into the gameplay
 * controller, counts a run, marks the level's progress entry as seen and picks the preloader
 * target. It then starts the global loading panel with LoadScene as its callback. LoadScene loads
 * the preloader scene, whose SL_Preloader then loads whatever target SetScene chose.
 */
using System.Linq;
using UnityEngine;

public class SL_StartButton : MonoBehaviour
{
    public void OnClick()
    {
        SetScene();
    }

    public static void SetScene(Level selectedLevel = null)
    {
        if (GameplayController.runtime.isPvP)
        {
            ML_SavedInfoHelper.runtime.level = NetworkInitializer.Instance.LevelToLoad;
        }
        else
        {
            // An explicit selectedLevel wins; otherwise the training controller's current
            // selection is used.
            ML_SavedInfoHelper.runtime.level = selectedLevel ?? UITrainingController.runtime.SelectedLevel.level;
        }

        GlobalDataKeeper.runtime.ClearBeforeHiding();
        if (!GameplayController.runtime.isPvP)
        {
            GlobalDataKeeper.runtime.gpInfo.Reinit(GameplayController.runtime);
            GlobalDataKeeper.runtime.selectedProfile.AddLog("Started level " + ML_SavedInfoHelper.runtime.level.id);
            GameplayController.runtime.koef_curLevel = ML_SavedInfoHelper.runtime.level.damKoef;
            GameplayController.runtime.recoverLifeMultiplyer = ML_SavedInfoHelper.runtime.level.recoverLifeMultiplyer;
            GameplayController.runtime.recoverPriceMultiplyer = ML_SavedInfoHelper.runtime.level.recoverPriceMultiplyer;
            GameplayController.runtime.recoverTimeMultiplyer = ML_SavedInfoHelper.runtime.level.recoverTimeMultiplyer;
        }

        // Survival mode neither records the level as current progress nor counts a run.
        if (!GameplayController.runtime.IsSurvivalMode)
        {
            GlobalDataKeeper.runtime.selectedProfile.gameProgress.currentLevel = ML_SavedInfoHelper.runtime.level.id;

            CountRun();
        }

        // Test levels, and levels whose fight scene name contains "Main", are fought from the main
        // scene. That goes through MapLevelsPanel when it exists; otherwise MapLevelsPanel.isFight
        // is set and the main menu scene becomes the target.
        if (ML_SavedInfoHelper.runtime.level.isTest ||
            (ML_SavedInfoHelper.runtime.level != null && ML_SavedInfoHelper.runtime.level.GetFightSceneName() != null &&
             ML_SavedInfoHelper.runtime.level.GetFightSceneName().Contains("Main")))
        {
            if (MapLevelsPanel.runtime != null)
            {
                MapLevelsPanel.runtime.StartTestFight();
            }
            else
            {
                BaseProgressElement tempBaseProg =
                GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);

                GlobalDataKeeper.runtime.selectedProfile.SetLastLevel(tempBaseProg.id);

                // Only the first start of a level clears its new mark, and the parent is then
                // asked to CheckNew.
                if (tempBaseProg.isNew)
                {
                    tempBaseProg.isNew = false;
                    if (tempBaseProg.parent != null)
                    {
                        tempBaseProg.parent.CheckNew();
                    }
                }

                MapLevelsPanel.isFight = true;
                SL_Preloader.SetMainScene();
                GlobalDataKeeper.runtime.SetLoading(true, LoadScene, LoadingPanelController.LoadingPanelType.Global, false);
            }
        }
        else
        {
            GlobalDataKeeper.runtime.SetDCPParent(null);
            GlobalDataKeeper.runtime.SetLogWindowParent(null);
            MenuControllerEditor.runtime.isML = false;
            // The fighters' shared parent is detached and kept across scene loads so both loaded
            // characters reach the fight scene.
            ML_SavedInfoHelper.runtime.fighters = MenuControllerEditor.runtime.playEnemy_CL.parent;
            ML_SavedInfoHelper.runtime.fighters.parent = null;
            Object.DontDestroyOnLoad(ML_SavedInfoHelper.runtime.fighters.gameObject);
            MenuControllerEditor.runtime.playEnemy_CL.GetComponent<CharacterLoader>().CheckAnimations();
            MenuControllerEditor.runtime.playProfile_CL.GetComponent<CharacterLoader>().CheckAnimations();

            GameplayController.runtime.currentLevel = ML_SavedInfoHelper.runtime.level;

            // The target is the level's own fight scene when the build config lists it. Failing
            // that, it is the level stored in levelsDict under the first listed name containing
            // "scene". If neither exists, SetScene returns before any loading starts.
            if (GlobalDataKeeper.runtime.buildConfig.levels.Contains(ML_SavedInfoHelper.runtime.level.GetFightSceneName()))
            {
                SL_Preloader.SetLevel(ML_SavedInfoHelper.runtime.level);
            }
            else if (GlobalDataKeeper.runtime.buildConfig.levels.FirstOrDefault(a => a.Contains("scene")) != null)
            {
                Level nattLevel = (Level)GlobalDataKeeper.runtime.levelsDict[GlobalDataKeeper.runtime.buildConfig.levels.FirstOrDefault(a => a.Contains("scene"))];
                SL_Preloader.SetLevel(nattLevel);
            }
            else
            {
                return;
            }
            GameplayController.runtime.fighters.SetDefaultPositions();
            if (!GameplayController.runtime.IsSurvivalMode)
            {
                BaseProgressElement tempBaseProg =
                    GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);

                GlobalDataKeeper.runtime.selectedProfile.SetLastLevel(tempBaseProg.id);

                if (tempBaseProg.isNew)
                {
                    tempBaseProg.isNew = false;
                    if (tempBaseProg.parent != null)
                    {
                        tempBaseProg.parent.CheckNew();
                    }
                }
            }
            GlobalDataKeeper.runtime.SetLoading(true, LoadScene, LoadingPanelController.LoadingPanelType.Global, false);
        }

        if (FightTestTuning.runtime != null)
        {
            FightTestTuning.runtime.levelName.text = ML_SavedInfoHelper.runtime.level.name;
        }
    }

    /// <summary>
    /// Counts a run of the level that the fight's result is counted against
    /// (ML_SavedInfoHelper's level); a result is averaged over these runs (FightStatistic.CheckAverage).
    /// </summary>
    public static void CountRun()
    {
        if (ML_SavedInfoHelper.runtime.level != null)
        {
            // Walks from the level's entry up through every parent, adding one run to each; a
            // level inside a chapter inside a world adds 1 to all three.
            BaseProgressElement tempBaseProg =
                GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(ML_SavedInfoHelper.runtime.level.id);
            while (tempBaseProg != null)
            {
                tempBaseProg.stats.runs++;
                tempBaseProg = tempBaseProg.parent;
            }
        }
    }

    public static void LoadScene()
    {
        // DontDestroyOnLoad only keeps root objects, so the fighters object is made a root again
        // before the scene switch.
        ML_SavedInfoHelper.runtime.fighters.parent = null;
        Application.LoadLevel("Preloader");
    }

    public void InitPvPScene(BaseProfile profile)
    {
        Level lvl = UITrainingController.runtime.RandomLevel;
        if (lvl != null)
        {
        }
    }

    public void SelectLevel()
    {
        Debug.LogError("Deprecated SL_StartButton call");
    }
}
