/*
 * Tests LocalizationManager directly, without starting the game: reading a language chosen by
 * name, changing it, falling back for an unknown name, and the text returned for a missing key.
 */
using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LocalizationTests
{
    [Fact]
    public void ReadsTheChosenLanguageAndChangesIt()
    {
        // The name is matched without regard to case and is reported in lower case.
        var manager = new LocalizationManager("Russian");
        Assert.Equal("russian", manager.CurrentLanguageName);
        Assert.Equal(new[] { "english", "russian" }, manager.LocalizationLanguagesList.ConvertAll(l => l.LanguageName));
        // A key with spaces around it still finds its text.
        Assert.Equal("Выполнено", manager.GetLocalizedText(" LabelCompleted "));

        bool changed = false;
        // The handler reads CurrentLanguageName, so the change has to be made before the event
        // fires.
        manager.EventLanguageChanged += () => changed = manager.CurrentLanguageName == "english";
        manager.ChangeLanguage("English");
        Assert.True(changed);
        Assert.Equal("Completed", manager.GetLocalizedText("LabelCompleted"));
    }

    [Fact]
    public void FallsBackToEnglishForAnUnknownLanguageButRefusesToChangeToIt()
    {
        var manager = new LocalizationManager("Klingon");
        Assert.Equal("english", manager.CurrentLanguageName);

        // An unknown name falls back to English when given to the constructor, but ChangeLanguage
        // throws for it and keeps the current language.
        Assert.Throws<ArgumentException>(() => manager.ChangeLanguage("klingon"));
        Assert.Equal("english", manager.CurrentLanguageName);
        Assert.Equal("Get coins", manager.GetLocalizedText("ButtonGetCoins"));
    }

    [Fact]
    public void AMissingKeyGivesTheErrorText()
    {
        var manager = new LocalizationManager("english");
        Assert.Equal(LocalizationManager.LocalizationErrorText, manager.GetLocalizedText("NoSuchKey"));
    }
}
