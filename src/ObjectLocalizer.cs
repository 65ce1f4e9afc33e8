/*
 * Shows only the listed objects tagged with the current language and hides the others. When none
 * matches, it shows a separate placeholder. LocalizerBase reruns this at Awake and on each
 * language change.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Управляет локализацией ассетов.
/// </summary>
public class ObjectLocalizer : LocalizerBase 
{
	[SerializeField]
	private List<LocalizableObject> m_localizableObjectsList;
	[SerializeField]
	private GameObject m_notLocalizedObject;

	protected override void Localize ()
	{
		bool isAnyLocalizationFound = false;
		foreach (var localizableObject in m_localizableObjectsList) {
			// The comparison is exact against the lowercase current name, so an entry tagged
			// "English" never matches. Several entries for one language can all be shown at once.
			if (localizableObject.Language.Equals (SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName)) {
				isAnyLocalizationFound = true;
				localizableObject.Object.SetActive (true);
			} else {
				localizableObject.Object.SetActive (false);
			}
		}
		if (!isAnyLocalizationFound) {
			m_notLocalizedObject.SetActive (true);
		} else {
			m_notLocalizedObject.SetActive (false);
		}
	}

	/// <summary>
	/// A language tag and the object it shows, set in the Inspector. The tag defaults to empty.
	/// </summary>
	[Serializable]
	private class LocalizableObject
	{
		[SerializeField]
		private GameObject m_localizedObject;
		[SerializeField]
		private string m_language = string.Empty;

		public string Language {
			get {
				return m_language;
			}
		}

		public GameObject Object {
			get{ return m_localizedObject; }
		}
	}
}
