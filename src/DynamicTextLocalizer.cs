/*
 * Fills a localized format string with arguments that are themselves looked up as keys, and
 * redraws on each language change.
 */
using UnityEngine;
using UnityEngine.UI;


public class DynamicTextLocalizer : TextLocalizer
{
	private string[] m_values = new string[0];

	public void SetValues (params string[] values)
	{
		m_values = values;
		Localize ();
	}

	protected override void Localize()
	{
		// Awake runs Localize before any SetValues call. The empty default makes that first pass
		// leave the text alone instead of formatting with no arguments.
		if (m_values.Length == 0)
			return;

		string localizedString = m_code.Localize();
		string[] values = new string[m_values.Length];
		for (int i = 0; i < m_values.Length; i++) {
			values [i] = m_values [i].Localize ();
		}
			m_localizingText.text = string.Format (localizedString, values);
	}
}
