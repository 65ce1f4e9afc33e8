/// <summary>
/// Pairs the internal name, which is matched against the current language and used as the file
/// name, with a display name. The second constructor copies both strings from another instance.
/// </summary>
public class LocalizationLanguage
{
	public string LanguageName { get; private set; }
	public string LocalizedLanguageName { get; private set; }

	public LocalizationLanguage (string languageName, string localizedLanguageName)
	{
		LanguageName = languageName;
		LocalizedLanguageName = localizedLanguageName;
	}

	public LocalizationLanguage (LocalizationLanguage localizationLanguage)
	{
		LanguageName = localizationLanguage.LanguageName;
		LocalizedLanguageName = localizationLanguage.LocalizedLanguageName;
	}
}
