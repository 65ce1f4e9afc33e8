/*
 * Loads the language list from languages.xml, then one language's key-to-text dictionary from
 * Localizations/<name>.xml under StreamingAssets, and answers lookups from it. The constructor
 * falls back to English for an unknown name. ChangeLanguage throws instead, and on success raises
 * EventLanguageChanged so subscribers re-read their text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Загружает xml c локализацией. Поддерживает смену языка. 
/// </summary>
public class LocalizationManager : ILocalizationManager
{
	public Action EventLanguageChanged { get; set; }
	public string CurrentLanguageName{ get; private set;}
	public List<LocalizationLanguage> LocalizationLanguagesList {get; private set;}

	public const string LocalizationErrorText = "LOCALIZATION KEY HAS NOT BEEN FOUND";

	private const string m_defaultLanguageName = "english";
	private const string m_localizationsPath = "Localizations";
	private const string m_localizationFileExtention = ".xml";
	private const string m_localizationLanguagesFileName = "languages.xml";

	private Dictionary<string, string> m_localizedTextDictionary;

	public LocalizationManager (string initLanguageName)
	{
		// Matching is exact after lowercasing. For example, "Russian" from the system language
		// becomes "russian", which finds only a lowercase entry in languages.xml.
		var language = initLanguageName.ToLower ();

		// Must run before IsLanguageAvailable, which reads LocalizationLanguagesList.
		LoadAvailableLanguages ();

		/// Если не найдено файла для данной локализации, выполняется рефлов дефолтный язык.
		if (!IsLanguageAvailable(language))
		{
			Debug.LogError(string.Format("LocalizationManager: language {0} not found among available languages. LocalizationManager: switched to default language: {1}", language, m_defaultLanguageName.ToLower()));
			language = m_defaultLanguageName.ToLower();
		}

		LoadLocalizedDictionary(language);
		CurrentLanguageName = language;
	}

	private void LoadAvailableLanguages ()
	{
		string path = Application.streamingAssetsPath + "/" + m_localizationsPath + "/" + m_localizationLanguagesFileName;
		LocalizationLanguagesList = LocalizationXMLReader.ReadLanguagesFromXML (path);
	}

	public void ChangeLanguage(string languageName)
	{
	
		var language = languageName.ToLower ();

		if (!IsLanguageAvailable (language)) {
			// Throws before anything is loaded, so the previous language stays active.
			throw new System.ArgumentException ("Localization file " + language + " not found");
		}

		// The dictionary and the name are updated before the event fires, so handlers read the new
		// language's texts.
		LoadLocalizedDictionary(language);
		CurrentLanguageName = language;
		EventLanguageChanged.SafeInvoke ();
	}

	public void ChangeLanguageAsync(string language, Action onSuccess, Action onFailed)
	{
		throw new System.NotSupportedException ();
	}

	public string GetLocalizedText(string textCode)
	{
		string localizedText;
		// Keys are trimmed here as in the reader, so " title " finds "title". A miss returns
		// LocalizationErrorText rather than null, and TextLocalizer compares against that text.
		if (m_localizedTextDictionary.TryGetValue(textCode.Trim(), out localizedText))	return localizedText;

		Debug.LogError("Localization is missing for key '" + textCode.Trim() + "'");
		return LocalizationErrorText;
	}

	private void LoadLocalizedDictionary(string languageName)
	{
		string path = Application.streamingAssetsPath + "/" + m_localizationsPath + "/" + languageName + m_localizationFileExtention;
		m_localizedTextDictionary = LocalizationXMLReader.Read (path);
	}

	private bool IsLanguageAvailable(string languageName)
	{
		return LocalizationLanguagesList.Exists (x => x.LanguageName.Equals (languageName));
	}
}
