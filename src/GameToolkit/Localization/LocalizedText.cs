using UnityEngine;

namespace GameToolkit.Localization
{
    /// <summary>
    /// A text asset with one value per language.
    /// </summary>
    public class LocalizedText
    {
        [SerializeField]
        private LocaleItem<string>[] m_LocaleItems;

        public LocalizedText(params LocaleItem<string>[] localeItems)
        {
            m_LocaleItems = localeItems;
        }

        /// <summary>
        /// The value for the language; the first item's when the language has none.
        /// </summary>
        public string GetLocaleValue(SystemLanguage language)
        {
            foreach (var item in m_LocaleItems)
            {
                if (item.Language == language) return item.Value;
            }
            return m_LocaleItems.Length > 0 ? m_LocaleItems[0].Value : null;
        }
    }
}
