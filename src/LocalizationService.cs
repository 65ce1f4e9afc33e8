/*
 * At singleton init, creates the manager from the saved language, or from the system language's
 * name when none is saved.
 */
using UnityEngine;

public class LocalizationService : SingletonGameObject<LocalizationService> {

	public ILocalizationManager Manager{get;private set;}

	protected override void Init ()
	{
		base.Init ();
		string selectedLanguage;
		if (!SingletonGameObject<PersistentDataManager>.Instance.TryGetValue<string> ("localization_selectedLanguage", out selectedLanguage)) {
			selectedLanguage = Application.systemLanguage.ToString ();
		}
		ILocalizationManager manager = new LocalizationManager (selectedLanguage);
		Manager = manager;
		// Writes back the manager's chosen name, which can differ from the input after lowercasing
		// or the fallback to English.
		SingletonGameObject<PersistentDataManager>.Instance.SetValue<string> ("localization_selectedLanguage", Manager.CurrentLanguageName);
	}

}
