using UnityEngine;

/// <summary>
/// Базовый класс, предоставляющий возможности перехода на обновления языка менеджера локализации.
/// </summary>
public abstract class LocalizerBase : MonoBehaviour
{
	protected abstract void Localize ();

	protected virtual void Awake ()
	{
		// Localizes once immediately, then follows later language changes.
		Localize ();
		ILocalizationManager localizationManager = SingletonGameObject<LocalizationService>.Instance.Manager;
		localizationManager.EventLanguageChanged += Localize;
	}

	/// <summary>
	/// Unsubscribes so the manager does not call back into a destroyed component.
	/// </summary>
	protected virtual void OnDestroy()
	{
		ILocalizationManager localizationManager = SingletonGameObject<LocalizationService>.Instance.Manager;
		localizationManager.EventLanguageChanged -= Localize;
	}
}
