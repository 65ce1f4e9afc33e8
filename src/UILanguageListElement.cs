/*
 * A list row for one localization language. SetInfo stores the language, shows its localized name
 * and highlights the row when it matches the current language; SetHighlight repeats that check
 * later, and a click raises EventChangeLanguageButtonClicked with the language name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UILanguageListElement : MonoBehaviour
{
    /// <summary>
    /// Needs a subscriber before any click, because it is invoked without a null check.
    /// </summary>
    public Action<string> EventChangeLanguageButtonClicked;

    [SerializeField]
    private Text languageNameText;
    [SerializeField]
    private Button m_changeLanguageButton;
    [SerializeField]
    private GameObject m_highlightDummyImage;

    private LocalizationLanguage m_language;

    public void SetInfo(LocalizationLanguage language)
    {
        m_language = language;
        languageNameText.text = m_language.LocalizedLanguageName;

        if (SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName == m_language.LanguageName)
        {
            m_highlightDummyImage.SetActive(true);
        }
        else
        {
            m_highlightDummyImage.SetActive(false);
        }
    }

    /// <summary>
    /// Needs SetInfo to have run first, because it reads m_language.
    /// </summary>
    public void SetHighlight()
    {
        if (m_language.LanguageName.Equals(SingletonGameObject<LocalizationService>.Instance.Manager.CurrentLanguageName))
        {
            m_highlightDummyImage.SetActive(true);
        }
        else
        {
            m_highlightDummyImage.SetActive(false);
        }
    }

    public void OnChangeLanguageClick()
    {
        EventChangeLanguageButtonClicked(m_language.LanguageName);
    }
}
