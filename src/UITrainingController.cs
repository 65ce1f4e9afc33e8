using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training list: a row for each campaign level the map has shown, to pick a fight from. The
/// row switched on last is the selected level, the one the start button fights
/// (SL_StartButton.SetScene); a level chosen on the map (ML_SavedInfoHelper.level) is listed and
/// its row switched on.
/// </summary>
public class UITrainingController : MonoBehaviour
{
    public static UITrainingController runtime;

    public Transform levelsGrid;
    /// <summary>The row copied for each level: an ML_LevelItem with a UIToggle.</summary>
    public Transform levelPrefab;

    private readonly List<ML_LevelItem> m_items = new List<ML_LevelItem>();
    private ML_LevelItem m_selected;

    /// <summary>The chosen row; null until a row is switched on.</summary>
    public ML_LevelItem SelectedLevel
    {
        get
        {
            return m_selected;
        }
    }

    /// <summary>Any level of the list, or null while the list is empty.</summary>
    public Level RandomLevel
    {
        get
        {
            if (m_items.Count == 0)
            {
                return null;
            }
            return m_items[Random.Range(0, m_items.Count)].level;
        }
    }

    void Awake()
    {
        runtime = this;
    }

    void Start()
    {
        ML_SavedInfoHelper.runtime.EventLevelChanged += OnMapLevelChanged;
        OnMapLevelChanged(ML_SavedInfoHelper.runtime.level);
    }

    void OnDestroy()
    {
        if (ML_SavedInfoHelper.runtime != null)
        {
            ML_SavedInfoHelper.runtime.EventLevelChanged -= OnMapLevelChanged;
        }
    }

    /// <summary>
    /// Adds the level's row, or refreshes it when the level is listed already, and sets its markers
    /// from the profile's progress as the map does. The row of the map's chosen level is switched on.
    /// </summary>
    public void AddLevelsElement(Level level, ProgressLevel progress)
    {
        Transform row = levelsGrid.FindChild(level.id);
        if (row == null)
        {
            row = Instantiate(levelPrefab);
            row.name = level.id;
            row.parent = levelsGrid;
            row.localPosition = Vector3.zero;
            row.localScale = Vector3.one;
            EventDelegate.Add(row.GetComponent<UIToggle>().onChange, OnLevelChosen);
            m_items.Add(row.GetComponent<ML_LevelItem>());
            ListUtility.Reposition(levelsGrid);
        }

        ML_LevelItem item = row.GetComponent<ML_LevelItem>();
        item.level = level;
        item.levelName.text = level.name;
        item.enemyName.text = level.enemyName;
        item.isNew.SetActive(progress.isNew);
        item.defeated.SetActive(progress.passed);
        item.locked.SetActive(!progress.unlocked);
        item.winButton.SetActive(progress.unlocked && !progress.passed);
        item.last.SetActive(progress.isLast);
        item.next.SetActive(progress.isNext);
        item.isBonus.SetActive(level.isBonuslevel);
        if (ML_SavedInfoHelper.runtime != null && ML_SavedInfoHelper.runtime.level == level)
        {
            // Chosen from the map's own toggle event, the row's toggle does not announce itself.
            m_selected = item;
            row.GetComponent<UIToggle>().value = true;
        }
    }

    /// <summary>
    /// The map chose a level: it is listed (AddLevelsElement) and its row becomes the selected one.
    /// </summary>
    void OnMapLevelChanged(Level level)
    {
        if (level != null)
        {
            AddLevelsElement(level, (ProgressLevel)GlobalDataKeeper.runtime.selectedProfile.GetProgressElement(level.id));
        }
    }

    /// <summary>
    /// A row switched on chooses its level on the map (MapLevelsPanel.ChooseLevel), which shows the
    /// locked view for a locked level and loads the level's enemy; the map's choice comes back
    /// through OnMapLevelChanged and selects the row. The row the map itself switched on (its level
    /// already chosen) is not chosen again.
    /// </summary>
    void OnLevelChosen()
    {
        Level level = UIToggle.current.GetComponent<ML_LevelItem>().level;
        if (UIToggle.current.value && level != ML_SavedInfoHelper.runtime.level)
        {
            MapLevelsPanel.runtime.ChooseLevel(level);
        }
    }
}
