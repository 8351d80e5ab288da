/*
 * Fills the required Dropdown with one option per available language, each labelled by that
 * language's value in m_Languages. A selection index maps back to a language through the same
 * AvailableLanguages order.
 */
using GameToolkit.Localization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class LocalizationDropdown : MonoBehaviour
{
    [SerializeField]
    private LocalizedText m_Languages;

    private void Start()
    {
        List<string> options = LocalizationSettings.Instance.AvailableLanguages.Select((SystemLanguage language) => m_Languages.GetLocaleValue(language)).ToList();

        var dropdown = GetComponent<Dropdown>();
        dropdown.AddOptions(options);
        dropdown.onValueChanged.AddListener((int _x) =>
        {
            Localization.Instance.CurrentLanguage = LocalizationSettings.Instance.AvailableLanguages[dropdown.value];
        });

		// This assignment comes after the listener is added, so if the value changes the listener
		// runs and writes the current language back unchanged.
		dropdown.value = LocalizationSettings.Instance.AvailableLanguages.IndexOf(Localization.Instance.CurrentLanguage);
    }
}
