using System.Collections.Generic;
using UnityEngine;

namespace GameToolkit.Localization
{
    /// <summary>
    /// The project's localization settings: the languages the game offers, in the dropdown's order.
    /// </summary>
    public class LocalizationSettings
    {
        public static LocalizationSettings Instance { get; } = new LocalizationSettings();

        public List<SystemLanguage> AvailableLanguages = new List<SystemLanguage> { SystemLanguage.English, SystemLanguage.Japanese };
    }
}
