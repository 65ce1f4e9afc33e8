/*
 * Lists languages and switches the current one, directly or with success and failure callbacks. It
 * raises EventLanguageChanged and returns text for a code.
 */
using System;
using System.Collections.Generic;

public interface ILocalizationManager
{
	Action EventLanguageChanged { get; set; }

	string CurrentLanguageName
	{
		get;
	}
	List<LocalizationLanguage> LocalizationLanguagesList { get; }

    void ChangeLanguage(string language);
    void ChangeLanguageAsync(string language, Action onSuccess, Action onFailed);
    string GetLocalizedText (string textCode);
}
