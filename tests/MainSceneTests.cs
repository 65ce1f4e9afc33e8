/*
 * Tests the main scene: the language chosen there and values stored through PersistentDataManager
 * must both survive a restart in the same data folder, and IWUIManager must open and close its
 * windows by name. A second GameRun gets a data folder of its own, so it starts from the defaults.
 */
using System;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
    const string RussianButton = "click Canvas/LanguagePanel/russian/m_changeLanguageButton";

    [Fact]
    public void ThePlayersLanguageChoiceChangesTheTextsAndStaysAfterARestart()
    {
        var run = new GameRun().Start("MainScene");
        Assert.Contains("Canvas/Title: \"Language\"", Host.Shell.Screen());

        run.Do(RussianButton);
        Assert.Contains("Canvas/Title: \"Язык\"", Host.Shell.Screen());

        // A new GameRun has an empty folder of its own, so it still shows English; the choice
        // belongs to the first run's folder.
        new GameRun().Start("MainScene");
        Assert.Contains("Canvas/Title: \"Language\"", Host.Shell.Screen());

        // Restarts in the first run's folder, where the Russian choice was saved.
        run.Start("MainScene");
        Assert.Equal("russian", SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName);
        Assert.Contains("Canvas/Title: \"Язык\"", Host.Shell.Screen());
    }

    [Fact]
    public void AWindowShownByNameGetsItsModelBeforeItsViewAndClosesCleanly()
    {
        new GameRun().Start("MainScene");
        IWUIManager manager = IWUIManager.Instance;
        // Only windows named in Init are set up, and the window stays inactive until it is shown.
        manager.Init(new[] { "LoadingWindow" });
        var window = GameObject.Find("UI Root/Windows").transform.Find("LoadingWindow").GetComponent<IWUIWindow>();
        Assert.False(window.gameObject.activeSelf);

        manager.ShowWindow("LoadingWindow");
        Assert.True(window.IsOpened && window.gameObject.activeSelf);
        // Showing the window gives its controller a UILoadingWindowModel, and the view gets that
        // same model object.
        Assert.IsType<UILoadingWindowModel>(window.Controller.Model);
        Assert.Same(window.Controller.Model, window.View.Model);

        manager.CloseWindow("LoadingWindow");
        // A second close of a window that is already closed must not throw or open it again.
        manager.CloseWindow("LoadingWindow");
        Assert.False(window.IsOpened || window.gameObject.activeSelf);

        // An unknown window name does not throw and does not open the loading window.
        manager.ShowWindow("NoSuchWindow");
        Assert.False(window.IsOpened);
    }

    [Fact]
    public void StoredValuesAreReadBackAfterARestart()
    {
        var run = new GameRun().Start("MainScene");
        var when = new DateTime(2026, 12, 13, 10, 0, 0, DateTimeKind.Utc);
        SingletonGameObject<PersistentDataManager>.Instance.SetValue("lastSurvivalFight", when);
        // TryGetValue returns false for a key that was never stored.
        Assert.False(SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("never stored", out DateTime _));

        run.Start("MainScene");
        Assert.True(SingletonGameObject<PersistentDataManager>.Instance.TryGetValue("lastSurvivalFight", out DateTime read));
        // After the restart, the stored DateTime is read back equal to the value written.
        Assert.Equal(when, read);
    }
}
