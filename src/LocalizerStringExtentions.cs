/// <summary>
/// Lets any string act as a key: "title".Localize() looks it up in the current language's
/// dictionary.
/// </summary>
public static class LocalizerStringExtentions
{

	public static string Localize (this string str) {
		return SingletonGameObject<LocalizationService>.Instance.Manager.GetLocalizedText(str);
	}
}
