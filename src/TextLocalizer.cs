/*
 * Replaces a UI Text's contents with the translation of m_code, at Awake and on every language
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс-переводчик для текстовых компонентов unity 
/// </summary>
[RequireComponent(typeof(Text))]
public class TextLocalizer : LocalizerBase
{
	protected Text m_localizingText;
	[SerializeField]
	protected string m_code;

	protected override void Awake ()
	{
		// The Text must be fetched before base.Awake, because that calls Localize at once.
		m_localizingText = GetComponent<Text> ();
		base.Awake ();
	}

	protected override void Localize ()
	{
		m_localizingText.text = SingletonGameObject<LocalizationService> .Instance. Manager.GetLocalizedText (m_code);
		// A missing key leaves LocalizationErrorText on screen and logs the key with this
		// component as context.
		if (m_localizingText.text.Equals (LocalizationManager.LocalizationErrorText)) {
			Debug.LogError ("Failed to localize key '" + m_code + "'", this);
		}
	}
}
