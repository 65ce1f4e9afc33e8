/*
 * Builds a clickable list of the available languages from a template row and switches the shared
 * manager's language. It stores the choice under the same persistent key that LocalizationService
 * reads at startup.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageDebugger : MonoBehaviour {

	[SerializeField]
	private UILanguageListElement m_languageListElementPrefab;
	private List<UILanguageListElement> m_languageListElements = new List<UILanguageListElement>();

	/// <summary>
	/// Fills the language list with a row a language, made from the hidden template row.
	/// </summary>
	private void Start()
	{
		// The template is hidden so only its clones show. Each clone is given the template's
		// parent, so every row lands in the same layout.
		m_languageListElementPrefab.gameObject.SetActive(false);
		foreach (LocalizationLanguage language in SingletonGameObject<LocalizationService>.Instance.Manager.LocalizationLanguagesList)
		{
			UILanguageListElement element = Instantiate(m_languageListElementPrefab, m_languageListElementPrefab.transform.parent);
			element.name = language.LanguageName;
			element.gameObject.SetActive(true);
			element.SetInfo(language);
			// A click on a row calls SwitchTo with that row's language name.
			element.EventChangeLanguageButtonClicked += SwitchTo;
			m_languageListElements.Add(element);
		}
	}

	private void SwitchTo(string languageName)
	{
		SingletonGameObject<LocalizationService>.Instance.Manager.ChangeLanguage(languageName);
		SaveSelectedLanguageToPersistentData();
		// Every row re-runs SetHighlight after a switch, not only the clicked one.
		m_languageListElements.ForEach(element => element.SetHighlight());
	}

	public void SwitchToRus()
	{
		// ChangeLanguage throws for a name that isn't listed, and then nothing is saved.
		SingletonGameObject<LocalizationService>.Instance.Manager.ChangeLanguage("russian");
		SaveSelectedLanguageToPersistentData();
	}

	public void SwitchToEng()
	{
		SingletonGameObject<LocalizationService>.Instance.Manager.ChangeLanguage("english");
		SaveSelectedLanguageToPersistentData();
	}

	private void SaveSelectedLanguageToPersistentData()
	{
		// Saves the manager's lowercased current name rather than the argument passed in.
		SingletonGameObject<PersistentDataManager>.Instance.SetValue<string> ("localization_selectedLanguage", SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName);
	}
}
