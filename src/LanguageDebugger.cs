using UnityEngine;

public class LanguageDebugger : MonoBehaviour {

	public void SwitchToRus()
	{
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
		// Reads the name back from the manager, which stores it lower-cased, so the saved value
		// matches the table names.
		SingletonGameObject<PersistentDataManager>.Instance.SetValue<string> ("localization_selectedLanguage", SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName);
	}
}
