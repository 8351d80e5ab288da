/*
 * Stores an entry's serialized language, which defaults to English, and declares an untyped
 * ObjectValue so that entries of any value type can be handled through this base.
 */
using UnityEngine;

namespace GameToolkit.Localization
{
    public abstract class LocaleItemBase
    {   
        [SerializeField, Tooltip("Locale language.")]
        private SystemLanguage m_Language = SystemLanguage.English;

        /// <summary>
        /// The actual value as object.
        /// </summary>
        public abstract object ObjectValue { get; set; }

        protected LocaleItemBase() {}

        public SystemLanguage Language
        {
            get => m_Language;
            set => m_Language = value;
        }
    }
}
