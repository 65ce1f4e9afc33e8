using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The day's tasks, a row each (copied from the template row): the task and its progress, and a
/// take button once it is completed, which pays its reward. While the day allows it, a rewarded
/// video watched to the end adds a new task.
/// </summary>
public class UIDailyTasksPanel : UIPanelBase
{
    private const int TasksForAdCount = 1;

    [SerializeField]
    private Transform m_tasksContainer;
    [SerializeField]
    private GameObject m_taskTemplate;
    [SerializeField]
    private Text m_taskNameLabel;
    [SerializeField]
    private Text m_taskProgressLabel;
    [SerializeField]
    private GameObject m_takeButton;
    [SerializeField]
    private GameObject m_newTaskForAdButton;

    public override void Show()
    {
        base.Show();

        Refresh();
    }

    public void OnNewTaskForAdButtonClick()
    {
        SingletonGameObject<AdsManager>.Instance.ShowRewardedVideo(() =>
        {
            SingletonGameObject<DailyTasksController>.Instance.GenerateAdditionalDailyTasks(TasksForAdCount, FillTasks,
                error => Debug.LogError("Failed to generate a daily task. Reason: " + error));
        });
    }

    private void Refresh()
    {
        SingletonGameObject<DailyTasksController>.Instance.GetCurrentDailyTasksList(FillTasks,
            error => Debug.LogError("Failed to get the daily tasks. Reason: " + error));
    }

    private void OnTakeButtonClick(DailyTask task)
    {
        SingletonGameObject<DailyTasksController>.Instance.FinishTask(task);
        Refresh();
    }

    /// <summary>
    /// The template row is filled with a task and copied, so each copy shows its own task.
    /// </summary>
    private void FillTasks(List<DailyTask> tasks)
    {
        m_taskTemplate.SetActive(false);

        // From the last row down, because DestroyImmediate takes each one out at once.
        for (int i = m_tasksContainer.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(m_tasksContainer.GetChild(i).gameObject);
        }

        foreach (DailyTask task in tasks)
        {
            m_taskNameLabel.text = task.TaskId;
            m_taskProgressLabel.text = task.GetProgressText();
            m_takeButton.SetActive(task.IsCompleted());

            GameObject row = Instantiate(m_taskTemplate, m_tasksContainer);
            row.name = task.TaskId;
            row.SetActive(true);

            DailyTask rowTask = task;
            row.GetComponentInChildren<Button>(true).onClick.AddListener(() => OnTakeButtonClick(rowTask));
        }

        m_newTaskForAdButton.SetActive(SingletonGameObject<DailyTasksController>.Instance.IsGeneratingAdditionalTaskAllowed());
    }
}
