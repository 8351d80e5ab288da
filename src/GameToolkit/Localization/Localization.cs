using System;
using UnityEngine;

namespace GameToolkit.Localization
{
    /// <summary>
    /// The game's current language; every change raises LocaleChanged.
    /// </summary>
    public class Localization
    {
        private static Localization s_Instance;

        public static Localization Instance
        {
            get
            {
                if (s_Instance == null) s_Instance = new Localization();
                return s_Instance;
            }
        }

        /// <summary>
        /// A loaded scene starts from no language and no listeners, so its first SetSystemLanguage
        /// raises LocaleChanged once.
        /// </summary>
        internal static void ResetInstance()
        {
            s_Instance = null;
        }

        public event EventHandler<LocaleChangedEventArgs> LocaleChanged;

        private SystemLanguage m_CurrentLanguage = SystemLanguage.Unknown;

        public SystemLanguage CurrentLanguage
        {
            get => m_CurrentLanguage;
            set
            {
                if (m_CurrentLanguage == value) return;
                var previous = m_CurrentLanguage;
                m_CurrentLanguage = value;
                LocaleChanged?.Invoke(this, new LocaleChangedEventArgs(previous, value));
            }
        }

        /// <summary>
        /// The system language when the settings offer it, else the first available language.
        /// </summary>
        public void SetSystemLanguage()
        {
            var available = LocalizationSettings.Instance.AvailableLanguages;
            var language = Application.systemLanguage;
            CurrentLanguage = available.Contains(language) ? language : available[0];
        }
    }
}
